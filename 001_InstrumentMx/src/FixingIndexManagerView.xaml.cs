using System.Windows;
using System.Windows.Controls;

namespace InstrumentMx
{
    /// <summary>
    /// FixingIndexManagerView.xaml の相互作用ロジック
    /// </summary>
    public partial class FixingIndexManagerView : UserControl
    {
        public FixingIndexManager ViewModel_ { get; set; }

        public FixingIndexManagerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the manager as the view model without checking for null or updating the list
        /// view.
        /// </summary>
        public void read_fixings(FixingIndexManager fixingIndexManager)
        {
            this.ViewModel_ = fixingIndexManager;
        }
    }
}
