/*
 * Reports payroll amounts by category over a date range. The ribbon date filter is built on first
 * access from FROMDATE and TODATE, with defaults from the first of the current month to today, and
 * GetDataParameters copies its range back into the parameters. GetDataModels loads only when both
 * keys are present, and it stores the dates it used in FromDate and ToDate, which PeriodString
 * formats for the group heading. Sorting always leads with the category id.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollAmountByCategoryDataViewModel : ReportDataViewModel<RFPayrollAmountByCategoryDataModel>
    {
        #region :: Constructor ::

        public PayrollAmountByCategoryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {}
        #endregion

        #region :: Properties ::
        
        /// <summary>
        /// Written both on the first access to DateRangeFilter and on each load. PeriodString shows
        /// the most recent values, which are DateTime.MinValue before either has happened.
        /// </summary>
        private DateTime FromDate { get; set; }
        
        private DateTime ToDate { get; set; }
        #endregion

        #region :: Protected Helper Methods ::

        /// <summary>
        /// Gets the report data for the selected date range
        /// </summary>
        protected override ObservableCollection<RFPayrollAmountByCategoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Without both keys the method returns null and the private dates keep their earlier
            // values.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                FromDate = GetReportParameter<DateTime>("FROMDATE", global::VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(global::VALNEVIK.Huxley.Utilities.DateUtility.NowForClient()));
                // This ToDate default is today without SetTimeForDateToFilter, unlike the other
                // payroll reports here.
                ToDate = GetReportParameter<DateTime>("TODATE", global::VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient());

                var data = RFDataViewModelFactory.GetPayrollAmountByCategoryDataModels(FromDate, ToDate);
                if (data != null)
                    return new ObservableCollection<RFPayrollAmountByCategoryDataModel>(data);
            }

            return null;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Unlike the other payroll reports here, no PERIOD parameter is written.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// Cater for sorting limitations
        /// </summary>
        protected override void OnSorting()
        {
            //  Simply ensure by Category Id at all times - prevents inappropriate sorting
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // With category id forced first, the user's keys only order rows that share an id.
                // Example: a sort on CategoryName becomes [PayrollCategory.Id, CategoryName].
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "PayrollCategory.Id"))
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("PayrollCategory.Id", ListSortDirection.Ascending));
            }
            else
                DefaultSortingWhenNoSorting();
        }

        #endregion

        #region :: Overridden Methods ::

        /// <summary>
        /// Gets the default sorting for the baseGrid
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Id comes first, so the later keys only matter for rows that share an id.
            return new SortDescriptionCollection()
            {
                new SortDescription("PayrollCategory.Id", ListSortDirection.Ascending),
                new SortDescription("PayrollCategory.CategoryTypeId", ListSortDirection.Ascending),
                new SortDescription("PayrollCategory.CategoryName", ListSortDirection.Ascending)
            };
        }

        #endregion

        #region :: Report Group View Helper Methods ::

        /// <summary>
        /// Get the Filtered From and To dates as a string
        /// </summary>
        public string PeriodString
        {
            // Both dates are formatted with the shared Formatter short-date format.
            get { return string.Format("{0} To {1}", VALNEVIK.Huxley.RF.API.Data.Formatter.Instance.ShortDate(this.FromDate), VALNEVIK.Huxley.RF.API.Data.Formatter.Instance.ShortDate(this.ToDate)); }
        }
        #endregion

        #region :: Group Ribbon ::

        /// <summary>
        /// DateRangeFilter
        /// </summary>
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        private ReportPayrollPeriodRangeFilter _dateRangeFilter;

        public ReportPayrollPeriodRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    // Setting the private dates here means PeriodString has values before the
                    // first load.
                    FromDate = GetReportParameter<DateTime>("FROMDATE", global::VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(global::VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient()));
                    ToDate = GetReportParameter<DateTime>("TODATE", global::VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient());


                    // This filter is built without a period and with payroll year selection
                    // enabled; the false passed on the next line matches the other report that
                    // disables sampling.
                    _dateRangeFilter = new ReportPayrollPeriodRangeFilter(this, FromDate, ToDate)
                    {
                        IsPayrollYearSelectionEnabled = true,
                    };
                    _dateRangeFilter.InitialiseDateRanges(FromDate, ToDate, false);
                }
                return _dateRangeFilter;
            }
        }
        #endregion
    }
}
