/*
 * Code-behind for the license option view; setViewModel keeps the category and makes it
 * mainGrid_'s DataContext, so the XAML bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator

{
    public partial class LicenseOptionCategoryView : UserControl,ISetViewModel<LicenseOptionCategory>
    {
        public LicenseOptionCategory ViewModel_ { get; set; }
        public LicenseOptionCategoryView()
        {
            InitializeComponent();
        }
 
        public void setViewModel(LicenseOptionCategory vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = vm;
        }
    }
}
