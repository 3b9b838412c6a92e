/*
 * A grid used as the group header's items panel that lines its GroupHeaderItem children up with
 * the columns of the owning ReportView's data grid. On first load it finds the ReportView among
 * itself and its ancestors and builds column and row definitions from the grid's report columns.
 * It puts each header item at the display index of its original column and hands the result to a
 * GroupHeaderItemsBinder, which keeps the widths in step. The whole layout is rebuilt each time
 * the data grid raises ColumnIndexChanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupHeaderGrid : Grid
    {
        public static DependencyProperty IsStickToDataGridColumnsProperty = DependencyProperty.Register("IsStickToDataGridColumns", typeof(bool), typeof(GroupHeaderGrid), new PropertyMetadata(false));
        /// <summary>
        /// Holds the binder from the latest rebuild; the list is cleared on each rebuild, so it
        /// never keeps more than one.
        /// </summary>
        readonly List<GroupHeaderItemsBinder> _newBinders = new List<GroupHeaderItemsBinder>();
        /// <summary>
        /// Loaded can fire more than once; this flag keeps the layout from being built and
        /// ColumnIndexChanged from being subscribed more than once.
        /// </summary>
        bool _isLoadedHandled;
        public GroupHeaderGrid()
        {
            Loaded += OnLoaded;
        }

        public static readonly DependencyProperty RowCountProperty = DependencyProperty.Register("RowCount", typeof(int), typeof(GroupHeaderGrid), new UIPropertyMetadata(1));

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_isLoadedHandled)
            {
                return;
            }
            _isLoadedHandled = true;

            // Outside a ReportView the grid is left with no column or row definitions.
            var ownerReportView = this.GetSelfAndParentByType<ReportView>();
            if (ownerReportView == null)
            {
                return;
            }

            AttachBinders(ownerReportView.ReportDataListView);

            // Rebuilds from the grid that raised the event, so header items follow columns that
            // have moved.
            ownerReportView.ReportDataListView.ColumnIndexChanged += (sender2, de) =>
                                                                         {
                                                                             var dataGrid = sender2 as ReportDataGrid;
                                                                             AttachBinders(dataGrid);
                                                                         };
        }

        private void AttachBinders(ReportDataGrid dataGrid)
        {
            // Column definitions are rebuilt from scratch on each call, and old binders are
            // disposed, which detaches their handlers from the columns.
            _newBinders.ForEach(b => b.Dispose());
            _newBinders.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();

            // Report columns in display order; the query is lazy, so it runs again in each loop
            // below against the current columns.
            var columns = dataGrid.Columns.OrderBy(c => c.DisplayIndex)
                .OfType<ReportColumn>();

            var placeholders = Children
                .OfType<GroupHeaderItem>();

            // Rows are cleared above and re-added on every call, so each rebuild has RowCount
            // rows.
            for (var i = 0; i < RowCount; i++)
            {
                RowDefinitions.Add(new RowDefinition());
            }

            // Adds one definition per report column. A visible column with a known width gets that
            // fixed pixel width, and a visible column with a NaN width gets the default star
            // width. A hidden column gets zero width, so later indices still match display
            // indices. Example: widths 100, hidden and NaN give 100px, 0px and 1*.
            foreach (var column in columns)
            {
                if (column.Visibility == Visibility.Visible && !double.IsNaN(column.Width.DisplayValue))
                {
                    var c = new ColumnDefinition
                    {
                        Width = new GridLength(column.Width.DisplayValue, GridUnitType.Pixel)
                    };

                    ColumnDefinitions.Add(c);
                }
                else if (column.Visibility == Visibility.Visible)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                }
                else
                {
                    ColumnDefinitions.Add(new ColumnDefinition
                                              {
                                                  Width = new GridLength(0, GridUnitType.Pixel)
                                              });
                }
            }

            // A trailing star column takes whatever width is left past the last report column.
            ColumnDefinitions.Add(new ColumnDefinition());

            var leftMostCaptions = placeholders.Where(f => f.IsLeftMostCaption);
            bool leftMostCaptionIsShown = false;
            var dict = new Dictionary<ReportColumn, IEnumerable<GroupHeaderItem>>();

            foreach (var column in columns)
            {
                if (column == null)
                {
                    continue;
                }
                var set = leftMostCaptionIsShown
                              ? placeholders.Where(f => f.OriginalColumnIndex == column.OriginalIndex && !f.IsLeftMostCaption)
                              : placeholders.Where(f => f.OriginalColumnIndex == column.OriginalIndex);
                // At display index 0 the left-most captions stand in for the column's own items
                // when that column has no items of its own and left-most captions exist. Once that
                // holds, later columns leave out any left-most captions that share their original
                // index.
                if (column.DisplayIndex == 0)
                {
                    
                    leftMostCaptionIsShown = !set.Any(f => !f.IsLeftMostCaption) && leftMostCaptions.Any(); //It means that there is no place holders initialized on the very first column, we should display left most captions;
                    set = leftMostCaptionIsShown
                              ? leftMostCaptions
                              : placeholders.Where(f => f.OriginalColumnIndex == column.OriginalIndex && !f.IsLeftMostCaption);
                }

                foreach (var h in set)
                {
                    // workaround to restore ColumnIndex after column was moved 
                    h.ColumnIndex = column.DisplayIndex;
                    h.Margin = new Thickness(2, 0, 2, 0);

                    if (!h.IsLeftMostCaption)
                    {
                        continue;
                    }

                    // Left-most captions start hidden with a span of one; they are shown only in
                    // the block below.
                    h.ColumnSpan = 1;
                    h.Visibility = Visibility.Hidden;
                }

                // Add throws if the same column appears twice.
                dict.Add(column, set.ToArray());
            }

            // Left-most captions span from their column up to the first column that has its own
            // header items. Example: captions at index 0 and the first such column at index 3 give
            // a span of 3; with no such column the span is 1.
            if (leftMostCaptionIsShown)
            {
                // we should resize only first not complex column spanned all the header items
                var minLmcColumn =
                    dict.Where(
                        foItem =>
                        {
                            return foItem.Value.Any(f => !f.IsLeftMostCaption);
                        })
                    .Select(foItem =>
                    {
                        return foItem.Key;
                    }).Min(f => (int?) f.DisplayIndex);

                foreach (var h in leftMostCaptions)
                {
                    h.ColumnSpan = minLmcColumn.HasValue
                                      ? minLmcColumn.Value - h.ColumnIndex
                                      : 1;
                    h.Visibility = Visibility.Visible;
                }
            }

            // The binder subscribes to the columns' width and visibility events when it is
            // constructed.
            var b = new GroupHeaderItemsBinder(dict, this, dataGrid);

            _newBinders.Add(b);
        }

        public bool IsStickToDataGridColumns
        {
            get { return (bool)GetValue(IsStickToDataGridColumnsProperty); }
            set { SetValue(IsStickToDataGridColumnsProperty, value); }
        }

        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }
    }
}
