using System.Windows.Controls;

namespace InstrumentMxWpf
{
    /// <summary>
    /// Shown by InstrumentWpf.view for an instrument type that has no view.
    /// </summary>
    public partial class NotImplementedView : UserControl
    {
        public NotImplementedView()
        {
            InitializeComponent();
        }
    }
}
