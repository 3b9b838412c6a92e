/*
 * Computes state payroll tax rows for a payroll period, using three amounts the user enters on the
 * primary ribbon: fringe benefits, contractor payments and other fees. GetDataParameters copies
 * the period, dates and amounts from the two ribbon views into the report parameters. The
 * properties here read those parameters back on every access, and GetDataModels passes the dates
 * and amounts to RFDataViewModelFactory. HasFilters and ResetFilters treat any non-zero amount as
 * an active filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class StatePayrollTaxDataViewModel : ReportDataViewModel<RFStatePayrollTaxDataModel>
    {

        private StatePayrollTaxFilterRibbonView _primaryFilterView;
        private ReportPayrollPeriodRangeFilter _periodFilter;

        /// <summary>
        /// Parameter keys used both by the setters in GetDataParameters and by the getters below,
        /// so the two sides share one name.
        /// </summary>
        private const string FRINGE_BENEFITS = "FRINGE_BENEFITS";
        private const string CONTRACTOR_PAYMENTS = "CONTRACTOR_PAYMENTS";
        private const string OTHER_FEES = "OTHER_FEES";

        public StatePayrollTaxDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams) : base(context, codeParams)
        {
            
        }

        /// <summary>
        /// Read from the parameters on every access, so these reflect the last GetDataParameters
        /// call rather than the live ribbon values.
        /// </summary>
        public PayrollReportPeriod Period
        {
            get { return GetReportParameter("PERIOD", PayrollReportPeriod.None); }
        }

        public DateTime? FromDate
        {
            // With no stored value this is the first day of the current month in client time.
            get { return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient())); }
        }

        public DateTime? ToDate
        {
            // With no stored value this is today after DateUtility.SetTimeForDateToFilter has
            // adjusted its time.
            get { return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient())); }
        }

        public decimal FringeBenefits
        {
            get { return GetReportParameter<decimal>(FRINGE_BENEFITS); }
        }

        public decimal ContractorPayments
        {
            get { return GetReportParameter<decimal>(CONTRACTOR_PAYMENTS); }
        }

        public decimal OtherFees
        {
            get { return GetReportParameter<decimal>(OTHER_FEES); }
        }

        /// <summary>
        /// Reading PeriodFilter and PrimaryFilterView creates either view if it is not built yet,
        /// so their initial values are written even when they were never shown.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            SetReportParameter(FRINGE_BENEFITS, PrimaryFilterView.FringeBenefits);
            SetReportParameter(CONTRACTOR_PAYMENTS, PrimaryFilterView.ContractorPayments);
            SetReportParameter(OTHER_FEES, PrimaryFilterView.OtherFees);

            return DataParameters;
        }

        protected override ObservableCollection<RFStatePayrollTaxDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            ObservableCollection<RFStatePayrollTaxDataModel> statePayrollTaxModels;

            // The dates come from this view model's stored parameters; the dataParameters argument
            // is only checked for null. Otherwise an empty collection is returned rather than
            // null.
            if (dataParameters != null && FromDate != null && ToDate != null)
            {
                statePayrollTaxModels = new ObservableCollection<RFStatePayrollTaxDataModel>(RFDataViewModelFactory.GetStatePayrollTaxViewModels((DateTime) FromDate, (DateTime) ToDate, FringeBenefits, ContractorPayments, OtherFees));
            }
            else
            {
                statePayrollTaxModels = new ObservableCollection<RFStatePayrollTaxDataModel>();
            }

            return statePayrollTaxModels;
        }

        #region Private Filter Properties

        private StatePayrollTaxFilterRibbonView PrimaryFilterView
        {
            // Created on first access; HasFilters, ResetFilters and GetDataParameters all work on
            // this one instance.
            get { return _primaryFilterView ?? (_primaryFilterView = new StatePayrollTaxFilterRibbonView(this)); }
        }

        #endregion

        #region IReportDataViewModel Properties

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return PrimaryFilterView; }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return PeriodFilter; }
        }

        public ReportPayrollPeriodRangeFilter PeriodFilter
        {
            get
            {
                if (_periodFilter == null)
                {
                    // The period filter is limited to the pay-event pay date restriction.
                    var restrictions = new List<DateRestrictionType>
                    {
                        DateRestrictionType.PayEventPayDate,
                    };
                    
                    // Created once and seeded with the stored period and dates so it starts at the
                    // stored range, with payroll year selection switched on.
                    _periodFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, PresumeReportIsSampling)
                    {
                        IsPayrollYearSelectionEnabled = true,
                        DateRestrictions = restrictions
                    };
                }

                return _periodFilter;
            }
        }

        /// <summary>
        /// Non-zero amounts count as filters, so a fringe benefits amount of 500 with nothing else
        /// set still gives true.
        /// </summary>
        public override bool HasFilters => base.HasFilters || (PrimaryFilterView.FringeBenefits != 0 || PrimaryFilterView.ContractorPayments != 0 || PrimaryFilterView.OtherFees != 0);

        public override void ResetFilters()
        {
            // The base reset runs first, then the three amounts go back to zero so they no longer
            // count in HasFilters.
            base.ResetFilters();

            PrimaryFilterView.FringeBenefits = 0;
            PrimaryFilterView.ContractorPayments = 0;
            PrimaryFilterView.OtherFees = 0;
        }

        #endregion 
    }
}
