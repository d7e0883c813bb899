/*
 * Shows a GeneralOptionCategory by making it the main grid's data context, so the XAML bindings
 * read and write its options.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class GeneralOptionCategoryView : UserControl, ISetViewModel<GeneralOptionCategory>
    {
        public GeneralOptionCategory ViewModel_ { get; set; }

        public GeneralOptionCategoryView()
        {
            InitializeComponent();
        }

        public void setViewModel(GeneralOptionCategory vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = vm;
        }
    }
}
