/*
 * Draws how another element currently looks into this control's own bounds through a VisualBrush.
 * The brush keeps the element at its natural size, anchored top-left, with no tiling. Any part
 * beyond ActualWidth or ActualHeight is clipped, and a smaller element leaves the rest of the
 * rectangle empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPageHeaderContainer : Control
    {
        private readonly FrameworkElement _viewHeaderContainer;

        public ReportPageHeaderContainer(FrameworkElement viewHeaderContainer)
        {
            _viewHeaderContainer = viewHeaderContainer;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // With no source element, only the base rendering happens and nothing is painted.
            if (_viewHeaderContainer == null) return;

            var viewHeaderBrush =
                new VisualBrush(_viewHeaderContainer)
                {
                    TileMode = TileMode.None,
                    Stretch = Stretch.None,
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Top
                };

            drawingContext.DrawRectangle(viewHeaderBrush, null,
                new Rect(0, 0, ActualWidth, ActualHeight));
        }
    }
}
