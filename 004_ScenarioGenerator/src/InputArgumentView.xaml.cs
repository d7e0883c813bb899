/*
 * Builds the argument form at run time by reflection. Each property from input_property_list gets
 * a control bound by property name against the argument, which is set as DataContext, so edits
 * write straight into the argument object.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ScenarioGenerator
{
    /// <summary>
    /// One row per input of a calculation argument (the properties marked InputArgument): a check
    /// box for a flag, a text box for any other value.
    /// </summary>
    public partial class InputArgumentView : UserControl
    {
        public Calculation.InputArgument ViewModel_ { get; set; }

        public InputArgumentView()
        {
            InitializeComponent();
        }

        public void read_input_argument(Calculation.InputArgument argument)
        {
            ViewModel_ = argument;
            DataContext = ViewModel_;
            // Cleared first, so reading an argument again replaces the rows instead of adding to
            // them.
            mainPanel_.Children.Clear();

            foreach (PropertyInfo property in ViewModel_.input_property_list(ViewModel_.GetType()))
            {
                // Each listed property is expected to carry InputArgumentAttribute, whose Name_
                // becomes the label or check box text.
                var attr = (Section.InputArgumentAttribute)System.Attribute.GetCustomAttribute(property, typeof(Section.InputArgumentAttribute));
                // Only an exact bool gets a check box. A double such as COUPON_RATE, or a string,
                // goes through a text box whose binding converts the text to the property type.
                if (property.PropertyType == typeof(bool))
                {
                    CheckBox cb = new CheckBox() { Content = attr.Name_, Margin = new Thickness(2) };
                    cb.SetBinding(CheckBox.IsCheckedProperty, new Binding(property.Name));
                    mainPanel_.Children.Add(cb);
                }
                else
                {
                    StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                    row.Children.Add(new Label() { Content = attr.Name_, Width = SystemVariable.LabelWidth.LabelWith1_ });
                    TextBox tb = new TextBox() { MinWidth = 80 };
                    tb.SetBinding(TextBox.TextProperty, new Binding(property.Name));
                    row.Children.Add(tb);
                    mainPanel_.Children.Add(row);
                }
            }
        }
    }
}
