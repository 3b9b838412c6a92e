/*
 * Supplies rows for a superannuation payments by fund report and keeps its date, period and
 * payment type choices in the base class's report parameters. The constructor copies FROMDATE,
 * TODATE and SUPRTPAYMENTTYPE into the date range filter and filter properties. GetDataParameters
 * writes the period filter and filter properties back into those parameters. GetDataModels then
 * reads them through FromDate, ToDate and PaymentType to fetch rows and build per-fund and
 * per-fund-per-employee totals. Filter and ribbon objects are created on first access and reused
 * after that.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class SuperannuationPaymentsByFundDataViewModel : ReportDataViewModel<RFSuperannuationPaymentsByFundDataModel>
    {
        ReportPayrollPeriodRangeFilter _periodFilter;
        ReportDateRangeFilter _dateRangeFilter;
        private ReportPayrollSuperPeriodRangeFilter _preFitersView;
        SuperannuationFundsFilterProperties<RFSuperannuationPaymentsByFundDataModel> _filterProperties;
        IRibbonControl _primaryFilterView;
        
        public SuperannuationPaymentsByFundDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
            // When sampling is presumed, the constructor initialises no date ranges and copies no
            // payment type.
            if (PresumeReportIsSampling == true)
                return;

            if (reportParameters != null)
            {
                // The second argument is the fallback: the first day of the client's current month
                // through client today. On the 17th, that covers the 1st to the 17th.
                var tempFromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var tempToDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                DateRangeFilter.InitialiseDateRanges(tempFromDate, tempToDate, PresumeReportIsSampling);

                // This seeds the filter properties from the incoming parameter, so the next
                // GetDataParameters call writes the same payment type back.
                FilterProperties.SuperPaymentsType = GetReportParameter<SuperannuationPaymentsType>(
                    "SUPRTPAYMENTTYPE", SuperannuationPaymentsType.BothPaid);
            }
        }
        
        #region Abstract Overrides
        /// <summary>
        /// Rows are fetched only when parameters exist and both dates are set. Both dictionaries
        /// are built from the whole fetched set, so filter properties do not change them.
        /// </summary>
        protected override ObservableCollection<RFSuperannuationPaymentsByFundDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            IEnumerable<RFSuperannuationPaymentsByFundDataModel> paymentModels = null;

            if (dataParameters != null && FromDate.HasValue && ToDate.HasValue)
                paymentModels = RFDataViewModelFactory.GetRFSuperannuationPaymentsByFundViewModels(FromDate.Value, ToDate.Value, PaymentType);

            //Totals by fund are the same regardless of any filter
            this.FundTotals = paymentModels.GroupBy(s => s.SuperannuationFundId)
                             .ToDictionary(g => g.Key, g => g.Sum(s => s.Amount));
            // The key is (fund id, card id). For example, fund 3 rows of 100 and 50 for card 7
            // give (3, 7) → 150, while FundTotals[3] also adds fund 3's other cards. Sum skips
            // null amounts, so a group of only nulls gives 0.
            this.FundEmployeeTotals = paymentModels.GroupBy(s => new Tuple<int, int>(s.SuperannuationFundId, s.CardId))
                                 .ToDictionary(g => g.Key, g => g.Sum(s => s.Amount)); 

            return new ObservableCollection<RFSuperannuationPaymentsByFundDataModel>(paymentModels);
        }

        /// <summary>
        /// Each GetDataModels call replaces this dictionary, and it is null before the first call.
        /// </summary>
        public IDictionary<int, decimal?> FundTotals { get; private set; }

        public IDictionary<Tuple<int, int>, decimal?> FundEmployeeTotals { get; private set; }

        /// <summary>
        /// Rows are ordered by fund name, then employee name, then category.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("SuperannuationFundName", ListSortDirection.Ascending),
                new SortDescription("CardName", ListSortDirection.Ascending),
                new SortDescription("SuperAnnuationCategory", ListSortDirection.Ascending)
            };
        }

        #endregion

        #region Public Properties

        public PayrollReportPeriod Period
        {
            // NotSet is returned when no PERIOD parameter is stored.
            get { return GetReportParameter("PERIOD", PayrollReportPeriod.NotSet); }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // This is created once, with a range from the first of the current client month to
                // today that does not depend on the parameters.
                return _preFitersView ?? (_preFitersView = new ReportPayrollSuperPeriodRangeFilter(this, DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()), DateUtility.TodayForClient()));
            }
        }

        /// <summary>
        /// The value is read from the parameters on every access, so it reflects whatever
        /// GetDataParameters last stored.
        /// </summary>
        public DateTime? FromDate
        {
            get { return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient())); }
        }

        public SuperannuationPaymentsType PaymentType
        {
            get { return GetReportParameter<SuperannuationPaymentsType>("SUPRTPAYMENTTYPE", SuperannuationPaymentsType.BothPaid); }
        }

        public DateTime? ToDate
        {
            // The fallback passes client today through SetTimeForDateToFilter, unlike the
            // constructor's plain TodayForClient fallback.
            get { return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient())); }
        }

        public override IRibbonControl DateRangeFilterView
        {
            // The ribbon's date range control is the period filter, not DateRangeFilter.
            get { return PeriodFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The filter is built and initialised on first access. During construction it is
                // then initialised a second time with the same parameter values.
                if (_dateRangeFilter == null)
                {
                    var tempFromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var tempToDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(tempFromDate, tempToDate, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        public ReportPayrollPeriodRangeFilter PeriodFilter
        {
            // The period filter is built once from the parameters at its first access and is not
            // rebuilt when they change later. GetDataParameters reads its Period, From and To
            // back.
            get { return _periodFilter ?? (_periodFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, PresumeReportIsSampling, true)); }
        }

        /// <summary>
        /// This copies the current UI choices into the parameters. FromDate, ToDate and PaymentType
        /// reflect filter changes only after it runs.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("SUPRTPAYMENTTYPE", FilterProperties.SuperPaymentsType);
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);
            return base.DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new SuperannuationFundsFilterRibbonView(this)); }
        }

        public override ReportFilterProperties<RFSuperannuationPaymentsByFundDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public SuperannuationFundsFilterProperties<RFSuperannuationPaymentsByFundDataModel> FilterProperties
        {
            // The same instance is returned by BaseFilterProperties, so both properties share its
            // state.
            get { return _filterProperties ?? (_filterProperties = new SuperannuationFundsFilterProperties<RFSuperannuationPaymentsByFundDataModel>()); }
        }

        public override Boolean HasFilters
        {
            // A payment type other than BothPaid counts as an active filter, in addition to
            // whatever the base class reports.
            get { return base.HasFilters || FilterProperties.SuperPaymentsType != SuperannuationPaymentsType.BothPaid; }
        }
        #endregion
    }
}
