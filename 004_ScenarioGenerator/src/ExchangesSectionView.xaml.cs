/*
 * Binds the panel to an ExchangesSection and fills the list from its get_exchanges result; the
 * view shows nothing until read_exchanges is called.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The currencies of a scenario.
    /// </summary>
    public partial class ExchangesSectionView : UserControl
    {
        public ExchangesSection ViewModel_ { get; set; }

        public ExchangesSectionView()
        {
            InitializeComponent();
        }

        public void read_exchanges(ExchangesSection exchangesSection)
        {
            ViewModel_ = exchangesSection;
            mainGrid_.DataContext = ViewModel_;
            exchangesListView_.ItemsSource = ViewModel_.get_exchanges();
        }
    }
}
