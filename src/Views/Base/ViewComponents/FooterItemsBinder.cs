/*
 * Keeps a FooterGrid's column definitions in step with the ReportColumns used as keys in its map.
 * The constructor subscribes to each column's WidthChanged and VisibilityChanged events. Those
 * handlers write the column's width into the grid column definition at its DisplayIndex and show
 * or hide the left-most captions. Dispose removes the handlers, and FooterGrid disposes the
 * previous binder each time it rebuilds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class FooterItemsBinder : IDisposable
	{
		public FooterItemsBinder(IDictionary<ReportColumn, IEnumerable<FooterItem>> footerItems, FooterGrid ownerGrid, ReportDataGrid dataGrid)
		{
			FooterItems = footerItems;
			OwnerGrid = ownerGrid;
            ReportDataGrid = dataGrid;
			BindFooterItems();
		}

		private void BindFooterItems()
		{
			foreach (var reportColumn in FooterItems.Keys)
			{
				// Removing before adding means repeated binding still leaves one handler per
				// column.
				reportColumn.WidthChanged -= InvalidateColumnsWidth;
				reportColumn.WidthChanged += InvalidateColumnsWidth;

                reportColumn.VisibilityChanged -= DisplayLeftMostCaption;
                reportColumn.VisibilityChanged += DisplayLeftMostCaption;                
			}
		}

        /// <summary>
        /// Updates the width first. It then takes the left-most captions from the first entry the
        /// map enumerates. The captions are shown if any visible column has a footer item that is
        /// not a caption. Otherwise they are set to Hidden, which keeps their layout space. For
        /// example, hiding the last visible column that has a total hides the caption.
        /// </summary>
        private void DisplayLeftMostCaption(object sender, ReportColumnEventArgs e)
        {
            InvalidateColumnsWidth(sender, e);
            
            var leftMostCaptions = FooterItems.First().Value.Where(f => f.IsLeftMostCaption);

            if (leftMostCaptions.Any())
            {
                bool isLeftMostCaptionShown = FooterItems.Any(f => f.Key.Visibility == Visibility.Visible && 
                                                                f.Value.Any(i => !i.IsLeftMostCaption)); //excluding leftmostcaption

                leftMostCaptions.ForEach(f => f.Visibility = isLeftMostCaptionShown ? Visibility.Visible : Visibility.Hidden);
            }
        }

		/// <summary>
		/// The column's DisplayIndex selects the grid column definition. A visible column with a
		/// NaN width keeps its current definition width, and a hidden column gets zero pixels. A
		/// negative index is ignored.
		/// </summary>
		private void InvalidateColumnsWidth(object sender, ReportColumnEventArgs e)
		{
			var colIndex = e.Column.DisplayIndex;
			if (colIndex >= 0)
			{
                if (e.Column.Visibility == Visibility.Visible)
                {
                    if (!double.IsNaN(e.Column.Width.DisplayValue))
                    {
                        OwnerGrid.ColumnDefinitions[colIndex].Width = new GridLength(e.Column.Width.DisplayValue, GridUnitType.Pixel);
                    }
                }
                else
                {
                    OwnerGrid.ColumnDefinitions[colIndex].Width = new GridLength(0, GridUnitType.Pixel);
                }
				
			}
		}

		private IDictionary<ReportColumn, IEnumerable<FooterItem>> FooterItems { get; set; }
		private FooterGrid OwnerGrid { get; set; }
        public ReportDataGrid ReportDataGrid { get; private set; }



        #region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

	    private bool _disposed;
		/// <summary>
		/// Runs once. A second call sees _disposed set and does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Detaches the column event handlers and marks the object disposed.
			if (!_disposed)
			{
				foreach (var reportColumn in FooterItems.Keys)
				{
					reportColumn.WidthChanged -= InvalidateColumnsWidth;
					reportColumn.VisibilityChanged -= DisplayLeftMostCaption;
				}
				_disposed = true;
			}
		}

		#endregion
	}
}
