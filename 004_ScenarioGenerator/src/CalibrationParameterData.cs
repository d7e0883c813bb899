using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Parameters of a market-consistent calibration (initial value, result value and FIX flag
    /// per parameter) and the instruments it calibrates to. The engine's result file lists the
    /// instruments under "calibration_tools", at the top level and in each
    /// "iteration_results" entry.
    /// </summary>
    public abstract class CalibrationParameterData : IBuildContents, IView
    {
        public CalibrationParameterData()
        {
            CalibrationToolList_ = new ObservableCollection<CalibrationTool>();
        }

        public ObservableCollection<CalibrationTool> CalibrationToolList_ { get; set; }

        public abstract string build_contents(BuildError buildError);
        public abstract void editor_build(Dictionary<string, InputKeyValue> KeyMap);
        public abstract Control view();
        public abstract void load_result_from_json(JObject json);
        public abstract void load_iterationresult_from_json(JObject json);
        public abstract void copy_parameter(CalibrationParameterData parameter);

        /// <summary>
        /// Replaces the instrument list with the instruments of a result file.
        /// </summary>
        protected void load_result_tool_from_json(JObject json)
        {
            CalibrationToolList_.Clear();
            JArray tools = json["calibration_tools"] as JArray;
            if (tools == null)
                return;
            foreach (JObject tool in tools)
            {
                CalibrationToolList_.Add(CalibrationTool.CreateFromJson(tool));
            }
        }

        /// <summary>
        /// Puts one iteration's instrument results into the listed instruments, matched by "seq".
        /// </summary>
        protected void load_iterationresult_tools_from_json(JObject json)
        {
            JArray tools = json["calibration_tools"] as JArray;
            if (tools == null)
                return;
            foreach (JObject tool in tools)
            {
                CalibrationTool ct = CalibrationToolList_.FirstOrDefault(t => t.Seq_ == (int)tool["seq"]);
                if (ct != null)
                    ct.Results_.load_from_json(tool);
            }
        }

        /// <summary>
        /// Read-only grid of the instruments and their results.
        /// </summary>
        public Control datagridview()
        {
            DataGrid grid = new DataGrid() { AutoGenerateColumns = false, IsReadOnly = true, CanUserAddRows = false };
            grid.Columns.Add(new DataGridTextColumn() { Header = "Name", Binding = new Binding("Name_") });
            grid.Columns.Add(new DataGridTextColumn() { Header = "Type", Binding = new Binding("Type_") });
            grid.Columns.Add(new DataGridTextColumn() { Header = "Market", Binding = new Binding("Results_.MarketValue_") });
            grid.Columns.Add(new DataGridTextColumn() { Header = "Model", Binding = new Binding("Results_.ModelValue_") });
            grid.Columns.Add(new DataGridTextColumn() { Header = "Error", Binding = new Binding("Results_.Error_") });
            grid.ItemsSource = CalibrationToolList_;
            return grid;
        }
    }
}
