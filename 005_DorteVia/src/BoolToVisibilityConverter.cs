using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace DorteVia
{
    /// <summary>
    /// Converts a <see cref="Boolean"/> value into a <see cref="Visibility"/> value.
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the <see cref="Visibility"/> value that represents a <see cref="Boolean"/> value of True.
        /// </summary>
        public Visibility TrueValue { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Visibility"/> value that represents a <see cref="Boolean"/> value of False.
        /// </summary>
        public Visibility FalseValue { get; set; }

        public BoolToVisibilityConverter()
        {
            // set defaults
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a <see cref="Boolean"/> value into a <see cref="Visibility"/> value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a boolean, including null, yields null rather than a
            // Visibility.
            if (!(value is Boolean))
                return null;
            return ((bool)value) ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // TrueValue is checked first, so if both properties hold the same Visibility it maps
            // back to true.
            if (object.Equals(value, TrueValue))
                return true;
            if (object.Equals(value, FalseValue))
                return false;
            // A Visibility matching neither property converts back to null.
            return null;
        }
    }
}
