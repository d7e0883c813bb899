/*
 * Shows a market-data loading window limited to one market data kind and, when the user accepts,
 * hands the loaded data to an ISetMarketData target. The kind and the target are both passed in at
 * construction and stored on the instance.
 */
using InstrumentMx;
using InsuranceHedge;
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class MarketDataLoadCommand : ICommand
    {
        /// <summary>
        /// Receiver of the accepted data; setMarketData is the only call made on it.
        /// </summary>
        internal ISetMarketData ISetMarketData_ { get; set; }
        internal InsuranceHedge.MarketDataViewModel.Type MarketdataType_ { get; set; }

        #region ICommand members
        public MarketDataLoadCommand(ISetMarketData iSetMarketData, InsuranceHedge.MarketDataViewModel.Type marketdata_type)
        {
            MarketdataType_ = marketdata_type;
            ISetMarketData_ = iSetMarketData;
        }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }

        public string GenerateTarget_ { get; set; }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {

            MetroWindow window = new MetroWindow();
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            window.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            window.Height = MarketDataView.Height_;
            window.Width = MarketDataView.Width_;
            window.ResizeMode = ResizeMode.NoResize;
            window.Title = "Market Data Load";

            InsuranceHedge.MarketDataView view = new InsuranceHedge.MarketDataView();
            // The view is enabled and then narrowed to MarketdataType_ before it is placed in the
            // window.
            view.set_enable(true);
            view.enable(MarketdataType_);

            window.Content = view;

            WindowEffectHelper.popup_effect((Window)Application.Current.MainWindow);

            WindowPositionHelper.center_position((Window)Application.Current.MainWindow, window);

            var dlg = window.ShowDialog();
            

            // Only an explicit true result passes view.MarketData_ on; a cancelled window leaves
            // the target untouched.
            if (dlg == true)
            {
                ISetMarketData_.setMarketData(view.MarketData_);
            }

            // Cleared after the dialog whatever its result, undoing the effect set before it
            // opened.
            WindowEffectHelper.popup_effect_clear((Window)Application.Current.MainWindow);
        }
        #endregion //ICommand members
    }
}
