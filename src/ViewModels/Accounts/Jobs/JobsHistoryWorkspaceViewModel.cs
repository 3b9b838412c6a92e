/*
 * Report workspace for job history that rebuilds its period columns on each bind from a cache
 * taken at construction. Columns from position 5 onward are cached, removed by ClearColumns and
 * re-added as 13 last-year and 13 current-year triples of income, cost of sales and expense
 * columns. Each triple's headers come from the month found by offsetting its period from
 * RFDataViewModelFactory.LastFiscalMonth, and the thirteenth triple is labelled as the year-end
 * adjustment. No DisplayIndex values are set here, so columns appear in the order they are
 * appended.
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
    public class JobsHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<JobsHistoryView, JobsHistoryDataViewModel>
    {
        /// <summary>
        /// Columns before this position are fixed; every later one is a period column.
        /// </summary>
        private const int MUST_SHOW_COLUMNS_INDEX = 5;
        private const int LY_START_INDEX = 1;
        private const int LY_END_INDEX = 39;
        /// <summary>
        /// Key of the year-end income header; the year-end triple uses keys 37, 38 and 39.
        /// </summary>
        private const int LY_PERIOD13 = 37;

        private const int CY_START_INDEX = 40;
        private const int CY_END_INDEX = 76;
        /// <summary>
        /// Position of the year-end triple within the current-year block, compared against index
        /// minus 39 below.
        /// </summary>
        private const int CY_PERIOD13 = 37;

        /// <summary>
        /// Keys run in triples per month: month m uses 3m-2 (Inc), 3m-1 (COS) and 3m (Exp), and
        /// keys 37 to 39 are the year-end adjustment.
        /// </summary>
        private static readonly Dictionary<int, string> _lastYearMonthTextMap =
            new Dictionary<int, string>
            {
                { 1, "Jan LY Inc" }, { 2, "Jan LY COS" }, { 3, "Jan LY Exp" },
                { 4, "Feb LY Inc" }, { 5, "Feb LY COS" }, { 6, "Feb LY Exp" },
                { 7, "Mar LY Inc" }, { 8, "Mar LY COS" }, { 9, "Mar LY Exp" },
                { 10, "Apr LY Inc" }, { 11, "Apr LY COS" }, { 12, "Apr LY Exp" },
                { 13, "May LY Inc" }, { 14, "May LY COS" }, { 15, "May LY Exp" },
                { 16, "Jun LY Inc" }, { 17, "Jun LY COS" }, { 18, "Jun LY Exp" },
                { 19, "Jul LY Inc" }, { 20, "Jul LY COS" }, { 21, "Jul LY Exp" },
                { 22, "Aug LY Inc" }, { 23, "Aug LY COS" }, { 24, "Aug LY Exp" },
                { 25, "Sep LY Inc" }, { 26, "Sep LY COS" }, { 27, "Sep LY Exp" },
                { 28, "Oct LY Inc" }, { 29, "Oct LY COS" }, { 30, "Oct LY Exp" },
                { 31, "Nov LY Inc" }, { 32, "Nov LY COS" }, { 33, "Nov LY Exp" },
                { 34, "Dec LY Inc" }, { 35, "Dec LY COS" }, { 36, "Dec LY Exp" },
                { 37, "Year-End Adjustment LY Inc" }, { 38, "Year-End Adjustment LY COS" }, { 39, "Year-End Adjustment LY Exp" }
            };
        private static readonly Dictionary<int, string> _currentYearMonthTextMap =
          new Dictionary<int, string>
          {
                { 1, "Jan CY Inc" }, { 2, "Jan CY COS" }, { 3, "Jan CY Exp" },
                { 4, "Feb CY Inc" }, { 5, "Feb CY COS" }, { 6, "Feb CY Exp" },
                { 7, "Mar CY Inc" }, { 8, "Mar CY COS" }, { 9, "Mar CY Exp" },
                { 10, "Apr CY Inc" }, { 11, "Apr CY COS" }, { 12, "Apr CY Exp" },
                { 13, "May CY Inc" }, { 14, "May CY COS" }, { 15, "May CY Exp" },
                { 16, "Jun CY Inc" }, { 17, "Jun CY COS" }, { 18, "Jun CY Exp" },
                { 19, "Jul CY Inc" }, { 20, "Jul CY COS" }, { 21, "Jul CY Exp" },
                { 22, "Aug CY Inc" }, { 23, "Aug CY COS" }, { 24, "Aug CY Exp" },
                { 25, "Sep CY Inc" }, { 26, "Sep CY COS" }, { 27, "Sep CY Exp" },
                { 28, "Oct CY Inc" }, { 29, "Oct CY COS" }, { 30, "Oct CY Exp" },
                { 31, "Nov CY Inc" }, { 32, "Nov CY COS" }, { 33, "Nov CY Exp" },
                { 34, "Dec CY Inc" }, { 35, "Dec CY COS" }, { 36, "Dec CY Exp" },
                { 37, "Year-End Adjustment CY Inc" }, { 38, "Year-End Adjustment CY COS" }, { 39, "Year-End Adjustment CY Exp" }
          };

        public JobsHistoryWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Filled once by the constructor; each Bind re-adds these same column objects after
        /// changing their Header.
        /// </summary>
        private ReportColumnCollection _columnCaches = new ReportColumnCollection();
        public JobsHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
            // Caches only when View is already a ReportView at this point.
            CacheColumns();
        }

        public override string Name
        {
            get
            {
                return "Job History";
            }
        }

        public override string Description
        {
            get
            {
                return "Displays all of the income, cost and expense information for each job for the previous and current financial year - for use with Excel.";
            }
        }

        public override void Bind()
        {
            if (View is Views.Base.ReportView)
            {
                base.Bind();
                // Clearing first keeps a repeated bind from appending the period columns twice.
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

            // Removes from the end backwards so that the positions still to be visited do not
            // shift.
            for (int i = rfView.Columns.Count - 1; i >= MUST_SHOW_COLUMNS_INDEX; i--)
            {
                rfView.Columns.Remove(rfView.Columns[i]);
            }
        }

        private void GeneratePeriodColumnsHeader()
        {
            ReportView rfView = View as ReportView;
            if (rfView == null) return;

            // LY
            for (int index = LY_START_INDEX; index <= LY_END_INDEX; index += 3)
            {
                // index takes the values 1, 4, ..., 37 (13 steps). Cache slots index-1, index and
                // index+1 hold the income, cost and expense columns, so this loop reads slots 0 to
                // 38.
                var lyIncomeColumn = _columnCaches[index - 1];
                // The last triple (index 37) skips the month rotation and takes the year-end
                // headers.
                if (index == LY_PERIOD13)
                {
                    lyIncomeColumn.Header = _lastYearMonthTextMap[LY_PERIOD13];
                    rfView.Columns.Add(lyIncomeColumn);

                    var lyCostColumn = _columnCaches[index];
                    lyCostColumn.Header = _lastYearMonthTextMap[LY_PERIOD13 + 1];
                    rfView.Columns.Add(lyCostColumn);

                    var lyExpenseColumn = _columnCaches[index + 1];
                    lyExpenseColumn.Header = _lastYearMonthTextMap[LY_END_INDEX];
                    rfView.Columns.Add(lyExpenseColumn);
                }
                else
                {
                    // Turns the triple start into a period number: 4/3+1 gives 2, 34/3+1 gives 12,
                    // and index 1 gives 1 either way.
                    var calculate = index == LY_START_INDEX ? index : index / 3 + 1;
                    var actualIndex = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + calculate;
                    // Wraps only once, so this holds only for LastFiscalMonth from 0 to 12; other
                    // values produce keys missing from the map and the lookup throws.
                    var loopIndex = actualIndex <= 12 ? actualIndex : actualIndex - 12;
                    // Example: LastFiscalMonth 6 and index 4 give calculate 2, month 8 and
                    // locationIndex 24, so the headers use keys 22, 23 and 24, "Aug LY
                    // Inc/COS/Exp".
                    var locationIndex = 3 * loopIndex;

                    lyIncomeColumn.Header = _lastYearMonthTextMap[locationIndex - 2];
                    rfView.Columns.Add(lyIncomeColumn);

                    var lyCostColumn = _columnCaches[index];
                    lyCostColumn.Header = _lastYearMonthTextMap[locationIndex - 1];
                    rfView.Columns.Add(lyCostColumn);

                    var lyExpenseColumn = _columnCaches[index + 1];
                    lyExpenseColumn.Header = _lastYearMonthTextMap[locationIndex];
                    rfView.Columns.Add(lyExpenseColumn);
                }
            }
            // CY
            for (int index = CY_START_INDEX; index <= CY_END_INDEX; index += 3)
            {
                // index takes the values 40, 43, ..., 76 and reads cache slots 39 to 77, so the
                // cache needs at least 78 columns.
                var cyIncomeColumn = _columnCaches[index - 1];
                // Subtracting 39 maps the current-year index onto the same positions 1, 4, ..., 37
                // used by the last-year loop.
                if (index - (CY_START_INDEX - 1) == CY_PERIOD13)
                {
                    cyIncomeColumn.Header = _currentYearMonthTextMap[CY_PERIOD13];
                    rfView.Columns.Add(cyIncomeColumn);

                    var cyCostColumn = _columnCaches[index];
                    cyCostColumn.Header = _currentYearMonthTextMap[CY_PERIOD13 + 1];
                    rfView.Columns.Add(cyCostColumn);

                    var cyExpenseColumn = _columnCaches[index + 1];
                    // Key 39 is the current-year year-end expense header.
                    cyExpenseColumn.Header = _currentYearMonthTextMap[LY_END_INDEX];
                    rfView.Columns.Add(cyExpenseColumn);
                }
                else
                {
                    // Example: with LastFiscalMonth 3 and index 43, calculated is 4, calculate is
                    // 2 and the month is 5, giving keys 13 to 15, "May CY Inc/COS/Exp".
                    var calculated = index - (CY_START_INDEX - 1);
                    var calculate = calculated == 1 ? calculated : calculated / 3 + 1;
                    var actualIndex = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + calculate;
                    var loopIndex = actualIndex <= 12 ? actualIndex : actualIndex - 12;
                    var locationIndex = 3 * loopIndex;

                    cyIncomeColumn.Header = _currentYearMonthTextMap[locationIndex - 2];
                    rfView.Columns.Add(cyIncomeColumn);

                    var cyCostColumn = _columnCaches[index];
                    cyCostColumn.Header = _currentYearMonthTextMap[locationIndex - 1];
                    rfView.Columns.Add(cyCostColumn);

                    var cyExpenseColumn = _columnCaches[index + 1];
                    cyExpenseColumn.Header = _currentYearMonthTextMap[locationIndex];
                    rfView.Columns.Add(cyExpenseColumn);
                }
            }
        }
    }
}
