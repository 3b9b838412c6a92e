/*
 * Builds a category history report that keeps the view's first three columns fixed and shows
 * twenty-six period columns after them: thirteen last-year columns, then thirteen current-year
 * columns, each group ending with a year-end adjustment period. At construction every column from
 * index three onward is stored in a cache. On each Bind the base binding runs, the period columns
 * are stripped from the view, and the cached column objects are re-added with headers rotated so
 * the first month follows the last fiscal month. Bind relies on the cache holding at least
 * twenty-six columns.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts.Categories
{
	public class CategoriesHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesHistoryView, CategoriesHistoryDataViewModel>
	{
		#region Constants
	
		/// <summary>
		/// Columns before this index stay in the view; those at or after it are cached, removed and
		/// re-added on each Bind.
		/// </summary>
		private const int MUST_SHOW_COLUMNS_INDEX = 3;
		private const int START_INDEX = 1;
		private const int END_INDEX = 13;
		/// <summary>
		/// Position of the last-year adjustment column in the first pass, and the offset subtracted
		/// in the second pass so that index 14 maps back to the first fiscal month.
		/// </summary>
		private const int CY_PERIOD = 13;
		private const int PERIOD13 = 13;

		#endregion

		#region Constructor
		
		public CategoriesHistoryWorkspaceViewModel()
			: this(null)
		{
		}

		/// <summary>
		/// Holds the period column objects taken from the view at construction. They are reused on
		/// every Bind and only their headers change, so the cache order decides which column gets
		/// which month.
		/// </summary>
		private readonly ReportColumnCollection _columnCaches = new ReportColumnCollection();

		public CategoriesHistoryWorkspaceViewModel(RFDataParameterCollection dataParameters)
			: base(dataParameters)
		{
			CacheColumns();
		}

		#endregion

		#region Overrides of ReportViewModelBase

		/// <summary>
		/// Gets the name of the report.
		/// </summary>
		/// <value>The name of the report.</value>
		public override string Name
		{
			get { return "Category History"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays all account activity for the current and previous financial year for those transactions assigned to the selected category - for use with Excel."; }
		}

		public override void Bind()
		{
			var view = View as ReportView;
			if (view != null)
			{
				// Clearing and then regenerating after the base binding stops repeated Bind calls
				// from appending a second set of period columns.
				base.Bind();
				ClearColumns();
				GeneratePeriodColumnsHeader();
			}
		}

		private void CacheColumns()
		{
			var view = View as ReportView;
			if (view != null)
			{
				for (int i = MUST_SHOW_COLUMNS_INDEX; i < view.Columns.Count; i++)
				{
					_columnCaches.Add(view.Columns[i]);
				}
			}
		}

		private void ClearColumns()
		{
			ReportView view = View as ReportView;
			if (view == null) return;
			int count = view.Columns.Count - 1;
			// Removing from the end backward keeps the remaining indices valid while the
			// collection shrinks; with three or fewer columns the loop does nothing.
			for (int i = count; i >= MUST_SHOW_COLUMNS_INDEX; i--)
			{
				view.Columns.Remove(view.Columns[i]);
			}
		}
		private static readonly Dictionary<int, string> _lastYearMonthTextMap = new Dictionary<int, string>
		                                                           	{
		                                                           		{1, "Jan LY"},
		                                                           		{2, "Feb LY"},
		                                                           		{3, "Mar LY"},
		                                                           		{4, "Apr LY"},
		                                                           		{5, "May LY"},
		                                                           		{6, "Jun LY"},
		                                                           		{7, "Jul LY"},
		                                                           		{8, "Aug LY"},
		                                                           		{9, "Sep LY"},
		                                                           		{10, "Oct LY"},
		                                                           		{11, "Nov LY"},
		                                                           		{12, "Dec LY"},
		                                                           		{13, "Year-End Adjustment LY"}
		                                                           	};
		private static readonly Dictionary<int, string> _currentYearMonthTextMap = new Dictionary<int, string>
		                                                           	{
		                                                           		{1, "Jan CY"},
		                                                           		{2, "Feb CY"},
		                                                           		{3, "Mar CY"},
		                                                           		{4, "Apr CY"},
		                                                           		{5, "May CY"},
		                                                           		{6, "Jun CY"},
		                                                           		{7, "Jul CY"},
		                                                           		{8, "Aug CY"},
		                                                           		{9, "Sep CY"},
		                                                           		{10, "Oct CY"},
		                                                           		{11, "Nov CY"},
		                                                           		{12, "Dec CY"},
		                                                           		{13, "Year-End Adjustment CY"}
		                                                           	};
		private void GeneratePeriodColumnsHeader()
		{
			ReportView view = View as ReportView;
			if (view == null) return;
			for (int i = START_INDEX; i <= END_INDEX; i++)
			{
				ReportColumn column = _columnCaches[i - 1];
				// Rotates the months so that column one is the month after the last fiscal month.
				// For example, with LastFiscalMonth 6, i 1 gives 7 (Jul LY) and i 7 gives 13,
				// wrapped to 1 (Jan LY). The wrap stays inside the map only while LastFiscalMonth
				// is 0 to 12.
				int month = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + i;
				// The thirteenth column always takes the adjustment header, whatever month was
				// computed.
				if (i == CY_PERIOD)
				{
					column.Header = _lastYearMonthTextMap[PERIOD13];
					view.Columns.Add(column);
				}
				else
				{
					column.Header = _lastYearMonthTextMap[month <= 12 ? month : month - 12];
					view.Columns.Add(column);
				}
			}
			const int STARTINDEX = 14;
			const int ENDINDEX = 26;
			// Cache entries 13 to 25 become the current-year columns. Subtracting CY_PERIOD
			// restarts the month sequence, so i 14 gets the same month as i 1, and i 26 takes the
			// current-year adjustment header.
			for (int i = STARTINDEX; i <= ENDINDEX; i++)
			{
				ReportColumn column = _columnCaches[i - 1];
				int month = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + (i - CY_PERIOD);
				if (i == ENDINDEX)
				{
					column.Header = _currentYearMonthTextMap[PERIOD13];
					view.Columns.Add(column);
				}
				else
				{
					column.Header = _currentYearMonthTextMap[month <= 12 ? month : month - 12];
					view.Columns.Add(column);
				}
			}
		}

		#endregion
	}
}
