/*
 * Report workspace for job budget history that rebuilds its period columns on every bind. The
 * constructor copies every view column from position 6 onward into a cache. Bind lets the base
 * bind, strips those columns from the view and re-adds the cached objects as 13 last-year and 13
 * current-year columns. Each block's headers start at the month after
 * RFDataViewModelFactory.LastFiscalMonth and end with a year-end adjustment column.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Collections.Generic;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts.Jobs
{
    public class JobsBudgetHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<JobsBudgetHistoryView, JobsBudgetHistoryDataViewModel>
    {
        /// <summary>
        /// Columns before this position stay in the view; every later one is a period column.
        /// </summary>
        private const int MUST_SHOW_COLUMNS_INDEX = 6;
        private const int START_INDEX = 1;
        private const int END_INDEX = 12;
        private const int CY_PERIOD = 13;
        private const int PERIOD13 = 13;

        /// <summary>
        /// Keys 1 to 12 are calendar months and key 13 is the year-end adjustment; the current-year
        /// map below uses the same keys.
        /// </summary>
        private static readonly Dictionary<int, string> _lastYearMonthTextMap =
            new Dictionary<int, string>
            {
                { 1, "Jan LY" }, { 2, "Feb LY" }, { 3, "Mar LY" }, { 4, "Apr LY" }, { 5, "May LY" },
                { 6, "Jun LY" }, { 7, "Jul LY" }, { 8, "Aug LY" }, { 9, "Sep LY" }, { 10, "Oct LY" },
                { 11, "Nov LY" }, { 12, "Dec LY" }, { 13, "Year-End Adjustment LY" }
            };
        private static readonly Dictionary<int, string> _currentYearMonthTextMap =
            new Dictionary<int, string>
            {
                { 1, "Jan CY" }, { 2, "Feb CY" }, { 3, "Mar CY" }, { 4, "Apr CY" }, { 5, "May CY" },
                { 6, "Jun CY" }, { 7, "Jul CY" }, { 8, "Aug CY" }, { 9, "Sep CY" }, { 10, "Oct CY" },
                { 11, "Nov CY" }, { 12, "Dec CY" }, { 13, "Year-End Adjustment CY" }
            };

        public JobsBudgetHistoryWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Filled once by the constructor and read by every Bind, so the same column objects get
        /// their Header and DisplayIndex rewritten each time.
        /// </summary>
        private ReportColumnCollection _columnCaches = new ReportColumnCollection();
        public JobsBudgetHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
            CacheColumns();
        }

        public override string Name
        {
            get
            {
                return "Job Budget History";
            }
        }

        public override string Description
        {
            get
            {
                return "Displays the budgeted amount for the job by account, as well as the total job activity for the previous and current financial years - for use with Excel.";
            }
        }
        
        public override void Bind()
        {
            if (View is Views.Base.ReportView)
            {
                base.Bind();
                // Clearing first keeps a repeated bind from appending the period columns a second
                // time.
                ClearColumns();
                GeneratePeriodColumnsHeader();
            }
        }

        private void CacheColumns()
        {              
                ReportView rfView = View as ReportView;
                if (rfView != null)
                {
                    for (int columnIndex = MUST_SHOW_COLUMNS_INDEX; columnIndex < rfView.Columns.Count; columnIndex++)
                    {
                        _columnCaches.Add(rfView.Columns[columnIndex]);
                    }
                }
        }

        private void ClearColumns()
        {
            ReportView rfView = View as ReportView;
            if (rfView == null) return;

            // Walks backwards so that each removal leaves the positions still to be visited
            // unchanged.
            for (int i = rfView.Columns.Count - 1; i >= MUST_SHOW_COLUMNS_INDEX; i--)
            {
                rfView.Columns.Remove(rfView.Columns[i]);
            }
        }

        private void GeneratePeriodColumnsHeader()
        {                 
            ReportView rfView = View as ReportView;
            if (rfView == null) return;
            // After clearing, the count equals the number of fixed columns, so the appended period
            // columns get display indices that continue from it.
            var currentDisplayIndex = rfView.Columns.Count;

            for (int index = 0; index < currentDisplayIndex; index++)
            {
                // Numbers fixed columns by position until it meets one whose DisplayIndex is
                // already non-negative, then leaves that column and all later ones as they are.
                if (rfView.Columns[index].DisplayIndex >= 0) break;
                rfView.Columns[index].DisplayIndex = index;
            }

            // Cache slots 0 to 12 hold the last-year columns, so both loops together need at least
            // 26 cached entries.
            for (int index = START_INDEX; index <= CY_PERIOD; index++)
            {
                var lyColumn = _columnCaches[index - 1]; // LY
                lyColumn.DisplayIndex = currentDisplayIndex;
                if (index == PERIOD13)
                {
                    lyColumn.Header = _lastYearMonthTextMap[PERIOD13];
                    rfView.Columns.Add(lyColumn);
                }
                else
                {
                    // Rotates the month. With LastFiscalMonth 6, index 1 gives 7 ("Jul LY") and
                    // index 7 gives 13, wrapped to 1 ("Jan LY"). The single subtraction only works
                    // for LastFiscalMonth from 0 to 12; for other values the map lookup throws.
                    var actualIndex = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + index;
                    var loopIndex = actualIndex <= END_INDEX ? actualIndex : actualIndex - END_INDEX;

                    lyColumn.Header = _lastYearMonthTextMap[loopIndex];
                    rfView.Columns.Add(lyColumn);
                }

                currentDisplayIndex++;
            }

            // Indices 14 to 26 read cache slots 13 to 25, and subtracting CY_PERIOD gives the same
            // periods 1 to 13 as the last-year loop.
            for (int index = CY_PERIOD + START_INDEX; index <= (CY_PERIOD + CY_PERIOD); index++)
            {
                var cyColumn = _columnCaches[index - 1]; // CY
                cyColumn.DisplayIndex = currentDisplayIndex;
                if (index == (CY_PERIOD + CY_PERIOD))
                {
                    cyColumn.Header = _currentYearMonthTextMap[PERIOD13];
                    rfView.Columns.Add(cyColumn);
                }
                else
                {
                    var cyIndex = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + (index - CY_PERIOD);
                    var loopCyIndex = cyIndex <= END_INDEX ? cyIndex : cyIndex - END_INDEX;

                    cyColumn.Header = _currentYearMonthTextMap[loopCyIndex];
                    rfView.Columns.Add(cyColumn);
                }
                currentDisplayIndex++;
            }
        }
    }
}
