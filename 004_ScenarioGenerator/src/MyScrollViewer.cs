/*
 * A scroll viewer that passes mouse-wheel input up to its parent element once it can scroll no
 * further, so an outer scroll area keeps moving.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class MyScrollViewer : ScrollViewer
    {
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            var uiParent = this.Parent as UIElement;
            if (uiParent != null)
            {
                // A positive Delta at the top, or a negative Delta at the bottom, means this
                // viewer has nothing left to scroll.
                if ((e.Delta > 0 && this.VerticalOffset == 0) || (e.Delta < 0 && this.VerticalOffset == this.ScrollableHeight))
                {
                    e.Handled = true;
                    // A new event is raised on the parent because the original is now marked
                    // handled, so parent handlers receive it unhandled.
                    var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                    e2.RoutedEvent = UIElement.MouseWheelEvent;
                   
                    uiParent.RaiseEvent(e2);
                }
            }
            
            base.OnMouseWheel(e);
        }
    }
}
