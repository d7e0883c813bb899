using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ScenarioGenerator
{
    /// <summary>
    /// A value converter that converts a <see cref="Boolean"/> value to <see cref="Visibility"/>, returning
    /// <see cref="TrueValue"/> (<see cref="Visibility.Visible"/> by default) for <b>true</b> and
    /// <see cref="FalseValue"/> (<see cref="Visibility.Collapsed"/> by default) for <b>false</b>.
    /// </summary>
    /// <example>
    /// Example of using this converter in a binding:
    /// <code>
    /// <Button Visibility="{Binding Path=Property.IsSomeProperty, Converter={StaticResource boolToVisibilityConverter}}"</code>
    /// </example>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        /// <summary>
        /// Collapsed is the default for false, so hidden elements also take no layout space.
        /// </summary>
        public BoolToVisibilityConverter()
        {
            // set defaults
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;

        }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a Boolean, including null, gives null.
            if (!(value is Boolean))
                return null;
            return (Boolean)value ? TrueValue : FalseValue;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // TrueValue is checked first, so if both properties hold the same Visibility, it
            // converts back to true. Any other value gives null.
            if (object.Equals(value,TrueValue))
                return true;
            if (object.Equals(value, FalseValue))
                return false;
            return null;
        }
    }
}
