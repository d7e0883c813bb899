/*
 * Builds one panel of output checkboxes for a currency output argument. Each property the argument
 * reports gets a checkbox labelled with its OutputArgument name. Each checkbox is bound by
 * property name to the argument, which is set as the panel's DataContext. For the default
 * currency, the Value output is forced on and locked.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ScenarioGenerator
{
	/// <summary>
	/// CurrencyOutputArgumentView.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class CurrencyOutputArgumentView : UserControl
	{
        public CurrencyOutputArgumentView()
		{
			this.InitializeComponent();
		}

        public void read_output_argument(Calculation.CurrencyOutputArgument argument)
        {
            var currency = argument.Currency_.ToString();
            currencyLb_.Content = currency;            

            var propertyList = argument.output_property_list(argument.GetType());
            outputPanel_.DataContext = argument;
            foreach (var property in propertyList)
            {
                var outputAttribute = property.GetCustomAttribute<Section.OutputArgumentAttribute>();
                var checkBox = new CheckBox() { Content = outputAttribute.Name_ };
                var binding = new Binding(property.Name);
                checkBox.SetBinding(CheckBox.IsCheckedProperty, binding);
                // Both comparisons upper-case first, so Value and VALUE, Default and DEFAULT match
                // alike.
                if (outputAttribute.Name_.ToUpper() == "VALUE")
                {
                    if (currency.ToUpper() == "DEFAULT")
                    {
                        checkBox.IsChecked = true;
                        checkBox.IsEnabled = false;
                    }
                }
                 
                outputPanel_.Children.Add(checkBox);
            }
        }
	}
}
