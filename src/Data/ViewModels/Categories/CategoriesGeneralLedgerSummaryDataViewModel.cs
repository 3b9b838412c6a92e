/*
 * Loads and presents the rows of the categories general ledger summary report. GetDataModels
 * gathers the report dates, the 13th-period option from the primary ribbon, the ribbon-level
 * filter properties and the fields of their filter group, and passes them in one call to
 * RFDataViewModelFactory.GetCategoriesGeneralLedgerSummary. The ribbon view, the
 * additional-filters window, the date range filter and the filter properties are each created
 * lazily on first access and then reused. The filter windows receive this view model, so they edit
 * the same filter properties that GetDataModels reads. Once any sort is applied, category number
 * is kept among the sort keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Microsoft.Windows.Controls.Ribbon;

using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesGeneralLedgerSummaryDataViewModel : ReportDataViewModel<RFCategoriesGeneralLedgerSummaryDataModel>
    {
        DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        DateTime toDate = DateUtility.TodayForClient();
        /// <summary>
        /// Set by GetDataModels after each load; true when at least one loaded row has IsP13FlagOn.
        /// </summary>
        public bool Has13PeriodTransaction;
        
        /// <summary>
        /// True only when the constructor found FROMDATE, TODATE and ReportSamplingOptimizerKey in
        /// the parameters.
        /// </summary>
        bool _isCustomReportLoading = false;

        public CategoriesGeneralLedgerSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // When the report is presumed to be sampling, the parameter check is skipped and
            // _isCustomReportLoading stays false.
            if (PresumeReportIsSampling)
            {
                return;
            }

            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                _isCustomReportLoading = dataParameters.ContainsKey("ReportSamplingOptimizerKey");
            }
        }

        protected override ObservableCollection<RFCategoriesGeneralLedgerSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Missing dates fall back to GetDataParameters, which writes FROMDATE and TODATE from
            // the date range filter. The dates are then read through GetReportParameter, which
            // defaults to the first day of the current month and today.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            TransactionMode txnType = TransactionMode.All;
            IEnumerable<int> categoriesFilters = null;
            IEnumerable<int> accountFilters = null;
            IEnumerable<int> cardsFilter = null;
            int? sourceJournal = null;
            // The cast holds because the PrimaryFiltersRibbonView getter here creates a
            // CategoriesGeneralLedgerSummaryFilterRibbonView. Reading it also creates that ribbon
            // if it does not exist yet.
            Period13Options period13Option = ((CategoriesGeneralLedgerSummaryFilterRibbonView)PrimaryFiltersRibbonView).Period13Option;

            // The backing field is read directly. If FilterPropertyProvider has never been
            // accessed, the defaults above are sent: all transaction types, and no category,
            // account, card or source journal filter.
            if (_categoriesGeneralLedgerSummaryFilterProperties != null)
            {
                txnType = _categoriesGeneralLedgerSummaryFilterProperties.SelectedTxnType;
                categoriesFilters = _categoriesGeneralLedgerSummaryFilterProperties.CategoriesFilters;
                accountFilters = _categoriesGeneralLedgerSummaryFilterProperties.AccountFilters;
                sourceJournal = _categoriesGeneralLedgerSummaryFilterProperties.SourceJournal;
            }

            decimal? amountFrom = null;
            decimal? amountTo = null;
            string idFrom = null;
            string idTo = null;
            string memoPayee = null;
            DateTime? sessionFrom = null;
            DateTime? sessionTo = null;
            IEnumerable<int> jobsFilter = null;

            if (_categoriesGeneralLedgerSummaryFilterProperties != null && _categoriesGeneralLedgerSummaryFilterProperties.CategoriesGeneralLedgerSummaryFilterGroup != null)
            {
                CategoriesGeneralLedgerSummaryFilterGroup filterGroup = _categoriesGeneralLedgerSummaryFilterProperties.CategoriesGeneralLedgerSummaryFilterGroup;

                // The upper amount is passed only together with a lower one. With AmountFrom null
                // and AmountTo 500, both bounds go as null. With AmountFrom 100 and AmountTo null,
                // 100 is sent with no upper bound.
                if (filterGroup.AmountFromFilter.HasValue)
                {
                    amountFrom = filterGroup.AmountFromFilter.Value;
                    amountTo = filterGroup.AmountToFilter;
                }

                idFrom = filterGroup.IDFromFilter;
                idTo = filterGroup.IDToFilter;
                jobsFilter = filterGroup.JobsFilter;
                cardsFilter = filterGroup.CardsFilter;
                memoPayee = filterGroup.Memo_PayeeFilter;

                // Session dates are passed when either a start or an end date is set.
                if (filterGroup.SessionFromFilter.HasValue || filterGroup.SessionToFilter.HasValue)
                {
                    sessionFrom = filterGroup.SessionFromFilter;
                    sessionTo = filterGroup.SessionToFilter;
                }
            }

            // All sixteen arguments are positional, so any change to the factory method's
            // parameter order must be mirrored here.
            ObservableCollection<RFCategoriesGeneralLedgerSummaryDataModel> dataModels = new ObservableCollection<RFCategoriesGeneralLedgerSummaryDataModel>(
                RFDataViewModelFactory.GetCategoriesGeneralLedgerSummary(fromDate, toDate, period13Option, (int)txnType, categoriesFilters, accountFilters, cardsFilter, sourceJournal,
                    amountFrom, amountTo, idFrom, idTo, memoPayee, sessionFrom, sessionTo, jobsFilter));

            // Evaluated over the whole returned collection, before any view-level filtering or
            // sorting.
            Has13PeriodTransaction = dataModels.Any(d => d.IsP13FlagOn);

            return dataModels;
        }

        /// <summary>
        /// Copies the date range filter's current From and To into the report parameters before
        /// returning them, so the returned parameters carry the dates now shown in the filter.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", this.DateRangeFilter.From);
            SetReportParameter("TODATE", this.DateRangeFilter.To);

            return base.DataParameters;
        }

        /// <summary>
        /// Rows start ordered by category and then by account; OnSorting keeps category as a sort
        /// key when the user re-sorts.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                {
                    new SortDescription("CategoryNumber", ListSortDirection.Ascending),
                    new SortDescription("DisplayAccountNumber", ListSortDirection.Ascending),
                };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // A sort without CategoryNumber gets it inserted first, so sorting by Amount
                // becomes CategoryNumber then Amount. An existing CategoryNumber key stays where
                // it is, and an empty sort list is left empty.
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CategoryNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CategoryNumber", ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// Created on first access and cached, so GetDataModels and the UI read the same ribbon and
        /// Period13Option.
        /// </summary>
        IRibbonControl _primaryFiltersView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFiltersView == null)
                {
                    _primaryFiltersView = new CategoriesGeneralLedgerSummaryFilterRibbonView(this);
                }

                return _primaryFiltersView;
            }
        }

        /// <summary>
        /// Created once and given this view model, so the window edits the filter group held by
        /// FilterPropertyProvider.
        /// </summary>
        private VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView _additionalFilters;
        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                {
                    _additionalFilters = new CategoriesGeneralLedgerSummaryAdditionalFiltersViewModel(this);
                }

                return _additionalFilters;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        private ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built on first access with dates from the report parameters, or else from the
                // first day of the current month through today, with a FinancialYear date
                // restriction. Later parameter changes do not rebuild it.
                if (_DateRangeFilter == null)
                {
                    DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.FinancialYear);

                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.DateRestrictions = dateRestrictions;
                    this._DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }

                return this._DateRangeFilter;
            }
        }

        /// <summary>
        /// Shared by the ribbon, the additional-filters window and GetDataModels; stays null until
        /// FilterPropertyProvider or BaseFilterProperties is read.
        /// </summary>
        private CategoriesGeneralLedgerSummaryFilterProperties _categoriesGeneralLedgerSummaryFilterProperties;
        
        /// <summary>
        /// Hands the base class the same lazily created instance that FilterPropertyProvider
        /// returns.
        /// </summary>
        public override ReportFilterProperties<RFCategoriesGeneralLedgerSummaryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public CategoriesGeneralLedgerSummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_categoriesGeneralLedgerSummaryFilterProperties == null)
                {
                    _categoriesGeneralLedgerSummaryFilterProperties = new CategoriesGeneralLedgerSummaryFilterProperties();
                }

                return _categoriesGeneralLedgerSummaryFilterProperties;
            }
        }
    }
}
