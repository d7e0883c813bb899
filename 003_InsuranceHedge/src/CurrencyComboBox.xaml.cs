/*
 * A combo box whose private initialize_currency method adds three ComboBoxItem entries, KRW, USD
 * and JPY, in that order, each holding the code as its Content.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    /// <summary>
    /// CurrencyComboBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CurrencyComboBox : ComboBox
    {
        public CurrencyComboBox()
        {
            InitializeComponent();
        }  
           
        private void initialize_currency()
        {
            this.Items.Add(new ComboBoxItem() { Content = "KRW" });
            this.Items.Add(new ComboBoxItem() { Content = "USD" });
            this.Items.Add(new ComboBoxItem() { Content = "JPY" });
        }
    }
}
