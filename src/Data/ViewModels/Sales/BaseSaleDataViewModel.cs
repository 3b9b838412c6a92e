/*
 * Abstract base for sale report view models. It writes the date range and the primary filters
 * view's selected status into the report's data parameters, and passes the derived class's filter
 * and data-view property providers to the base report class. The date range filter is created on
 * first use from any stored FROMDATE and TODATE values. StartDate, EndDate and GetDataParameters
 * all read through that filter.
 */
using System;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public abstract class BaseSaleDataViewModel<DM> : ReportDataViewModel<DM>, ICustomFieldAndListDataModel
        where DM : class, IRFSalesBaseDataModel
    {
        public BaseSaleDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var test = PresumeReportIsSampling;
        }

        bool isFirstLoad = true;

        /// <summary>
        /// Writes the current filter values into DataParameters and returns that same collection.
        /// Reading StartDate here creates the date range filter if nothing has touched it yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("STATUS", PrimaryFiltersView.SelectedStatus);

            return DataParameters;
        }


        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }



        ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The filter is built once and cached, so parameter values stored after this point
                // do not rebuild it.
                if (_DateRangeFilter == null)
                {
                    // With no stored FROMDATE, the range starts on the first day of the client's
                    // current month; with no stored TODATE, it ends on the client's today, so on
                    // the 17th the default covers the 1st to the 17th.
                    var from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var to = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);
                }

                return _DateRangeFilter;
            }
        }

        public override void ResetFilters()
        {
            // The sale filter properties are cleared first and the base reset runs after.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public const string SHOW_GRAND_TOTAL = "ShowGrandTotal";
        public const string HIDE_FOOTER_TOTAL = "HideFooterTotal";

        public abstract ISalePrimaryFiltersRibbonView PrimaryFiltersView { get; }

        public IRFCustomListDataModel CustomListDataModel { get; protected set; }

        public IRFCustomFieldDataModel CustomFieldDataModel { get; protected set; }

        public DateTime? StartDate
        {
            get { return DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return DateRangeFilter.To; }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (PrimaryFiltersView != null && isFirstLoad)
                {
                    isFirstLoad = false;
                }
                return PrimaryFiltersView;
            }
        }

        /// <summary>
        /// This and BaseDataViewProperties hand the abstract providers below to the base class
        /// under their base types.
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public override ReportDataViewProperties<DM> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        public abstract BaseSaleFilterProperties<DM> FilterPropertyProvider { get; }

        public abstract BaseSaleDataViewProperties<DM> DataViewProperties { get; }
    }
}
