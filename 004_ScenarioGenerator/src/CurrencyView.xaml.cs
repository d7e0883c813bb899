/*
 * Shows one Currency for editing. read_currency binds the main grid to the currency, replaces each
 * host grid's content with the view built by the matching component, and then selects the
 * currency's calculation type. The selection handler then shows only the panel that fits that
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using InsuranceHedge;

namespace ScenarioGenerator
{
    /// <summary>
    /// CurrencyView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CurrencyView : UserControl
    {
        public Currency ViewModel_ { get; set; }

        public CurrencyView()
        {
            InitializeComponent();
        }

        public void read_currency(Currency currency)
        {
            this.ViewModel_ = currency;
            mainGrid_.DataContext = ViewModel_;

            // Each host is cleared first, so calling read_currency again for another currency
            // replaces the earlier child views instead of stacking them.
            constGrid_.Children.Clear();
            constGrid_.Children.Add(currency.ConstValue_.view());

            irpSpotGrid_.Children.Clear();
            irpSpotGrid_.Children.Add(currency.IrpSpotValue_.view());

            domesticGrid_.Children.Clear();
            domesticGrid_.Children.Add(currency.DomesticCurve_.view());

            foriegnGrid_.Children.Clear();
            foriegnGrid_.Children.Add(currency.ForeignCurve_.view());
            

            fxModelGrid_.Children.Clear();
            fxModelGrid_.Children.Add(currency.FxModel_.view());

            // The selection is set last, so visibility changes made by the SelectionChanged
            // handler happen after every host is filled.
            calcTypeBox_.SelectedItem = currency.CalcType_;
        }

        private void calcTypeBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem holds a boxed enum. The nullable cast gives null for a null item or an
            // item of another type, and the next line ignores that case.
            Currency._CalcType? calcType = calcTypeBox_.SelectedItem as Currency._CalcType?;
            if (calcType == null) return;
            // All three hosts are hidden first, so exactly one becomes visible afterwards; an
            // unlisted type falls back to the constant grid.
            constGrid_.Visibility = Visibility.Collapsed;
            irpPanel_.Visibility = Visibility.Collapsed;
            fxModelGrid_.Visibility = Visibility.Collapsed;
            switch (calcType)
            {
                case Currency._CalcType.Const:
                    constGrid_.Visibility = Visibility.Visible;
                    break;
                case Currency._CalcType.IRP:
                    irpPanel_.Visibility = Visibility.Visible;
                    break;
                case Currency._CalcType.FxModel:
                    fxModelGrid_.Visibility = Visibility.Visible;
                    break;
                default:
                    constGrid_.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
