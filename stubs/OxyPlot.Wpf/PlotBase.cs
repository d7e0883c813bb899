// Stand-in for the OxyPlot.Wpf package (its WPF controls are not served by the registry; the plot model
// and its layout and rendering come from the real OxyPlot.Core package): the base of the plot
// controls. It has OxyPlot.Core lay out and draw the plot model at the control's size, again whenever
// the model is invalidated. Mouse tracking, panning and zooming are not offered.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]
[assembly: XmlnsPrefix("http://oxyplot.org/wpf", "oxy")]

namespace OxyPlot.Wpf
{
    public abstract class PlotBase : Control, IPlotView
    {
        private bool updateData_ = true;

        protected PlotBase()
        {
            ClipToBounds = true;
            SnapsToDevicePixels = true;
        }

        public abstract PlotModel ActualModel { get; }

        Model IView.ActualModel
        {
            get { return ActualModel; }
        }

        public IController ActualController
        {
            get { return null; }
        }

        public OxyRect ClientArea
        {
            get { return new OxyRect(0, 0, ActualWidth, ActualHeight); }
        }

        /// <summary>
        /// Draws the plot anew; with updateData the series first read their data again.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            if (updateData)
            {
                updateData_ = true;
            }
            if (Dispatcher.CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            var rect = new Rect(RenderSize);
            if (Background != null)
            {
                drawingContext.DrawRectangle(Background, null, rect);
            }
            PlotModel model = ActualModel;
            if (model == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            lock (model.SyncRoot)
            {
                ((IPlotModel)model).Update(updateData_);
                updateData_ = false;
                OxyColor background = ((IPlotModel)model).Background;
                if (background.IsVisible())
                {
                    drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(background.A, background.R,
                        background.G, background.B)), null, rect);
                }
                var context = new DrawingRenderContext(drawingContext, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                ((IPlotModel)model).Render(context, new OxyRect(0, 0, rect.Width, rect.Height));
            }
        }

        public void HideTracker()
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }
    }
}
