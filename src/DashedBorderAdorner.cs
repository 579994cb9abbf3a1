/*
 * Draws a gray dashed rounded rectangle, 5 units wide with corner radius 6, over the adorned
 * element. The adorner only paints and keeps no state.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

internal class DashedBorderAdorner : Adorner
{
    public DashedBorderAdorner(UIElement adornedElement)
      : base(adornedElement)
    {
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        // The outline takes its size from the adorned FrameworkElement's DesiredSize and starts at
        // the element's top-left corner.
        Size desiredSize = (this.AdornedElement as FrameworkElement).DesiredSize;
        Pen pen = new Pen((Brush)Brushes.Gray, 5.0)
        {
            DashStyle = DashStyles.Dash
        };
        drawingContext.DrawRoundedRectangle((Brush)null, pen, new Rect(0.0, 0.0, desiredSize.Width, desiredSize.Height), 6.0, 6.0);
    }
}
