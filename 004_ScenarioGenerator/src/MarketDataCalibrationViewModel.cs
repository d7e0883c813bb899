/*
 * Base for view models that hold a list of market data points used to build calibration tools.
 * Subclasses supply the tools through get_calibrationTool and their screen through view.
 * MarketDataList_ starts empty and notifies bound grids as points are added or removed.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using InsuranceHedge;
using System.Collections.ObjectModel;

namespace ScenarioGenerator
{
    /// <summary>
    /// MarketDataCalibrationViewModel에 대한 상호 작용 논리
    /// </summary>
    public abstract class MarketDataCalibrationViewModel : IView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // With no subscriber PropertyChanged is null, so the check skips the call.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public MarketDataCalibrationViewModel()
            :base()
        {
            MarketDataList_ = new ObservableCollection<MarketDataCalibrationViewModel.MarketData>();
        }
        public ObservableCollection<MarketData> MarketDataList_ { get; set; }
        public abstract List<CalibrationTool> get_calibrationTool();
        

        public abstract Control view();

        public class MarketData
        {
            public MarketData()
            {
                // New points start marked as used.
                this.Using_ = true;
            }
            public bool Using_ { get; set; }
            public virtual string tool_name()
            {
                // Subclasses override this to name their tool; the base returns a fixed
                // placeholder.
                return "not_implemented";
            }
        }
        
    }
}
