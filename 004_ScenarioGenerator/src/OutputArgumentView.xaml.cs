/*
 * Fills a panel with one check box for each output property of a Calculation.OutputArgument. Each
 * box's IsChecked is bound to its property, and that binding works both ways by default, so
 * ticking a box sets the flag on the argument.
 */
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;

namespace ScenarioGenerator
{
    public partial class OutputArgumentView : UserControl
    {
        public OutputArgumentView()
        {
            InitializeComponent();
        }

        #region Helper

        /// <summary>
        /// The panel is not cleared first, so a second call adds a second set of boxes.
        /// </summary>
        public void read_output_argument(Calculation.OutputArgument argument)
        {
            nameLb_.Content = argument.Name_.ToString();

            System.Collections.Generic.List<PropertyInfo> outputPropertyList =  argument.output_property_list(argument.GetType());
            
            outputPanel_.DataContext = argument;
           
            foreach (PropertyInfo info in outputPropertyList)
            {
                // A property without this attribute gives null here, and the next line then
                // throws.
                Section.OutputArgumentAttribute customAtt = info.GetCustomAttribute<Section.OutputArgumentAttribute>(true);

                CheckBox checkBox = new CheckBox() { Content = customAtt.Name_ };
                // The binding path is the property name, for example DV01_OUTPUT. It resolves
                // against the argument set as the panel's DataContext above.
                Binding boolBinding = new Binding(info.Name);
                checkBox.SetBinding(CheckBox.IsCheckedProperty , boolBinding);
                outputPanel_.Children.Add(checkBox);
            }
        }
       
        #endregion
    }
}
