using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	/// <summary>
	/// Grid panel whose column widths mirror the report data grid's columns so footer cells sit
	/// under their columns.
	/// </summary>
	public class FooterGrid : Grid
	{
		private bool _isLoadedHandled;
		private readonly List<FooterItemsBinder> _newBinders = new List<FooterItemsBinder>();

	    public FooterGrid()
		{
			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire more than once, for example when the element is re-added to the
			// tree; wiring is done only the first time.
			if (_isLoadedHandled)
			{
				return;
			}

			_isLoadedHandled = true;
			// Requires a ReportView ancestor; without one this throws.
			var reportView = this.GetSelfAndParentByType<ReportView>();

            AttachBinders(reportView.ReportDataListView);			
			// Columns are rebuilt when the user reorders them so footer cells follow the new
			// display order.
			reportView.ReportDataListView.ColumnIndexChanged += (sender2, de) =>
																 {
																	 var dataGrid = sender2 as ReportDataGrid;
																	 AttachBinders(dataGrid);
																 };
		}

		private void AttachBinders(ReportDataGrid dataGrid)
		{
			// Old binders are disposed, which detaches their handlers from the columns.
			_newBinders.ForEach(b => b.Dispose());
			_newBinders.Clear();
			ColumnDefinitions.Clear();

			var sortedReportColumns = dataGrid.Columns.OrderBy(c => c.DisplayIndex).OfType<ReportColumn>();
			var footerItems = Children.OfType<FooterItem>();

			// Rows are cleared first, so each rebuild keeps RowCount rows.
			RowDefinitions.Clear();
			for (int i = 0; i < RowCount; i++)
			{
				var rowDef = new RowDefinition();
				RowDefinitions.Add(rowDef);
			}

			foreach (var reportColumn in sortedReportColumns)
			{
                //Rule#1
                //If Width is set to NaN then the width of FooterItem should be autosized
                if (reportColumn.Visibility == Visibility.Visible)
                {
                    // A NaN width means auto, so the footer column gets a default star width
                    // instead of a pixel width.
                    if (!double.IsNaN(reportColumn.Width.DisplayValue))
                    {
                        var colDef = new ColumnDefinition();
                        colDef.Width = new GridLength(reportColumn.Width.DisplayValue, GridUnitType.Pixel);
                        ColumnDefinitions.Add(colDef);
                    }
                    else
                    {
                        ColumnDefinitions.Add(new ColumnDefinition());
                    }
                }
                else
                {
                    // Hidden columns keep a zero-width slot so column indexes still line up with
                    // DisplayIndex.
                    ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Pixel) });
                }
                
                //Footer can be added after columns
			}
			// Trailing column takes the leftover width past the last data column.
			ColumnDefinitions.Add(new ColumnDefinition());



			//Rule#1
			//Find footers that are left most captions
            //then set these columns to occupy all the columns
			var footerItemsLeftMostCaption = footerItems.Where(f => f.IsLeftMostCaption);
			bool isLeftMostItemOccupyAllSpace = false;
			Dictionary<ReportColumn, IEnumerable<FooterItem>> allFootersFromSameReportColumn = new Dictionary<ReportColumn, IEnumerable<FooterItem>>();
			foreach (var reportColumn in sortedReportColumns)
			{
				if (reportColumn != null)
				{
					var currentColumn = reportColumn;
					var footerItemsToCheck = isLeftMostItemOccupyAllSpace
						? footerItems.Where(f => f.OriginalColumnIndex == currentColumn.OriginalIndex && 
                                                 !f.IsLeftMostCaption)
						//we do not consider footer cell that are left most caption
						//coz' it is bound to be in firstcolumn only and we don't want to extend it to other columns
						: footerItems.Where(f => f.OriginalColumnIndex == currentColumn.OriginalIndex);

					if (reportColumn.DisplayIndex == 0)
					{
						// A caption takes over only when the first column has no ordinary footer
						// of its own and at least one caption exists.
						isLeftMostItemOccupyAllSpace = !footerItemsToCheck.Any(f => !f.IsLeftMostCaption) && footerItemsLeftMostCaption.Any();
                        
                        //Rule#2
                        //Any caption that has IsLeftMostCaption is set to True should be occupying All first column
					    footerItemsToCheck = isLeftMostItemOccupyAllSpace ? footerItemsLeftMostCaption : footerItems.Where(f => f.OriginalColumnIndex == currentColumn.OriginalIndex && !f.IsLeftMostCaption);                         						    
					}

					foreach (var footerItem in footerItemsToCheck)
					{
						footerItem.ColumnIndex = reportColumn.DisplayIndex;
                        footerItem.Margin = new Thickness(2, 0, 2, 0);

                        if (footerItem.IsLeftMostCaption)
                        {                            
                            footerItem.ColumnSpan = 1;
                            // Captions start collapsed with span 1 and are shown below only if
                            // they get to stretch.
                            footerItem.Visibility = Visibility.Collapsed;
                        }                                
					}
					// Snapshot with ToArray so later changes to ColumnIndex do not change which
					// items the lazy query returns.
					allFootersFromSameReportColumn.Add(reportColumn, footerItemsToCheck.ToArray().AsEnumerable());
				}
			}

			//Rule#1
			if (isLeftMostItemOccupyAllSpace)
			{
				//1. Check if this ReportColumn are all hidden
				//  E.g if this is reportColumn#1 reportColumn#2 reportColumn#3 that means
				//      reportColumn#1, reportColumn#2, reportColumn#3 are all hidden but there will be atleast one of its relative footers that is not hidden

				//2. So we will get the Min displayIndex of all report columns that have at least 1 footerItem that is not a left most caption
				int? min = allFootersFromSameReportColumn
					.Where(foItem => foItem.Value.Any(f => !f.IsLeftMostCaption))
					.Select(foItem => foItem.Key)
					.Min(f => (int?)f.DisplayIndex);

				//3. Note: Left most footerItems will never have column span greater than 1
				foreach (var footerItem in footerItemsLeftMostCaption)
				{
					// Span runs up to the first column with a real footer. Example: caption at 0,
					// first real footer at 3 gives span 3. Zero or negative becomes 1.
					var colSpan = min.HasValue ? min.Value - footerItem.ColumnIndex : 1;
					footerItem.ColumnSpan = colSpan > 0 ? colSpan : 1;
                    footerItem.Visibility = Visibility.Visible;
				}
			}

            //Binding grid columndefinition width to datagrid columns will make sure everything is aligned properly         
            //also subscribe to widthchanged of each report column
            var newBinder = new FooterItemsBinder(allFootersFromSameReportColumn, this, dataGrid);
			_newBinders.Add(newBinder);
		}

		public static DependencyProperty IsStickToDataGridColumnsProperty = DependencyProperty.Register(
			"IsStickToDataGridColumns",
			typeof(bool), typeof(FooterGrid), new PropertyMetadata(false)
			);

		public bool IsStickToDataGridColumns
		{
            get { return (bool)GetValue(IsStickToDataGridColumnsProperty); }
            set { SetValue(IsStickToDataGridColumnsProperty, value); }
		}

		public static readonly DependencyProperty RowCountProperty =
			DependencyProperty.Register("RowCount", typeof(int), typeof(FooterGrid),
								new UIPropertyMetadata( 1 )
			);
		
		public int RowCount
		{
			get { return (int)GetValue(RowCountProperty); }
			set { SetValue(RowCountProperty, value); }
		}
	}
}
