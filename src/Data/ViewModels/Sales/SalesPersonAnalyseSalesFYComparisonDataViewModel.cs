/*
 * Drives a sales-person report that compares sales over a chosen fiscal date range with the same
 * range moved into the current financial year. The lazily built DateFilter holds the selected
 * range. SelectedStartDate and SelectedEndDate read that range, and ThisYearStartDate and
 * ThisYearEndDate shift those dates by whole years. GetDataParameters packs all four dates into a
 * new parameter collection. GetDataModels takes the four dates from the parameters it is given, or
 * from GetDataParameters when any is missing, and passes them to the factory. Ribbon views, filter
 * properties and additional filters are each created on first access and then reused.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesPersonAnalyseSalesFYComparisonDataViewModel : AnalyseSalesBaseDataViewModel<RFSalesPersonAnalyseSalesFYComparisonDataModel>
    {
        /// <summary>
        /// GetDataModels needs all four keys, and the constructor also reads the SELECTED pair to
        /// seed the date filter.
        /// </summary>
        public const string ParamKey_SELECTED_FROMDATE = "SELECTED_FROMDATE";
        public const string ParamKey_SELECTED_TODATE = "SELECTED_TODATE";
        public const string ParamKey_THISYEAR_FROMDATE = "THISYEAR_FROMDATE";
        public const string ParamKey_THISYEAR_TODATE = "THISYEAR_TODATE";

        private ReportFiscalPeriodRangeFilter _DateFilter;
        private SalesPersonAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        /// <summary>
        /// Both default to the client's current date and serve only as the initial range when
        /// DateFilter is first built; the constructor may overwrite them before that.
        /// </summary>
        private DateTime fromDate = DateUtility.TodayForClient();
        private DateTime toDate = DateUtility.TodayForClient();
        private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
        private AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesFYComparisonDataModel> _AdditionalFiltersView;

        public SalesPersonAnalyseSalesFYComparisonDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // When the report is presumed to be sampling, supplied dates are ignored and the
            // filter starts on today's date.
            if (PresumeReportIsSampling)
                return;

            if (dataParameters != null)
            {
                // Both keys must be present, so a single supplied date is ignored and the range is
                // never half-seeded.
                if (dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) && dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
                {
                    fromDate = GetReportParameter<DateTime>(ParamKey_SELECTED_FROMDATE);
                    toDate = GetReportParameter<DateTime>(ParamKey_SELECTED_TODATE);
                }
            }
        }

        /// <summary>
        /// A "Cards" entry replaces the card filter on the filter properties; because of the
        /// as-cast, a value that is not an IEnumerable&lt;int&gt; sets it to null. This check runs
        /// on the collection as supplied, before any rebuild below.
        /// </summary>
        protected override ObservableCollection<RFSalesPersonAnalyseSalesFYComparisonDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters != null && dataParameters.ContainsKey("Cards"))
            {
                this.FilterPropertyProvider.CardFilters = dataParameters["Cards"] as IEnumerable<int>;
            }
            // If any of the four dates is missing, the supplied collection is discarded and
            // rebuilt from the date filter, so supplied dates are never mixed with filter dates.
            if (dataParameters == null || !dataParameters.ContainsKey(ParamKey_THISYEAR_FROMDATE) || !dataParameters.ContainsKey(ParamKey_THISYEAR_TODATE)
                || !dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) || !dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
            {
                dataParameters = GetDataParameters();
            }

            // These are direct casts, so a key holding a value that is not a DateTime throws
            // InvalidCastException rather than falling back to a default.
            DateTime thisYear_FromDate = (DateTime)dataParameters[ParamKey_THISYEAR_FROMDATE];
            DateTime thisYear_ToDate = (DateTime)dataParameters[ParamKey_THISYEAR_TODATE];
            DateTime selectedYear_FromDate = (DateTime)dataParameters[ParamKey_SELECTED_FROMDATE];
            DateTime selectedYear_ToDate = (DateTime)dataParameters[ParamKey_SELECTED_TODATE];

            return new ObservableCollection<RFSalesPersonAnalyseSalesFYComparisonDataModel>(RFDataViewModelFactory.GetSalesPersonAnalyseSalesFYComparisonViewModels(thisYear_FromDate, thisYear_ToDate, selectedYear_FromDate, selectedYear_ToDate));
        }

        /// <summary>
        /// Builds a fresh collection on each call instead of writing into DataParameters. The
        /// this-year dates are recomputed from the filter's current selection every time.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            RFDataParameterCollection dataParameters = new RFDataParameterCollection();
            dataParameters.Add(ParamKey_THISYEAR_FROMDATE, this.ThisYearStartDate);
            dataParameters.Add(ParamKey_THISYEAR_TODATE, this.ThisYearEndDate);
            dataParameters.Add(ParamKey_SELECTED_FROMDATE, this.SelectedStartDate);
            dataParameters.Add(ParamKey_SELECTED_TODATE, this.SelectedEndDate);

            return dataParameters;
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // Built once, so fromDate and toDate only matter on this first access; later range
                // changes live in the filter's From and To.
                if (this._DateFilter == null)
                {
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.NoRestriction);
                    dateRestrictions.Add(DateRestrictionType.YearNotBeforeLockPeriods);

                    this._DateFilter = new ReportFiscalPeriodRangeFilter(this, true, false, fromDate, toDate, this.PresumeReportIsSampling, true);
                    this._DateFilter.DateRestrictions = dateRestrictions;
                    this._DateFilter.OverridedFinacialYearText = "This Year vs.";
                }

                return this._DateFilter;
            }
        }

        public DateTime ThisYearStartDate
        {
            get
            {
                // Example: if the current financial year is two above the fiscal year containing
                // SelectedStartDate, yearChanges is 2 and the start moves forward two years. A
                // selection already in the current year gives 0 and is returned unchanged.
                int yearChanges = (RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(SelectedStartDate));
                return SelectedStartDate.AddYears(yearChanges);
            }
        }

        public DateTime ThisYearEndDate
        {
            get
            {
                // The end date is shifted separately from the start, so in a range that spans two
                // fiscal years each end moves by its own year difference.
                int yearChanges = (RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(SelectedEndDate));
                return SelectedEndDate.AddYears(yearChanges);
            }
        }

        public DateTime SelectedStartDate
        {
            get { return this.DateFilter.From; }
        }

        public DateTime SelectedEndDate
        {
            get { return this.DateFilter.To; }
        }

        public int SelectedFinancialYear
        {
            get { return this.DateFilter.SelectedFinancialYear; }
        }
        
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new SalesPersonAnalyseSalesBaseFilterRibbonView(this);
                }

                return this._primaryFilterView;
            }
        }

        /// <summary>
        /// Created on first access and then kept, so card filters set in GetDataModels stay in
        /// place for later calls.
        /// </summary>
        public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._analyseSaleFilterProperties == null)
                {
                    this._analyseSaleFilterProperties = new SalesPersonAnalyseSalesFYComparisonFilterProperties();
                }

                return this._analyseSaleFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._AdditionalFiltersView == null)
                {
                    this._AdditionalFiltersView = new AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesFYComparisonDataModel>(this);
                }

                return this._AdditionalFiltersView;
            }
        }

        /// <summary>
        /// Both label lookups pass the fixed first argument 4 together with the caller's index.
        /// </summary>
        public string GetCustomListTitle(int customListIndex)
        {
            return RFDataViewModelFactory.GetCustomLabel(4, customListIndex).ListName;
        }

        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(4, fieldIndex);
        }
    }
}
