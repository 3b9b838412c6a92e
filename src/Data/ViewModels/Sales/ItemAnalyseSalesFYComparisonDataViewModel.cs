/*
 * Produces the data for a sales report that compares a chosen date range with the same range moved
 * into the current financial year. The fiscal period filter supplies the selected range, and the
 * "this year" range is derived from it by shifting each end by a whole number of years.
 * GetDataParameters packs both ranges under four keys. GetDataModels reads them back, rebuilding
 * them from the filter when any key is missing, and asks the factory for the rows. The ribbon
 * filter views are built lazily on first access and then reused.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.I18N.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Utilities;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ItemAnalyseSalesFYComparisonDataViewModel : ItemAnalyseSalesBaseDataViewModel<RFItemAnalyseSalesFYComparisonDataModel>
    {
        /// <summary>
        /// The SELECTED keys hold the range picked in the filter; the THISYEAR keys hold that range
        /// moved into the current financial year.
        /// </summary>
        public const string ParamKey_SELECTED_FROMDATE = "SELECTED_FROMDATE";
        public const string ParamKey_SELECTED_TODATE = "SELECTED_TODATE";
        public const string ParamKey_THISYEAR_FROMDATE = "THISYEAR_FROMDATE";
        public const string ParamKey_THISYEAR_TODATE = "THISYEAR_TODATE";

        # region Variables
        /// <summary>
        /// Overwritten on every GetDataModels call, so it holds the rows from the most recent load.
        /// </summary>
        public IEnumerable<RFItemAnalyseSalesFYComparisonDataModel> ItemAnalyseSalesDataModels;
        private ReportFiscalPeriodRangeFilter _DateFilter;
        /// <summary>
        /// These are only seeds for the date filter: they are read once, when DateFilter first
        /// builds it, and later changes to them have no effect.
        /// </summary>
        private DateTime fromDate = DateUtility.TodayForClient();
        private DateTime toDate = DateUtility.TodayForClient();
        private ItemAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        private IItemAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
        private ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesFYComparisonDataModel> _AdditionalFiltersView;
        # endregion

        #region Constructor
        public ItemAnalyseSalesFYComparisonDataViewModel(VALNEVIK.Huxley.RF.API.Core.Models.IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // A sampling report keeps today's date as both ends and ignores any passed parameters.
            if (base.PresumeReportIsSampling == true) { return; }

            // Both keys must be present, otherwise neither is read and the range stays at today.
            if (dataParameters != null && dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) && dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
            {
                fromDate = GetReportParameter<DateTime>(ParamKey_SELECTED_FROMDATE);
                toDate = GetReportParameter<DateTime>(ParamKey_SELECTED_TODATE);
            }
        }
        #endregion

        #region BaseDataViewModel Members
        protected override ObservableCollection<RFItemAnalyseSalesFYComparisonDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If any one of the four keys is missing, the whole collection is replaced from the
            // current filter state, so supplied values are never mixed with derived ones.
            if (dataParameters == null || dataParameters.ContainsKey(ParamKey_THISYEAR_FROMDATE) == false || dataParameters.ContainsKey(ParamKey_THISYEAR_TODATE) == false ||
               dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) == false || dataParameters.ContainsKey(ParamKey_SELECTED_TODATE) == false)
            {
                dataParameters = GetDataParameters();
            }

            // The direct casts need every value to be a boxed DateTime; any other type throws
            // here.
            var _thisYearFromDt = (DateTime)dataParameters[ParamKey_THISYEAR_FROMDATE];
            var _thisYearEndDt = (DateTime)dataParameters[ParamKey_THISYEAR_TODATE];
            var _selectedFromDt = (DateTime)dataParameters[ParamKey_SELECTED_FROMDATE];
            var _selectedEndDt = (DateTime)dataParameters[ParamKey_SELECTED_TODATE];

            ItemAnalyseSalesDataModels = RFDataViewModelFactory.GetItemAnalyseSalesFYComparisonViewModels(_thisYearFromDt, _thisYearEndDt, _selectedFromDt, _selectedEndDt);
            return new ObservableCollection<RFItemAnalyseSalesFYComparisonDataModel>(ItemAnalyseSalesDataModels);
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            var parameters = new RFDataParameterCollection();
            parameters.Add(ParamKey_THISYEAR_FROMDATE, ThisYearStartDate);
            parameters.Add(ParamKey_THISYEAR_TODATE, ThisYearEndDate);
            parameters.Add(ParamKey_SELECTED_FROMDATE, SelectedStartDate);
            parameters.Add(ParamKey_SELECTED_TODATE, SelectedEndDate);
            return parameters;
        }
        #endregion
        #region Filter related members

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    // Limits the filter to completed financial years and the query period.
                    IList<DateRestrictionType> list = new System.Collections.Generic.List<DateRestrictionType>();
                    list.Add(DateRestrictionType.CompletedFinancialYears);
                    list.Add(DateRestrictionType.QueryPeriod);

                    // The sampling flag is passed through, so a sampling report gets a filter that
                    // starts at today.
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, false, fromDate, toDate, PresumeReportIsSampling, true);
                    _DateFilter.DateRestrictions = list;
                    _DateFilter.OverridedFinacialYearText = "This Year vs.";
                }

                return _DateFilter;
            }
        }

        public DateTime ThisYearStartDate
        {
            get
            {
                // Moves the date forward by the gap between its fiscal year and the current one;
                // for example, a start three financial years back gets AddYears(3). A 29 February
                // moved into a non-leap year becomes 28 February.
                var _difference = RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(SelectedStartDate);
                return SelectedStartDate.AddYears(_difference);
            }
        }
        public DateTime ThisYearEndDate
        {
            get
            {
                // Computed apart from the start, so a range that crosses a fiscal year boundary
                // shifts each end by its own difference.
                var _differece = RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(SelectedEndDate);
                return SelectedEndDate.AddYears(_differece);
            }
        }
        public DateTime SelectedStartDate
        {
            get { return DateFilter.From; }
        }
        public DateTime SelectedEndDate
        {
            get { return DateFilter.To; }
        }
        public int SelectedFinancialYear
        {
            get { return DateFilter.SelectedFinancialYear; }
        }
        /// <summary>
        /// Built once and cached, so the same ribbon instance is returned on every access.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ItemAnalyseSalesBaseFilterRibbonView(this);
                }

                return _primaryFilterView;
            }

        }
        /// <summary>
        /// Created once per view model and then reused for every later access.
        /// </summary>
        public override IItemAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analyseSaleFilterProperties == null)
                {
                    _analyseSaleFilterProperties = new ItemAnalyseSalesFYComparisonFilterProperties();
                }

                return _analyseSaleFilterProperties;
            }
        }

        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesFYComparisonDataModel>(this);
                }

                return _AdditionalFiltersView;
            }
        }
        #endregion
    }
}
