/*
 * Abstract base for payroll reports driven by a period and a date range. Period, FromDate and
 * ToDate read the PERIOD, FROMDATE and TODATE parameters with defaults. The lazily built
 * PeriodFilter is seeded from them and exposed as the ribbon date range view, and
 * GetDataParameters writes the filter's current selection back into the parameters. It loads no
 * data itself. The filter is given a PayrollMonth date restriction and the PresumeReportIsSampling
 * value.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public abstract class PayrollReportDataViewModelBase<TDataModel> : ReportDataViewModel<TDataModel>
        where TDataModel : RFDataModel
    {
        #region :: Constructor ::

        protected PayrollReportDataViewModelBase(IRFServiceContext context, RFDataParameterCollection codeParams)
            : base(context, codeParams)
        {
        }

        #endregion

        #region :: Report Parameters ::

        public PayrollReportPeriod Period
        {
            // Falls back to LastPeriod when no PERIOD parameter is set.
            get { return GetReportParameter<PayrollReportPeriod>("PERIOD", PayrollReportPeriod.LastPeriod); }
        }
        
        public DateTime? FromDate
        {
            get
            {
                // Falls back to the first day of the current month (client time).
                return GetReportParameter<DateTime>("FROMDATE", global::VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(global::VALNEVIK.Huxley.Utilities.DateUtility.NowForClient()));
            }
        }
        
        public DateTime? ToDate
        {
            get
            {
                // Falls back to today passed through SetTimeForDateToFilter.
                return GetReportParameter<DateTime>("TODATE", global::VALNEVIK.Huxley.Utilities.DateUtility.SetTimeForDateToFilter(global::VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient()));
            }
        }
        
        public override RFDataParameterCollection GetDataParameters()
        {
            // The first read of PeriodFilter builds it from the current parameters, so the first
            // call writes back the values the filter was seeded with.
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            return DataParameters;
        }
        #endregion

        #region :: Group Views ::

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return PeriodFilter; }
        }

        private ReportPayrollPeriodRangeFilter _periodFilter;

        public ReportPayrollPeriodRangeFilter PeriodFilter
        {
            get
            {
                if (_periodFilter == null)
                {
                    // A new list is built for this filter instance and passed to it as
                    // DateRestrictions.
                    var unavailableDates =
                        new System.Collections.Generic.List<DateRestrictionType>
                        {
                            DateRestrictionType.PayrollMonth
                        };

                    // The same sampling flag goes to both the constructor and
                    // InitialiseDateRanges. The liabilities report instead passes false to both
                    // and sets its dates directly.
                    _periodFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, PresumeReportIsSampling)
                    {
                        IsPayrollYearSelectionEnabled = true,
                        DateRestrictions = unavailableDates,
                    };
                    _periodFilter.InitialiseDateRanges(FromDate, ToDate, PresumeReportIsSampling);
                }
                return _periodFilter;
            }
        }
        #endregion
    }
}
