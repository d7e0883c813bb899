// Stand-in for the MahApps.Metro.IconPacks icon library (not served by any registry): the Font
// Awesome icon control, drawn as a plain text symbol in the control's Foreground, since the icon
// font's outlines are not available.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/iconpacks", "MahApps.Metro.IconPacks")]
[assembly: XmlnsPrefix("http://metro.mahapps.com/winfx/xaml/iconpacks", "iconPacks")]

namespace MahApps.Metro.IconPacks
{
    /// <summary>
    /// Draws the icon as one text character sized to the control's smaller side and centred, unlike
    /// the library, which draws each kind from its vector outline; only two kinds exist here, and
    /// every kind without a character, None included, draws just a transparent, clickable square.
    /// </summary>
    public enum PackIconFontAwesomeKind
    {
        None,
        FolderOpenSolid
    }

    public class PackIconFontAwesome : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register("Kind", typeof(PackIconFontAwesomeKind), typeof(PackIconFontAwesome),
                new FrameworkPropertyMetadata(PackIconFontAwesomeKind.None,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        static PackIconFontAwesome()
        {
            WidthProperty.OverrideMetadata(typeof(PackIconFontAwesome), new FrameworkPropertyMetadata(16.0));
            HeightProperty.OverrideMetadata(typeof(PackIconFontAwesome), new FrameworkPropertyMetadata(16.0));
        }

        public PackIconFontAwesomeKind Kind
        {
            get { return (PackIconFontAwesomeKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        private static string symbol(PackIconFontAwesomeKind kind)
        {
            switch (kind)
            {
                case PackIconFontAwesomeKind.FolderOpenSolid: return "\u25A0";
                default: return "";
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // A transparent background keeps the whole square clickable.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));

            string text = symbol(Kind);
            if (text.Length == 0)
            {
                return;
            }
            var formatted = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                System.Math.Max(1.0, System.Math.Min(RenderSize.Width, RenderSize.Height)),
                Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(formatted, new Point((RenderSize.Width - formatted.Width) / 2,
                (RenderSize.Height - formatted.Height) / 2));
        }
    }
}
