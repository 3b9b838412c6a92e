/*
 * Pages are laid out in rows of ColumnCount: MeasureOverride measures each page at its natural
 * size and reports the widest row and the summed row heights, and ArrangeOverride walks the same
 * rows again from the desired sizes, centring each row and stacking rows downward. PageUp and
 * PageDown find the nearest ScrollViewer above the panel and forward the call to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Items panel of the print preview (PART_itemsPanel of ReportDocumentItemsControl): lays the
    /// pages out in rows of Columns pages, each row centred, and pages the enclosing scroll viewer.
    /// </summary>
    public class VirtualizingReportPanel : Panel
    {
        /// <summary>
        /// AffectsMeasure makes a change of Columns re-run MeasureOverride and then
        /// ArrangeOverride, so the rows are rebuilt at once.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(VirtualizingReportPanel),
            new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Pages side by side in a row; values below 1 count as 1.
        /// </summary>
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        private int ColumnCount
        {
            // Without this floor, a Columns of 0 would divide by zero in MeasureOverride and stop
            // rowStart from advancing in ArrangeOverride.
            get { return Math.Max(1, Columns); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
            double width = 0, height = 0, rowWidth = 0, rowHeight = 0;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                // Measuring at infinity lets each page report its full size; availableSize is
                // ignored, so the panel may ask for more room than it is given.
                child.Measure(infinite);
                rowWidth += child.DesiredSize.Width;
                rowHeight = Math.Max(rowHeight, child.DesiredSize.Height);
                // A row closes after every ColumnCount-th page or at the last page: with 5 pages
                // and Columns 2 it closes at i = 1, 3 and 4, giving three rows, the last with one
                // page.
                if ((i + 1) % ColumnCount == 0 || i == InternalChildren.Count - 1)
                {
                    width = Math.Max(width, rowWidth);
                    height += rowHeight;
                    rowWidth = 0;
                    rowHeight = 0;
                }
            }

            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double top = 0;
            for (int rowStart = 0; rowStart < InternalChildren.Count; rowStart += ColumnCount)
            {
                int rowEnd = Math.Min(rowStart + ColumnCount, InternalChildren.Count);
                double rowWidth = 0, rowHeight = 0;
                for (int i = rowStart; i < rowEnd; i++)
                {
                    rowWidth += InternalChildren[i].DesiredSize.Width;
                    rowHeight = Math.Max(rowHeight, InternalChildren[i].DesiredSize.Height);
                }

                // With a width of 1000 and a row of 800 the row starts at 100; a row wider than
                // the panel starts at 0 instead of a negative offset.
                double left = Math.Max(0, (finalSize.Width - rowWidth) / 2);
                for (int i = rowStart; i < rowEnd; i++)
                {
                    UIElement child = InternalChildren[i];
                    child.Arrange(new Rect(new Point(left, top), child.DesiredSize));
                    left += child.DesiredSize.Width;
                }

                top += rowHeight;
            }

            return finalSize;
        }

        public void PageUp()
        {
            var scrollViewer = ScrollOwner;
            if (scrollViewer != null)
            {
                scrollViewer.PageUp();
            }
        }

        public void PageDown()
        {
            var scrollViewer = ScrollOwner;
            if (scrollViewer != null)
            {
                scrollViewer.PageDown();
            }
        }

        private ScrollViewer ScrollOwner
        {
            get
            {
                // The search ends at the root with null when no ScrollViewer encloses the panel,
                // and paging then does nothing.
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                while (parent != null && !(parent is ScrollViewer))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                return parent as ScrollViewer;
            }
        }
    }
}
