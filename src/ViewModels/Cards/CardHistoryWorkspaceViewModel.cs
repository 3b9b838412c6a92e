/*
 * Lays out the card history report's month columns so they run in fiscal order after the last
 * fiscal month. The constructor copies every view column from index 1 onward into _columnCaches.
 * Each Bind runs the base binding, removes every column from index 1 on, and then re-adds 24
 * cached columns with new headers: twelve last-year months followed by twelve current-year months.
 * Bind does nothing unless View is a ReportView. The cache must therefore hold at least 24
 * columns, because slots 0 to 23 are read.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.SummaryEntities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Properties;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.UI.FieldPresenter;
using VALNEVIK.Huxley.UI.Framework.Decorators.WPF.FieldPresenter;
using VALNEVIK.Huxley.UI.Framework.Mvvm;
using VALNEVIK.Huxley.UI.Framework.Utilities.ExtensionMethods;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardHistoryWorkspaceViewModel<CHRV, RDVM> : ReportWorkspaceViewModelBase<CHRV, RDVM>
            where CHRV : class, IReportView
            where RDVM : class, IReportDataViewModel
    {
        /// <summary>
        /// Column 0 is never removed or cached. Only columns from this index on are rebuilt.
        /// </summary>
        private const int MUST_SHOW_COLUMNS_INDEX = 1;
        private const int START_INDEX = 1;
        private const int END_INDEX = 12;
        private const int PERIOD = 12;
        /// <summary>
        /// The keys run only from 1 to 12, so any month index the generator computes must wrap into
        /// that range.
        /// </summary>
        private readonly static Dictionary<int, string> _lastYearMonthTextMap = new Dictionary<int, string>
        {
            { 1, "Jan LY" },
            { 2, "Feb LY" },
            { 3, "Mar LY" },
            { 4, "Apr LY" },
            { 5, "May LY" },
            { 6, "Jun LY" },
            { 7, "Jul LY" },
            { 8, "Aug LY" },
            { 9, "Sep LY" },
            { 10, "Oct LY" },
            { 11, "Nov LY" },
            { 12, "Dec LY" },
        };
        private readonly static Dictionary<int, string> _currentYearMonthTextMap = new Dictionary<int, string>
        {
            { 1, "Jan CY" },
            { 2, "Feb CY" },
            { 3, "Mar CY" },
            { 4, "Apr CY" },
            { 5, "May CY" },
            { 6, "Jun CY" },
            { 7, "Jul CY" },
            { 8, "Aug CY" },
            { 9, "Sep CY" },
            { 10, "Oct CY" },
            { 11, "Nov CY" },
            { 12, "Dec CY" },
        };

        /// <summary>
        /// Filled once in the constructor and reused on every Bind. The same column objects are
        /// re-added with fresh headers.
        /// </summary>
        private ReportColumnCollection _columnCaches = new ReportColumnCollection();

        public CardHistoryWorkspaceViewModel()
                : this(null, null)
        {
        }

        public CardHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
                : base(context, dataParameters, null)
        {
            // This runs once, after the base constructor. Whatever columns the view holds at this
            // point are the only ones Bind can later re-add.
            CacheColumns();
        }

        public override void Bind()
        {
            if (View is ReportView)
            {
                base.Bind();
                // Clearing first stops a repeated Bind from appending a second set of month
                // columns.
                this.ClearColumns();
                this.GeneratePeriodColumnsHeader();
            }
        }

        public void ClearColumns()
        {
            var reportView = this.View as ReportView;
            if (reportView == null)
            {
                return;
            }
            // The loop walks backwards, so removing a column does not shift the indexes still to
            // be visited.
            for (var index = reportView.Columns.Count - 1; index >= CardHistoryWorkspaceViewModel<CHRV, RDVM>.MUST_SHOW_COLUMNS_INDEX; index--)
            {
                reportView.Columns.Remove(reportView.Columns[index]);
            }
        }

        private void GeneratePeriodColumnsHeader()
        {
            var reportView = this.View as ReportView;
            if (reportView == null)
            {
                return;
            }
            for (var i = CardHistoryWorkspaceViewModel<CHRV, RDVM>.START_INDEX; i <= CardHistoryWorkspaceViewModel<CHRV, RDVM>.END_INDEX; i++)
            {
                // Cache slot i-1, so the last-year loop reads slots 0 to 11.
                var column = _columnCaches[i - 1];

                // This will generate the column dynamically depending on the number of the current fiscal month
                // eg. Last fiscal month is 11. Dec LY, Jan LY, Feb LY, Mar LY, Apr LY, May LY, Jun LY, Jul LY, Aug LY, Sep LY, Oct LY, Nov LY
                var monthIndex = RFDataViewModelFactory.LastFiscalMonth + i;
                // Only one PERIOD is subtracted, so LastFiscalMonth must lie between 0 and 12 for
                // the key to exist. With LastFiscalMonth 11: i=1 gives 12, "Dec LY"; i=2 gives 13,
                // which wraps to 1, "Jan LY".
                column.Header = _lastYearMonthTextMap[monthIndex <= PERIOD ? monthIndex : (monthIndex -= PERIOD)];
                reportView.Columns.Add(column);
            }

            // i runs from 13 to 24, so this loop reads cache slots 12 to 23.
            for (var i = CardHistoryWorkspaceViewModel<CHRV, RDVM>.START_INDEX + CardHistoryWorkspaceViewModel<CHRV, RDVM>.PERIOD; i <= CardHistoryWorkspaceViewModel<CHRV, RDVM>.END_INDEX + CardHistoryWorkspaceViewModel<CHRV, RDVM>.PERIOD; i++)
            {
                var column = _columnCaches[i - 1];

                // This will generate the column dynamically depending on the number of the current fiscal month
                // eg. Last fiscal month is 11. Dec CY, Jan CY, Feb CY, Mar CY, Apr CY, May CY, Jun CY, Jul CY, Aug CY, Sep CY, Oct CY, Nov CY
                var monthIndex = RFDataViewModelFactory.LastFiscalMonth + (i - PERIOD);
                column.Header = _currentYearMonthTextMap[monthIndex <= PERIOD ? monthIndex : (monthIndex -= PERIOD)];
                reportView.Columns.Add(column);
            }
        }

        protected void CacheColumns()
        {
            var reportView = this.View as ReportView;
            if (reportView != null)
            {
                // Starting at 1 leaves the fixed column 0 out of the cache, which matches what
                // ClearColumns removes.
                for (int index = CardHistoryWorkspaceViewModel<CHRV, RDVM>.MUST_SHOW_COLUMNS_INDEX; index < reportView.Columns.Count; index++)
                {
                    this._columnCaches.Add(reportView.Columns[index]);
                }
            }
        }
    }
}
