/*
 * Builds the column layout of the account history report. The columns from index 4 onward are
 * copied into a cache in the constructor. On each Bind they are removed from the view and re-added
 * from that cache with new headers: 12 budget months, then 13 last-year periods, then 13
 * current-year periods. Month headers rotate so that the first month in each block is the one
 * after RFDataViewModelFactory.LastFiscalMonth. The cache is filled only in the constructor, and
 * only if View is a ReportView at that point. After the first Bind, the period columns exist only
 * in the cache.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class AccountHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<AccountHistoryView, AccountHistoryDataViewModel>
    {
        /// <summary>
        /// View columns before this index are fixed. They are never cached or removed. Every column
        /// from here to the end is treated as a period column.
        /// </summary>
        private const int MUST_SHOW_COLUMNS_INDEX = 4;
        /// <summary>
        /// 1-based positions of the 12 budget columns within the cache. END_INDEX is also the 12
        /// subtracted when a month number wraps past December.
        /// </summary>
        private const int START_INDEX = 1;
        private const int END_INDEX = 12;
        /// <summary>
        /// 1-based cache position of the first last-year column. The block covers positions 13 to
        /// 25, which are cache indexes 12 to 24.
        /// </summary>
        private const int LY_PERIOD = 13;
        /// <summary>
        /// 1-based cache position of the first current-year column. The block covers positions 26
        /// to 38, so the cache must hold at least 38 columns.
        /// </summary>
        private const int CY_PERIOD = 26;
        /// <summary>
        /// Number of columns in each year block: 12 months plus the year-end adjustment.
        /// </summary>
        private const int PERIOD13 = 13;

        /// <summary>
        /// Keyed 1 to 12 only. The budget block has no year-end adjustment column, so key 13 is
        /// never looked up here.
        /// </summary>
        private readonly static Dictionary<int, string> _budgetMonthTextMap = new Dictionary<int, string>
        {
            {1, "Jan Budget"},
            {2, "Feb Budget"},
            {3, "Mar Budget"},
            {4, "Apr Budget"},
            {5, "May Budget"},
            {6, "Jun Budget"},
            {7, "Jul Budget"},
            {8, "Aug Budget"},
            {9, "Sep Budget"},
            {10, "Oct Budget"},
            {11, "Nov Budget"},
            {12, "Dec Budget"}
        };

        /// <summary>
        /// Key 13 is used only for the last column of the last-year block.
        /// </summary>
        private readonly static Dictionary<int, string> _lastYearMonthTextMap = new Dictionary<int, string>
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

        /// <summary>
        /// Key 13 is used only for the last column of the current-year block.
        /// </summary>
        private readonly static Dictionary<int, string> _currentYearMonthTextMap = new Dictionary<int, string>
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

        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public AccountHistoryWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Keeps the period columns in their original view order. The cache lives as long as the
        /// view model, so the columns can be re-added after ClearColumns removes them. The field
        /// initializer runs before the constructor body, so the collection exists when CacheColumns
        /// is called.
        /// </summary>
        private ReportColumnCollection _columnCaches = new ReportColumnCollection();

        public AccountHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Must run while the view still has all its columns, before any Bind removes them.
            CacheColumns();
        }

        public override string Name
        {
            get { return "Account History"; }
        }

        public override string Description
        {
            get { return "Displays all account activity and budget information for the current and previous financial year - for use with Excel."; }
        }

        public override void Bind()
        {
            // When View is not a ReportView, nothing happens, and base.Bind is not called either.
            if (View is ReportView)
            {
                base.Bind();
                // Removing first keeps the Add calls below from putting a second copy of each
                // period column into the view.
                ClearColumns();
                GeneratePeriodColumnsHeader();
            }
        }

        private void CacheColumns()
        {
            var view = View as ReportView;

            if (view != null)
            {
                // Copies columns 4 to the end in order, so cache index 0 is the first budget
                // column.
                for (int i = MUST_SHOW_COLUMNS_INDEX; i < view.Columns.Count; i++)
                {
                    _columnCaches.Add(view.Columns[i]);
                }
            }
        }

        private void ClearColumns()
        {
            var view = View as ReportView;

            if (view == null) return;

            // Walks backwards so that each removal does not shift the columns not yet visited.
            for (var i = view.Columns.Count - 1; i >= MUST_SHOW_COLUMNS_INDEX; i--)
            {
                view.Columns.Remove(view.Columns[i]);
            }
        }

        private void GeneratePeriodColumnsHeader()
        {
            var view = View as ReportView;
            if (view == null) return;
            // Set the period columns
            for (var i = START_INDEX; i <= END_INDEX; i++)
            {
                // Loop positions are 1-based; the cache is 0-based.
                var column = _columnCaches[i - 1];
                // For example, with LastFiscalMonth 6: i=1 gives 7, "Jul Budget". i=7 gives 13,
                // which wraps to 1, "Jan Budget". A single subtraction of 12 wraps only sums up to
                // 24.
                var startAt = RF.Data.Models.DataModelsService.RFDataViewModelFactory.LastFiscalMonth + i;
                column.Header = _budgetMonthTextMap[startAt <= END_INDEX ? startAt : startAt - END_INDEX];
                view.Columns.Add(column);
            }
            // Set the last year columns
            for (var i = LY_PERIOD; i <= LY_PERIOD + (PERIOD13 - 1); i++)
            {
                var column = _columnCaches[i - 1];
                // i - LY_PERIOD + 1 turns positions 13 to 25 into offsets 1 to 13, so the
                // last-year months line up with the budget months.
                var startAt = RF.Data.Models.DataModelsService.RFDataViewModelFactory.LastFiscalMonth + (i - LY_PERIOD + 1);
                // The 13th column of the block (position 25) always gets the year-end adjustment
                // header. Its computed month is ignored.
                if (i == LY_PERIOD + (PERIOD13 - 1))
                {
                    column.Header = _lastYearMonthTextMap[PERIOD13];
                    view.Columns.Add(column);
                }
                else
                {
                    column.Header = _lastYearMonthTextMap[startAt <= END_INDEX ? startAt : startAt - END_INDEX];
                    view.Columns.Add(column);
                }
            }
            // Set the current year columns
            for (var i = CY_PERIOD; i <= CY_PERIOD + (PERIOD13 - 1); i++)
            {
                // Positions 26 to 38 map to cache indexes 25 to 37.
                var column = _columnCaches[i - 1];
                // Offsets run 1 to 13, exactly as in the last-year loop, so both years use the
                // same month order.
                var startAt = RF.Data.Models.DataModelsService.RFDataViewModelFactory.LastFiscalMonth + (i - CY_PERIOD + 1);
                // Position 38 is the year-end adjustment column of the current year.
                if (i == CY_PERIOD + (PERIOD13 - 1))
                {
                    column.Header = _currentYearMonthTextMap[PERIOD13];
                    view.Columns.Add(column);
                }
                else
                {
                    column.Header = _currentYearMonthTextMap[startAt <= END_INDEX ? startAt : startAt - END_INDEX];
                    view.Columns.Add(column);
                }
            }
        }
    }
}
