/*
 * Keeps a GroupHeaderGrid's column widths and left-most captions in step with the data grid's
 * report columns after the layout is built. It handles each column's WidthChanged and
 * VisibilityChanged events by resizing the grid column at that column's display index. On
 * visibility changes it also decides again whether left-most captions show. Dispose removes these
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupHeaderItemsBinder : IDisposable
    {
        bool _disposed;

        public GroupHeaderItemsBinder(IDictionary<ReportColumn, IEnumerable<GroupHeaderItem>> headerItems, GroupHeaderGrid ownerGrid, ReportDataGrid dataGrid)
        {
            GroupHeaderItems = headerItems;
            OwnerGrid = ownerGrid;
            ReportDataGrid = dataGrid;
            BindGroupHeaderItems();
        }

        void BindGroupHeaderItems()
        {
            foreach (var column in GroupHeaderItems.Keys)
            {
                //unbind because "columns" are recreated all the time
                column.WidthChanged -= InvalidateColumnsWidth;
                // Removing each handler before adding it leaves exactly one subscription per
                // column, even if binding runs more than once.
                column.WidthChanged += InvalidateColumnsWidth;
                column.VisibilityChanged -= DisplayLeftMostCaption;
                column.VisibilityChanged += DisplayLeftMostCaption;
            }
        }

        void DisplayLeftMostCaption(object sender, ReportColumnEventArgs e)
        {
            InvalidateColumnsWidth(sender, e);

            // Left-most captions are looked up only in the dictionary's first entry; First throws
            // if the dictionary is empty.
            var leftMostCaptions = GroupHeaderItems.First().Value.Where(f => f.IsLeftMostCaption);
            if (!leftMostCaptions.Any())
                return;
            // The captions are visible while any visible column has header items of its own, and
            // hidden otherwise.
            var isLeftMostCaptionShown = GroupHeaderItems.Any(
                f => f.Key.Visibility == Visibility.Visible && f.Value.Any(i => !i.IsLeftMostCaption));

            leftMostCaptions.ForEach(f => f.Visibility = isLeftMostCaptionShown ? Visibility.Visible : Visibility.Hidden);
        }

        void InvalidateColumnsWidth(object sender, ReportColumnEventArgs e)
        {
            // A negative display index is ignored. The index is used directly as a position in the
            // grid's column definitions, which were built in display order.
            int index = e.Column.DisplayIndex;
            if (index < 0)
                return;

            // A visible column with a NaN width leaves its definition unchanged.
            if (e.Column.Visibility == Visibility.Visible && !double.IsNaN(e.Column.Width.DisplayValue))
            {
                OwnerGrid.ColumnDefinitions[index].Width = new GridLength(e.Column.Width.DisplayValue, GridUnitType.Pixel);
            }
            else if (e.Column.Visibility != Visibility.Visible)
            {
                OwnerGrid.ColumnDefinitions[index].Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        IDictionary<ReportColumn, IEnumerable<GroupHeaderItem>> GroupHeaderItems { get; set; }
        GroupHeaderGrid OwnerGrid { get; set; }

        public ReportDataGrid ReportDataGrid { get; private set; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose does nothing.
            if (!_disposed)
            {
                foreach (var column in GroupHeaderItems.Keys)
                {
                    column.WidthChanged -= InvalidateColumnsWidth;
                    column.VisibilityChanged -= DisplayLeftMostCaption;
                }
                _disposed = true;
            }
        }
    }
}
