// Stand-in for the OxyPlot.Wpf package (its WPF controls are not served by the registry; the plot model
// and its layout and rendering come from the real OxyPlot.Core package): the render context through
// which OxyPlot.Core draws a plot, here onto a WPF DrawingContext.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Draws OxyPlot.Core's lines, polygons and text straight onto one WPF DrawingContext as frozen
    /// geometry, pens and brushes, with each clip pushed onto and popped from that same context.
    /// The edge rendering mode passed with lines and polygons is ignored, unlike OxyPlot's own WPF
    /// contexts, which use it to switch shapes to aliased or pixel-snapped edges. Text that has a
    /// maximum size is trimmed with an ellipsis.
    /// </summary>
    internal class DrawingRenderContext : ClippingRenderContext
    {
        private const string DefaultFont_ = "Segoe UI";

        private readonly DrawingContext dc_;
        private readonly double pixelsPerDip_;

        public DrawingRenderContext(DrawingContext dc, double pixelsPerDip)
        {
            dc_ = dc;
            pixelsPerDip_ = pixelsPerDip;
            RendersToScreen = true;
        }

        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness,
            EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            if (points.Count < 2 || stroke.IsInvisible() || thickness <= 0)
            {
                return;
            }
            dc_.DrawGeometry(null, pen(stroke, thickness, dashArray, lineJoin), geometry(points, false));
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness,
            EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            if (points.Count < 2)
            {
                return;
            }
            Brush brush = fill.IsVisible() ? brush_of(fill) : null;
            Pen outline = stroke.IsVisible() && thickness > 0 ? pen(stroke, thickness, dashArray, lineJoin) : null;
            if (brush != null || outline != null)
            {
                dc_.DrawGeometry(brush, outline, geometry(points, true));
            }
        }

        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize,
            double fontWeight, double rotation, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text) || fill.IsInvisible())
            {
                return;
            }
            FormattedText formatted = format(text, fontFamily, fontSize, fontWeight);
            formatted.SetForegroundBrush(brush_of(fill));
            if (maxSize.HasValue)
            {
                formatted.MaxTextWidth = System.Math.Max(1.0, maxSize.Value.Width);
                formatted.MaxTextHeight = System.Math.Max(1.0, maxSize.Value.Height);
                formatted.Trimming = TextTrimming.CharacterEllipsis;
            }

            double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2
                : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2
                : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;

            bool rotated = rotation != 0;
            if (rotated)
            {
                dc_.PushTransform(new RotateTransform(rotation, p.X, p.Y));
            }
            dc_.DrawText(formatted, new Point(p.X + dx, p.Y + dy));
            if (rotated)
            {
                dc_.Pop();
            }
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
            {
                return OxySize.Empty;
            }
            FormattedText formatted = format(text, fontFamily, fontSize, fontWeight);
            return new OxySize(formatted.Width, formatted.Height);
        }

        protected override void SetClip(OxyRect clippingRectangle)
        {
            dc_.PushClip(new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top,
                clippingRectangle.Width, clippingRectangle.Height)));
        }

        protected override void ResetClip()
        {
            dc_.Pop();
        }

        private FormattedText format(string text, string fontFamily, double fontSize, double fontWeight)
        {
            var typeface = new Typeface(new FontFamily(fontFamily ?? DefaultFont_), FontStyles.Normal,
                FontWeight.FromOpenTypeWeight(System.Math.Max(1, System.Math.Min(999, (int)fontWeight))),
                FontStretches.Normal);
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                fontSize > 0 ? fontSize : 12, Brushes.Black, pixelsPerDip_);
        }

        private static Brush brush_of(OxyColor color)
        {
            var brush = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            brush.Freeze();
            return brush;
        }

        private static Pen pen(OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin)
        {
            var result = new Pen(brush_of(stroke), thickness)
            {
                LineJoin = lineJoin == LineJoin.Round ? PenLineJoin.Round
                    : lineJoin == LineJoin.Bevel ? PenLineJoin.Bevel : PenLineJoin.Miter
            };
            if (dashArray != null && dashArray.Length > 0)
            {
                result.DashStyle = new DashStyle(dashArray, 0);
            }
            result.Freeze();
            return result;
        }

        private static Geometry geometry(IList<ScreenPoint> points, bool closed)
        {
            var result = new StreamGeometry();
            using (StreamGeometryContext context = result.Open())
            {
                context.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
                for (int i = 1; i < points.Count; i++)
                {
                    context.LineTo(new Point(points[i].X, points[i].Y), true, false);
                }
            }
            result.Freeze();
            return result;
        }
    }
}
