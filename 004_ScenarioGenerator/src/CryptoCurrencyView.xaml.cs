/*
 * Code-behind for the crypto model's view. setViewModel binds the main grid to the model and fills
 * each placeholder grid with the control returned by the model or by one of its parameters. Every
 * grid is cleared before its child is added, so calling setViewModel again replaces the controls
 * instead of stacking them.
 */
using InsuranceHedge;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
	/// <summary>
	/// Interaction logic for CryptoCurrencyView.xaml
	/// </summary>
	public partial class CryptoCurrencyView : UserControl, ISetViewModel<CryptoCurrencyModel>
	{
		public CryptoCurrencyModel ViewModel_ { get; set; }

		public CryptoCurrencyView() {
			this.InitializeComponent();
		}

		public void setViewModel(CryptoCurrencyModel vm)
		{
			ViewModel_ = vm;
			this.mainGrid_.DataContext = ViewModel_;
		
			infoGrid_.Children.Clear();
			infoGrid_.Children.Add(this.ViewModel_.info_view());
			
			x0Grid_.Children.Clear();
			x0Grid_.Children.Add(ViewModel_.X0_.view());
			rfxGrid_.Children.Clear();
			rfxGrid_.Children.Add(ViewModel_.RF_X_.view());
			sigmaxGrid_.Children.Clear();
			sigmaxGrid_.Children.Add(ViewModel_.Sigma_X_.view());
			
			
			p0Grid_.Children.Clear();
			p0Grid_.Children.Add(ViewModel_.P0_.view());
			rfpGrid_.Children.Clear();
			rfpGrid_.Children.Add(ViewModel_.RF_P_.view());
			sigmapGrid_.Children.Clear();
			sigmapGrid_.Children.Add(ViewModel_.Sigma_P_.view());
			
			
			rhoGrid_.Children.Clear();
			rhoGrid_.Children.Add(ViewModel_.Rho_.view());

			// The graph grid gets a new LineGraphViewModel, not the model's own
			// LineGraphViewModel_.
			LineGraphViewModel l = new LineGraphViewModel();
			graphGrid_.Children.Clear();
			graphGrid_.Children.Add(l.view());

			additionalCalculationGrid_.Children.Clear();
			additionalCalculationGrid_.Children.Add(vm.CalculationViewModel_.view());
			
		}
		}
}
