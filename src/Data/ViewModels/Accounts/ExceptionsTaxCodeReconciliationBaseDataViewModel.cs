/*
 * Abstract base for tax-code reconciliation exception reports over a fiscal period range. The
 * constructor works out the initial from and to dates. They default to today and, when FROMDATE
 * and TODATE are supplied, become whole months that are then shifted to share one fiscal year and
 * checked against the current financial year's bounds. Those dates seed the range filter, which is
 * created on first access together with the ribbon and filter properties. The filter's From and
 * To, plus the ribbon's period-13 choice, are written back to the report parameters by
 * GetDataParameters.
 */
using System;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public abstract class ExceptionsTaxCodeReconciliationBaseDataViewModel<DM> : ReportDataViewModel<DM>, IExceptionsTaxCodeReconciliationDataViewModel
        where DM : RFExceptionsTaxCodeReconciliationDataModel
    {
        public ExceptionsTaxCodeReconciliationBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Both ends start as today's client date; when sampling, the constructor returns here,
            // so the range filter is later seeded with today at both ends.
            this.fromDate = DateUtility.TodayForClient();
            this.toDate = DateUtility.TodayForClient();

            if (PresumeReportIsSampling) return;

            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                // Widened to whole months: a FROMDATE on the 15th becomes the 1st of that month,
                // and a TODATE on the 15th becomes the last day of its month.
                this.fromDate = DateUtility.GetFirstDayOfThisMonth(GetReportParameter("FROMDATE", DateTime.Today));
                this.toDate = DateUtility.GetLastDayOfThisMonth(GetReportParameter("TODATE", DateTime.Today));
            }

            // Each date is converted to a fiscal year and period using the factory's last fiscal
            // month and current financial year; only the years are used below.
            int originalFromYear = 0;
            int originalFromPeriod = 0;
            int originalToYear = 0;
            int originalToPeriod = 0;
            DateUtility.GetYearAndPeriod(this.fromDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out originalFromYear, out originalFromPeriod);
            DateUtility.GetYearAndPeriod(this.toDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out originalToYear, out originalToPeriod);

            //To ensure the initial year is in range of current financial year or last year
            if (originalFromYear != originalToYear)
            {
                // fromDate moves by the year difference so both ends share toDate's fiscal year.
                // For example, a from-year of 3 and a to-year of 4 shift fromDate forward one year
                // and make originalFromYear 4. If fromDate then lies past toDate, it is pulled
                // back to the first day of toDate's month.
                this.fromDate = this.fromDate.AddYears(originalToYear - originalFromYear);
                originalFromYear += originalToYear - originalFromYear;
                if (this.fromDate > this.toDate) this.fromDate = DateUtility.GetFirstDayOfThisMonth(this.toDate);
            }
            // Both ends are moved when toDate is more than a year past the current financial
            // year's end, when fromDate is before its start, or when the range starts before the
            // next year's start yet ends after the current year's end. Because && binds tighter
            // than ||, the last two comparisons form a single test. Each end shifts by 1 minus its
            // computed year.
            if (this.toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(1) ||
                this.fromDate < RFDataViewModelFactory.CurrentFinancialYearStartDate ||
                this.fromDate < RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(1) && this.toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate)
            {
                this.fromDate = this.fromDate.AddYears(1 - originalFromYear);
                this.toDate = this.toDate.AddYears(1 - originalToYear);
            }
        }

        /// <summary>
        /// Read only when DateFilter is first built; after that, StartDate and EndDate come from
        /// the filter itself.
        /// </summary>
        private DateTime fromDate;
        private DateTime toDate;

        #region GetDataParameters

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading StartDate builds DateFilter on first use, seeded with the dates the
            // constructor worked out.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            // Reading SelectedPeriod13Option creates the primary ribbon on first use through
            // PrimaryFiltersRibbonView.
            SetReportParameter("13OPTION", this.SelectedPeriod13Option);

            return DataParameters;
        }

        #endregion

        #region DateRange Filter

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        private ReportFiscalPeriodRangeFilter _DateFilter;

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, false, this.fromDate, this.toDate, PresumeReportIsSampling);
                    _DateFilter.IsSevenFinacialYearEnabled = false;
                }
                return _DateFilter;
            }
        }

        public DateTime StartDate
        {
            get { return DateFilter.From; }
        }

        public DateTime EndDate
        {
            get { return DateFilter.To; }
        }

        public Period13Options SelectedPeriod13Option
        {
            // The cast expects PrimaryFiltersRibbonView to return the
            // ExceptionsTaxCodeReconciliationFilterRibbonView created below.
            get { return (PrimaryFiltersRibbonView as ExceptionsTaxCodeReconciliationFilterRibbonView).SelectedPeriod13Option; }
        }

        public FinancialYearTypes FinancialYearType
        {
            get { return DateFilter.SelectedFinancialYearType; }
        }

        #endregion

        #region Filter

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ExceptionsTaxCodeReconciliationFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }
        #endregion

        #region Filter Properties

        private TaxCodeReconciliationFilterProperties<DM> _filterProperties;

        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            // The as-cast succeeds because FilterPropertyProvider only ever returns the
            // TaxCodeReconciliationFilterProperties<DM> it creates, so both properties share one
            // instance.
            get { return this.FilterPropertyProvider as TaxCodeReconciliationFilterProperties<DM>; }
        }
        public IExceptionsTaxCodeReconciliationReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new TaxCodeReconciliationFilterProperties<DM>();
                }
                return _filterProperties;
            }
        }

        #endregion
    }
}
