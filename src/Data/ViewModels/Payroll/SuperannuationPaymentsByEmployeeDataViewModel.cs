/*
 * Supplies rows for a superannuation payments report ordered and totalled per card. The
 * constructor seeds the date range filter and payment type from the incoming parameters.
 * GetDataModels loads payment rows from RFDataViewModelFactory for FromDate, ToDate and
 * PaymentType and rebuilds EmployeeTotals from them. GetDataParameters writes the payment type and
 * the period filter's period and dates back into the report parameters. The period filter, date
 * range filter, ribbon view, pre-filters view and filter properties are each created on first
 * access and cached, so values read at that moment stay with the instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reporting.Reports;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class SuperannuationPaymentsByEmployeeDataViewModel : ReportDataViewModel<RFSuperannuationPaymentsByFundDataModel>
    {
        private ReportPayrollPeriodRangeFilter _periodFilter;
        private ReportDateRangeFilter _dateRangeFilter;
        private EmployeeSummaryFilterProperties _filterProperties;
        private IRibbonControl _primaryFilterView;
        private ReportPayrollSuperPeriodRangeFilter _preFitersView;

        /// <summary>
        /// In sampling mode nothing is read from the parameters. Otherwise, when parameters were
        /// passed, the date range filter is set from FROMDATE and TODATE, defaulting to the first
        /// day of this month and today. The filter properties take their payment type from
        /// SUPRTPAYMENTTYPE, defaulting to Both.
        /// </summary>
        public SuperannuationPaymentsByEmployeeDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters) : base(context, reportParameters)
        {
            if (PresumeReportIsSampling)
            {
                return;
            }

            if (reportParameters!=null)
            {
                var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                // The first access to DateRangeFilter builds it from the same parameters. This
                // call then applies the constructor's values together with the sampling flag.
                DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                FilterProperties.SuperPaymentsType = GetReportParameter<SuperannuationPaymentsType>("SUPRTPAYMENTTYPE", SuperannuationPaymentsType.Both);
            }
        }

        /// <summary>
        /// Sum of Amount per CardId for the rows from the latest GetDataModels call. It is null
        /// until that method first runs.
        /// </summary>
        public IDictionary<int, decimal?> EmployeeTotals { get; private set; }

        protected override ObservableCollection<RFSuperannuationPaymentsByFundDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Missing parameters or dates leave models null, which is then replaced by an empty
            // sequence. In that case EmployeeTotals becomes an empty dictionary and the view gets
            // no rows.
            IEnumerable<RFSuperannuationPaymentsByFundDataModel> models = null;
            if (dataParameters != null)
            {
                if (FromDate != null && ToDate != null)
                {
                    models =
                        RFDataViewModelFactory.GetRFSuperannuationPaymentsByFundViewModels(FromDate.Value, ToDate.Value, PaymentType);
                }
            }

            models = models ?? Enumerable.Empty<RFSuperannuationPaymentsByFundDataModel>();

            // Groups by CardId and sums the nullable amounts. Sum skips nulls, so rows of card 7
            // with 100, 50 and null give 150, and a card whose amounts are all null gives 0.
            EmployeeTotals = models.GroupBy(s => s.CardId).ToDictionary(g => g.Key, g => g.Sum(s => s.Amount));


            return new ObservableCollection<RFSuperannuationPaymentsByFundDataModel>(models);
        }

        /// <summary>
        /// A user sort without CardName gets CardName ascending inserted first, so rows stay
        /// grouped by card. An existing CardName sort is left in its place and direction. With no
        /// sorts, the defaults from GetDefaultSorting are used.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != "CardName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CardName", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Defaults are card name, fund name, then SuperAnnuationCategory, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                           new SortDescription("CardName", ListSortDirection.Ascending),
                           new SortDescription("SuperannuationFundName", ListSortDirection.Ascending),
                           new SortDescription("SuperAnnuationCategory", ListSortDirection.Ascending)
                       };
        }

        public PayrollReportPeriod Period
        {
            get
            {
                return GetReportParameter("PERIOD", PayrollReportPeriod.Thismonth);
            }
        }

        /// <summary>
        /// Reads SUPRTPAYMENTTYPE, falling back to Both. GetDataModels passes this value to the
        /// factory.
        /// </summary>
        public SuperannuationPaymentsType PaymentType
        {
            get
            {
                return GetReportParameter("SUPRTPAYMENTTYPE", SuperannuationPaymentsType.Both);
            }
        }



        /// <summary>
        /// Falls back to the first day of the current month on the client's clock when FROMDATE is
        /// not set.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            }
        }

        /// <summary>
        /// Falls back to today on the client's clock, passed through
        /// DateUtility.SetTimeForDateToFilter, when TODATE is not set.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient()));
            }
        }

        /// <summary>
        /// The ribbon's date range slot shows the payroll period filter, whose Period, From and To
        /// are what GetDataParameters stores.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return PeriodFilter; }
        }

        /// <summary>
        /// Created on first access from FROMDATE and TODATE, defaulting to the first day of this
        /// month and today, and kept afterwards.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    var presetFromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var presetToDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(presetFromDate, presetToDate,PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public ReportPayrollPeriodRangeFilter PeriodFilter
        {
            get
            {
                // Built once from Period, FromDate and ToDate as read at first access, with the
                // sampling flag. The same instance is returned thereafter.
                return _periodFilter ?? (_periodFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, PresumeReportIsSampling,true));
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // The payment type comes from the filter properties; the period and dates from the
            // ribbon.
            SetReportParameter("SUPRTPAYMENTTYPE", FilterProperties.SuperPaymentsType);
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            return DataParameters;
        }


        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ??
                       (_primaryFilterView = new SuperannuationPaymentsByEmployeeFilterRibbonView(this));
            }
        }

        /// <summary>
        /// The pre-filters view starts at the first day of this month and today rather than at the
        /// stored parameters, and it is cached once created.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return _preFitersView ??
                       (_preFitersView = new ReportPayrollSuperPeriodRangeFilter(this, DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()), DateUtility.TodayForClient()));
            }
        }

        public override ReportFilterProperties<RFSuperannuationPaymentsByFundDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        /// <summary>
        /// Shared by the constructor, GetDataParameters and HasFilters, so the payment type set in
        /// one is what the others read.
        /// </summary>
        public EmployeeSummaryFilterProperties FilterProperties
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new EmployeeSummaryFilterProperties());
            }
        }

        /// <summary>
        /// Also counts as filtered when the payment type is anything other than Both, even if the
        /// base filters are clear.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return base.HasFilters || FilterProperties.SuperPaymentsType != SuperannuationPaymentsType.Both;
	        }
        }
    }
}
