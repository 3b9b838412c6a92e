/*
 * View model for the categories activity summary report: it keeps the report's from and to dates
 * and creates on first use the primary ribbon filters, the additional filters window, the date
 * range picker and the filter properties, each once per instance. GetDataModels gathers the dates,
 * the ribbon's period 13 option and the values from the filter properties. It passes them all to
 * RFDataViewModelFactory.GetCategoriesActivitySummary and records whether any returned row carries
 * the P13 flag. GetDataParameters rebuilds the date parameters from the picker when the caller
 * supplies none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesActivitySummaryDataViewModel : ReportDataViewModel<RFCategoriesActivitySummaryDataModel>
    {
        /// <summary>
        /// Recomputed on every GetDataModels call; an empty result sets it back to false.
        /// </summary>
        public bool Has13PeriodTransaction = false;
        /// <summary>
        /// Set only in the constructor, and only to whether the incoming parameters also hold
        /// "ReportSamplingOptimizerKey" alongside both date keys.
        /// </summary>
        private bool _isCustomReportLoading = false;
        private IRibbonControl _primaryFiltersView;
        private IReportAdditionalFiltersView _additionalFilters;
        private ReportDateRangeFilter _DateRangeFilter;
        private CategoriesActivitySummaryFilterProperties _categoriesActivitySummaryFilterProperties;
        /// <summary>
        /// Defaults are the first day of the current month and today, both in client time; the
        /// constructor and every GetDataModels call overwrite them from the report parameters.
        /// </summary>
        DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        DateTime toDate = DateUtility.TodayForClient();

        public CategoriesActivitySummaryDataViewModel(RFDataParameterCollection dataParameters)
        : base(dataParameters) 
        {
            // When the base class presumes the report is sampling, the date parameters are never
            // read, so the month-start and today defaults stay in place.
            if (PresumeReportIsSampling) { return; }

            // Both date keys must be present; a collection with only one of them leaves both
            // defaults untouched.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                this.fromDate = this.GetReportParameter<DateTime>("FROMDATE");
                this.toDate = this.GetReportParameter<DateTime>("TODATE");
                this._isCustomReportLoading = dataParameters.ContainsKey("ReportSamplingOptimizerKey");
            }
        }

        protected override ObservableCollection<RFCategoriesActivitySummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date key is missing, a fresh collection is built from the date picker's
            // current selections.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            this.fromDate = this.GetReportParameter<DateTime>("FROMDATE");
            this.toDate = this.GetReportParameter<DateTime>("TODATE");

            // These defaults apply when the filter properties object has never been created,
            // because the field is read directly instead of through FilterPropertyProvider; a
            // newly created properties object would carry SourceJournal 6 instead of null.
            TransactionMode txnMode = TransactionMode.All;
            IEnumerable<int> accountFilters = null;
            int? sourceJournal = null;

            // The cast holds because this class's PrimaryFiltersRibbonView getter only ever
            // creates a CategoriesActivitySummaryFilterRibbonView, and reading it here creates the
            // ribbon if no one has yet.
            Period13Options period13de = ((CategoriesActivitySummaryFilterRibbonView)this.PrimaryFiltersRibbonView).Period13Option;

            if (this._categoriesActivitySummaryFilterProperties != null)
            {
                txnMode = this._categoriesActivitySummaryFilterProperties.SelectedTxnType;
                accountFilters = this._categoriesActivitySummaryFilterProperties.AccountFilters;
                sourceJournal = this._categoriesActivitySummaryFilterProperties.SourceJournal;
            }

            decimal? amountFrom = null;
            decimal? amountTo = null;
            string idFrom = null;
            string idTo = null;
            string memo_Payee = null;
            DateTime? sessionFrom = null;
            DateTime? sessionTo = null;
            IEnumerable<int> jobsFilter = null;
            IEnumerable<int> CardsFilter = null;
            IEnumerable<int> TaxCodesFilter = null;

            if (this._categoriesActivitySummaryFilterProperties != null)
            {
                // The category id list is passed as the last argument of the factory call, in the
                // slot named TaxCodesFilter.
                TaxCodesFilter = this._categoriesActivitySummaryFilterProperties.CategoriesFilters;
                if (this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup != null)
                {
                    // A missing amount bound is sent as 0, not null; for example AmountFromFilter
                    // null with AmountToFilter 500 sends amountFrom 0 and amountTo 500.
                    amountFrom = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.AmountFromFilter ?? 0;
                    amountTo = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.AmountToFilter ?? 0;
                    idFrom = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.IDFromFilter;
                    idTo = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.IDToFilter;
                    jobsFilter = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.JobsFilter;
                    CardsFilter = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.CardsFilter;
                    memo_Payee = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.Memo_PayeeFilter;
                    // Session dates are passed when either a start or an end date is set.
                    if (this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.SessionFromFilter != null
                        || this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.SessionToFilter != null)
                    {
                        sessionFrom = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.SessionFromFilter;
                        sessionTo = this._categoriesActivitySummaryFilterProperties.CategoriesActivitySummaryFilterGroup.SessionToFilter;
                    }
                }
            }

            // The transaction mode goes to the factory as its integer value, and the returned
            // sequence is copied into an ObservableCollection for the report grid.
            ObservableCollection<RFCategoriesActivitySummaryDataModel> rFCategoriesActivity = new ObservableCollection<RFCategoriesActivitySummaryDataModel>(
                RFDataViewModelFactory.GetCategoriesActivitySummary(fromDate, toDate, period13de, (int)txnMode, jobsFilter, accountFilters, CardsFilter, sourceJournal,
                 amountFrom, amountTo, idFrom, idTo, memo_Payee, sessionFrom, sessionTo, TaxCodesFilter));
            // Any stops at the first row with IsP13FlagOn.
            this.Has13PeriodTransaction = rFCategoriesActivity.Any(a => a.IsP13FlagOn);
            return rFCategoriesActivity;
        }

        /// <summary>
        /// Reading DateRangeFilter creates and initialises the picker on first use; a picker with
        /// no selection puts a null value under its key.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            DateTime? from = DateRangeFilter.dtpFromDate.SelectedDate;
            DateTime? to = DateRangeFilter.dtpToDate.SelectedDate;

            RFDataParameterCollection dataParameters = new RFDataParameterCollection();
            dataParameters.Add("FROMDATE", from);
            dataParameters.Add("TODATE", to);

            return dataParameters;
        }

        /// <summary>
        /// The names must match property names on RFCategoriesActivitySummaryDataModel, since
        /// SortDescription binds by string: rows are ordered by account type, then account number,
        /// then category number, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("AccountType", ListSortDirection.Ascending),
                new SortDescription("AccountNumber", ListSortDirection.Ascending),
                new SortDescription("CategoryNumber", ListSortDirection.Ascending)
            };

        }

        /// <summary>
        /// Created once and given this view model, so it shares the filter properties the data load
        /// reads.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFiltersView == null)
                    this._primaryFiltersView = new CategoriesActivitySummaryFilterRibbonView(this);
                return this._primaryFiltersView;
            }
        }

        /// <summary>
        /// The window view model receives this instance and maps its inputs onto
        /// FilterPropertyProvider's filter group.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._additionalFilters == null)
                    this._additionalFilters = new CategoriesActivitySummaryAdditionalFiltersViewModel(this);
                return this._additionalFilters;
            }
        }
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }
        /// <summary>
        /// On first access the initial range comes from the FROMDATE and TODATE parameters, falling
        /// back to month start and today. The FiscalYearStart restriction is assigned before
        /// InitialiseDateRanges so it is in place when the range is set up, and the sampling flag
        /// is passed on.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (this._DateRangeFilter == null)
                {
                    DateTime? fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    DateTime? toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.FiscalYearStart);

                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.DateRestrictions = dateRestrictions;
                    this._DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return this._DateRangeFilter;
            }
        }

        #region IReportDataViewModel implementation
        /// <summary>
        /// Exposes the same lazily created instance as FilterPropertyProvider, so the base class
        /// and this class read and write one set of filters.
        /// </summary>
        public override ReportFilterProperties<RFCategoriesActivitySummaryDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        /// <summary>
        /// The properties' constructor runs ResetFilters, so the first access always yields the
        /// default filter values.
        /// </summary>
        public CategoriesActivitySummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._categoriesActivitySummaryFilterProperties == null)
                    this._categoriesActivitySummaryFilterProperties = new CategoriesActivitySummaryFilterProperties();
                return this._categoriesActivitySummaryFilterProperties;
            }
        }
        #endregion
    }
}
