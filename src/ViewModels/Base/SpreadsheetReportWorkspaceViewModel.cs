/*
 * Generic base for spreadsheet-style reports whose view holds a run of period columns starting at
 * PeriodColumnStartIndex. Columns are never removed. ClearColumns disables every column from that
 * index onward, and AddPeriodColumns, Add13thPeriodColumn and AddTotalColumn re-enable the ones a
 * subclass asks for. AddPeriodColumns also sets month headers that rotate from
 * RFDataViewModelFactory.LastFiscalMonth. The layout assumed is 12 month columns, then the 13th
 * period, then the total. The Add methods never disable anything, so only a ClearColumns call
 * beforehand leaves just the requested columns showing.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    public class SpreadsheetReportWorkspaceViewModel<RV, RDVM> : ReportWorkspaceViewModelBase<RV, RDVM>
        where RV : class, IReportView
        where RDVM : class, IReportDataViewModel
    {
        /// <summary>
        /// Keyed 1 to 12; callers wrap month numbers above 12 before looking them up.
        /// </summary>
        private readonly static Dictionary<int, string> _monthTextMap = new Dictionary<int, string>
        {
            {1, "January"},
            {2, "February"},
            {3, "March"},
            {4, "April"},
            {5, "May"},
            {6, "June"},
            {7, "July"},
            {8, "August"},
            {9, "September"},
            {10, "October"},
            {11, "November"},
            {12, "December"}
        };

        /// <summary>
        /// Only the four-argument constructor changes it. It decides whether the total column sits
        /// after a 13th period column or in its place. PeriodColumnStartIndex, the view index of
        /// period 1, defaults to 2.
        /// </summary>
        private bool Is13PeriodEnabled = true;

        // Parameters for marshalling in different periods on reports
        private int PeriodColumnStartIndex = 2;

        /// <summary>
        /// Keeps the defaults: 13-period layout on, periods starting at column 2.
        /// </summary>
        public SpreadsheetReportWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so these assignments replace the field
        /// defaults.
        /// </summary>
        public SpreadsheetReportWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters, bool is13PeriodEnabled, int periodColumnStartIndex)
            : this(context, dataParameters)
        {
            Is13PeriodEnabled = is13PeriodEnabled;
            PeriodColumnStartIndex = periodColumnStartIndex;
        }

        protected void ClearColumns()
        {
            var view = View as ReportView;

            if (view == null)
            {
                return;
            }

            // Goes back from the last column down to PeriodColumnStartIndex, disabling the total
            // and 13th-period columns too. Columns before the start index keep their state.
            for (var i = view.Columns.Count - 1; i >= PeriodColumnStartIndex; i--)
            {
                view.Columns[i].IsEnabled = false;
            }
        }

        /// <summary>
        /// from and to are 1-based period numbers, inclusive. The view index is
        /// PeriodColumnStartIndex - 1 + period, so period 1 lands on PeriodColumnStartIndex.
        /// </summary>
        protected void AddPeriodColumns(int @from, int to)
        {
            var view = View as ReportView;

            if (view == null)
            {
                return;
            }

            for (var i = @from; i <= to; i++)
            {
                // For example, with start index 2 and LastFiscalMonth 3: period 1 goes to column 2
                // as "April", and period 10 gives 13, which wraps to 1, so column 11 is "January".
                // A single subtraction wraps only sums up to 24.
                var startAt = RF.Data.Models.DataModelsService.RFDataViewModelFactory.LastFiscalMonth + i;
                var index = PeriodColumnStartIndex - 1 + i;
                var column = view.Columns[index];
                column.Header = _monthTextMap[startAt <= 12 ? startAt : startAt - 12];
                view.Columns[index].IsEnabled = true;
            }
        }

        protected void Add13thPeriodColumn()
        {
            var view = View as ReportView;

            if (view == null)
            {
                return;
            }

            // The 13th period sits 12 columns after period 1. Its header is left as the view
            // defines it.
            view.Columns[PeriodColumnStartIndex - 1 + 13].IsEnabled = true;
        }

        protected void AddTotalColumn()
        {
            var view = View as ReportView;

            if (view == null)
            {
                return;
            }

            if (Is13PeriodEnabled)
            {
                // With the default start index 2, the total is column 15, just after the 13th
                // period in column 14.
                view.Columns[PeriodColumnStartIndex - 1 + 14].IsEnabled = true;
            }
            else
            {
                // Without a 13th period, the total takes the slot that the 13th period would use:
                // column 14 with the default start index.
                view.Columns[PeriodColumnStartIndex - 1 + 13].IsEnabled = true;
            }
        }
    }
}
