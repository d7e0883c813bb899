/*
 * Shows the About page, bound to a ThisAppInfoViewModel that is handed in after construction.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The About page: the version and the release notes.
    /// </summary>
    public partial class ThisAppInfoView : UserControl, ISetViewModel<ThisAppInfoViewModel>
    {
        public static double WindowWidth_ = 400;
        public static double WindowHeight_ = 400;

        public ThisAppInfoViewModel ViewModel_ { get; set; }

        public ThisAppInfoView()
        {
            InitializeComponent();
        }

        public void setViewModel(ThisAppInfoViewModel vm)
        {
            ViewModel_ = vm;
            // The grid gets the view model as its DataContext, so bindings inside mainGrid_
            // resolve against it.
            mainGrid_.DataContext = ViewModel_;
        }
    }
}
