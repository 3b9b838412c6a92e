/*
 * Compares activity sales in a chosen fiscal period with the same period moved into the current
 * financial year. The constructor picks the starting range that the lazily built DateFilter later
 * copies. GetDataParameters turns the filter's selected dates and their current-year shifts into
 * four keyed parameters, and GetDataModels loads rows from them. The ribbon view and filter
 * properties are also created once on first access.
 */
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ActivityAnalyseSalesFYComparisonDataViewModel : ActivityAnalyseSalesBaseDataViewModel<RFActivityAnalyseSalesFYComparisonDataModel>
    {
        /// <summary>
        /// Parameter keys shared by GetDataParameters, the constructor and GetDataModels; the
        /// SELECTED pair is the chosen period and the THISYEAR pair is its shift into the current
        /// financial year.
        /// </summary>
        public const string ParamKey_SELECTED_FROMDATE = "SELECTED_FROMDATE";
        public const string ParamKey_SELECTED_TODATE = "SELECTED_TODATE";
        public const string ParamKey_THISYEAR_FROMDATE = "THISYEAR_FROMDATE";
        public const string ParamKey_THISYEAR_TODATE = "THISYEAR_TODATE";

        /// <summary>
        /// Holds the rows from the most recent GetDataModels call.
        /// </summary>
        public IEnumerable<RFActivityAnalyseSalesFYComparisonDataModel> ActivityAnalyseSalesDataModels;

        private ReportFiscalPeriodRangeFilter _DateFilter = null;
        private ActivityAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        private IActivityAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
        /// <summary>
        /// Both dates start at today in client time; the constructor may change them before
        /// DateFilter copies them.
        /// </summary>
        private DateTime fromDate = DateUtility.TodayForClient();
        private DateTime toDate = DateUtility.TodayForClient();
        public ActivityAnalyseSalesFYComparisonDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // If today is past the current financial year's end date, the range starts on day 1 of
            // month LastFiscalMonth in CurrentFinancialYear and ends on that year's end date.
            if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate)
            {
                fromDate = new DateTime(RFDataViewModelFactory.CurrentFinancialYear , RFDataViewModelFactory.LastFiscalMonth, 1);
                toDate = RFDataViewModelFactory.CurrentFinancialYearEndDate;
            }

            // In sampling mode the stored parameters are ignored and the default range stays.
            if (this.PresumeReportIsSampling) return;

            // Both selected dates must be present; if only one is, neither is used. This must
            // happen before DateFilter is first read, because it copies fromDate and toDate when
            // it is built.
            if (dataParameters != null && dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) && dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
            {
                fromDate = this.GetReportParameter<DateTime>(ParamKey_SELECTED_FROMDATE);
                toDate = this.GetReportParameter<DateTime>(ParamKey_SELECTED_TODATE);
            }
        }

        protected override ObservableCollection<RFActivityAnalyseSalesFYComparisonDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // All four keys must be present; if any is missing, the whole set is rebuilt from the
            // current DateFilter selection.
            if (dataParameters == null || !dataParameters.ContainsKey(ParamKey_THISYEAR_FROMDATE) || !dataParameters.ContainsKey(ParamKey_THISYEAR_TODATE)
                 || !dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) || !dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
                dataParameters = GetDataParameters();

            // These are unboxing casts, so a stored value of any type other than DateTime throws
            // here.
            DateTime firstDate = (DateTime)dataParameters[ParamKey_THISYEAR_FROMDATE];
            DateTime thisdate = (DateTime)dataParameters[ParamKey_THISYEAR_TODATE];
            DateTime fromDate = (DateTime)dataParameters[ParamKey_SELECTED_FROMDATE];
            DateTime toDate = (DateTime)dataParameters[ParamKey_SELECTED_TODATE];

            ActivityAnalyseSalesDataModels = RFDataViewModelFactory.GetActivityAnalyseSalesFYComparisonViewModels(firstDate, thisdate, fromDate, toDate);
            return new ObservableCollection<RFActivityAnalyseSalesFYComparisonDataModel>(ActivityAnalyseSalesDataModels);
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading SelectedStartDate or SelectedEndDate builds DateFilter if it does not exist
            // yet.
            RFDataParameterCollection parameters = new RFDataParameterCollection();
            parameters.Add(ParamKey_THISYEAR_FROMDATE, ThisYearStartDate);
            parameters.Add(ParamKey_THISYEAR_TODATE, ThisYearEndDate);
            parameters.Add(ParamKey_SELECTED_FROMDATE, SelectedStartDate);
            parameters.Add(ParamKey_SELECTED_TODATE, SelectedEndDate);
            return parameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateFilter;
            }
        }

        #region DataModelFilter
        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    // The period can be moved both forward and back from the current fiscal
                    // period.
                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.RestrictedToCurrentFiscalPeriodPositive);
                    restrictions.Add(DateRestrictionType.RestrictedToCurrentFiscalPeriodNegative);
                    // The filter is seeded with the range chosen in the constructor and with the
                    // sampling flag.
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, false, this.fromDate, this.toDate, this.PresumeReportIsSampling, true);
                    _DateFilter.DateRestrictions = restrictions;
                    _DateFilter.OverridedFinacialYearText = "This Year vs.";
                }
                return _DateFilter;
            }
        }

        public DateTime ThisYearStartDate
        {
            get
            {
                // The date moves by the gap between the current financial year and its own fiscal
                // year; for example, with CurrentFinancialYear 2024 and a start in fiscal year
                // 2022, updateNumber is 2 and the date moves two years forward.
                int updateNumber = RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(this.SelectedStartDate);
                return this.SelectedStartDate.AddYears(updateNumber);
            }
        }

        public DateTime ThisYearEndDate
        {
            get
            {
                // The end date is shifted by its own fiscal-year gap, so if the two ends lie in
                // different fiscal years they move by different amounts. AddYears turns 29
                // February into 28 February in a non-leap year.
                int updateNumber = RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(this.SelectedEndDate);
                return this.SelectedEndDate.AddYears(updateNumber);
            }
        }

        public DateTime SelectedStartDate
        {
            get
            {
                // The selection is always read live from DateFilter; the constructor's fromDate
                // and toDate matter only when the filter is first built.
                return this.DateFilter.From;
            }
        }

        public DateTime SelectedEndDate
        {
            get
            {
                return this.DateFilter.To;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return this.DateFilter.SelectedFinancialYear;
            }
        }
        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    // Built on first access and then reused.
                    this._primaryFilterView = new ActivityAnalyseSalesBaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override IActivityAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._analyseSaleFilterProperties == null)
                {
                    // Uses the comparison properties, so the zero-balance test looks at both
                    // years' totals.
                    this._analyseSaleFilterProperties = new ActivityAnalyseSalesFYComparisonFilterProperties();
                }
                return _analyseSaleFilterProperties;
            }
        }
    }
}
