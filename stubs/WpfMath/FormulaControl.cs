// Stand-in for the WpfMath formula renderer (not served by any registry): the formula control shows
// the LaTeX source of its Formula as plain text, since the typesetting engine is not available.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfMath.Controls
{
    public class FormulaControl : UserControl
    {
        public static readonly DependencyProperty FormulaProperty =
            DependencyProperty.Register("Formula", typeof(string), typeof(FormulaControl),
                new PropertyMetadata("", (d, e) => ((FormulaControl)d).text_.Text = (string)e.NewValue));

        private readonly TextBlock text_ = new TextBlock
        {
            FontFamily = new FontFamily("Cambria Math, Times New Roman"),
            FontStyle = FontStyles.Italic,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center
        };

        public FormulaControl()
        {
            Content = text_;
        }

        public string Formula
        {
            get { return (string)GetValue(FormulaProperty); }
            set { SetValue(FormulaProperty, value); }
        }
    }
}
