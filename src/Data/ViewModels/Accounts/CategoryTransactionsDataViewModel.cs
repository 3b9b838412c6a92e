/*
 * Supplies the category transactions report: it turns ribbon and date selections into report
 * parameters, loads rows through RFDataViewModelFactory and narrows them with a predicate built
 * from the filter properties. GetDataModels falls back to GetDataParameters when either date is
 * missing. It then copies any additional-filter keys from the parameters into the shared
 * CategoryTransactionsFilterProperties, so one object feeds both the query's category list and
 * BuildFilters. The date filter, ribbon, additional-filters window and filter properties are each
 * created on first read and then reused. The consolidated flag changes both the predicate and the
 * default sort.
 */
#region Allusings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Enums;
#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class CategoryTransactionsDataViewModel : ReportDataViewModel<RFCategoryTransactionsDataModel>
    {
        /// <summary>
        /// The same key is used to write the flag in GetDataParameters and to read it in
        /// GetDataModels and GetDefaultSorting, which keeps the three in step.
        /// </summary>
        public const string ParamKey_Consolidated = "CONSOLIDATED";

        public decimal TotalDebit { get; private set; }
        public decimal TotalCredit { get; private set; }

        public int InitialSource { get; private set; }

        public CategoryTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool flag = PresumeReportIsSampling;
        }

        /// <summary>
        /// Writes the current UI state into DataParameters and returns that same collection. The
        /// ribbon casts hold because PrimaryFiltersRibbonView always creates a
        /// CategoryTransactionsFilterRibbonView. Reading DateRangeFilter may create the date filter
        /// on first use.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {

            this.SetReportParameter("FROMDATE", DateRangeFilter.From);
            this.SetReportParameter("TODATE", DateRangeFilter.To);
            this.SetReportParameter("PERIOD", ((CategoryTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option);
            this.SetReportParameter("SOURCEJOURNAL", ((CategoryTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal);
            this.SetReportParameter(ParamKey_Consolidated, ((CategoryTransactionsFilterRibbonView)PrimaryFiltersRibbonView).IsConsolidated);

            return DataParameters;
        }

        /// <summary>
        /// When the caller passes no parameters or lacks either date, the parameters are rebuilt
        /// from the UI first. Missing dates still fall back to the first day of the current month
        /// and to today. Additional-filter keys overwrite the matching filter group fields before
        /// the factory call, and the category selection is passed to the query.
        /// </summary>
        protected override ObservableCollection<RFCategoryTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = GetReportParameter<DateTime>("TODATE", VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient());

            var period = GetReportParameter<Period13Options>("PERIOD");
            int? sourceJournal = GetReportParameter<int>("SOURCEJOURNAL");

            // Each key is optional, so an absent key leaves the current filter value as it was.
            // The 'as string' read turns a non-string value into null, while the direct casts
            // below throw InvalidCastException on a value of another type, such as a boxed int
            // under AmountFromFilter.
            if (dataParameters.ContainsKey("IdFromFilter"))
            {
                FilterProperties.CategoryFilterGroup.IDFromFilter = dataParameters["IdFromFilter"] as string;
            }
            if (dataParameters.ContainsKey("IdToFilter"))
            {
                FilterProperties.CategoryFilterGroup.IDToFilter = (string)dataParameters["IdToFilter"];
            }
            if (dataParameters.ContainsKey("AmountFromFilter"))
            {
                FilterProperties.CategoryFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            }
            if (dataParameters.ContainsKey("AmountToFilter"))
            {
                FilterProperties.CategoryFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            }
            if (dataParameters.ContainsKey("MemoPayee"))
            {
                FilterProperties.CategoryFilterGroup.Memo_PayeeFilter = (string)dataParameters["MemoPayee"];
            }
            // A value that is not an IEnumerable<int> becomes null here, which clears the category
            // selection instead of keeping the previous one.
            if (dataParameters.ContainsKey("CategoryID"))
            {
                FilterProperties.SelectedCategory = dataParameters["CategoryID"] as IEnumerable<int>;
            }

            bool isConsolidated = GetReportParameter<bool>(ParamKey_Consolidated);

            // The selected categories go to the query here, and BuildFilters applies them again as
            // a predicate when the report is not consolidated.
            return new ObservableCollection<RFCategoryTransactionsDataModel>(
                RFDataViewModelFactory.GetCategoryTransactionsViewModels(fromDate, toDate, period, sourceJournal, isConsolidated, FilterProperties.SelectedCategory)
                );
        }

        #region Subviews

        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        private ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once, so later changes to FROMDATE or TODATE do not reinitialise an
                // existing filter. With no stored dates, a run in the middle of a month starts the
                // range at the first of that month and ends it today.
                if (_DateRangeFilter == null)
                {


                    DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    DateTime toDate = GetReportParameter<DateTime>("TODATE", VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient());

                    // An empty restriction list means no DateRestrictionType limits this report's
                    // range.
                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                    _DateRangeFilter = new ReportDateRangeFilter(this) {
                        DateRestrictions = restrictions
                    };

                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }

                return _DateRangeFilter;
            }
        }

        public DateTime? StartDate => DateRangeFilter.From;

        public DateTime? EndDate => DateRangeFilter.To;

        /// <summary>
        /// This uses an as-cast followed by member access, so it relies on the ribbon being the
        /// category transactions ribbon, which the lazy getter below provides.
        /// </summary>
        public Period13Options P13Option => (PrimaryFiltersRibbonView as CategoryTransactionsFilterRibbonView).SelectedPeriod13Option;


        #endregion

        #region Initialization and helper methods

        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection sorting = new SortDescriptionCollection();

            //consolidated option doesnt have category number
            if (GetReportParameter<bool>(ParamKey_Consolidated) == false)
            {
                sorting.Add(new SortDescription("CategoryTransactionsGroup.CategoryNumber", ListSortDirection.Ascending));
            }

            // Within one date, rows are ordered by journal type and then by event id.
            sorting.Add(new SortDescription("DateOccurred", ListSortDirection.Ascending));
            sorting.Add(new SortDescription("JournalType", ListSortDirection.Ascending));
            sorting.Add(new SortDescription("EventId", ListSortDirection.Ascending));

            return sorting;
        }

        private IRibbonControl _ribbonFilter;

        /// <summary>
        /// Created on first read and reused, so the casts in GetDataParameters and P13Option always
        /// see a CategoryTransactionsFilterRibbonView.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_ribbonFilter == null)
                {
                    _ribbonFilter = new CategoryTransactionsFilterRibbonView(this);
                }
                return _ribbonFilter;
            }
        }

        #endregion

        #region More filters Methods and properties

        CategoryTransactionsAdditionalFiltersViewModel _additionalFilters;

        /// <summary>
        /// The same window view model is returned on every request after the first.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                {
                    _additionalFilters = new CategoryTransactionsAdditionalFiltersViewModel(this);
                }
                return _additionalFilters;
            }
        }

        CategoryTransactionsFilterProperties _filterProps;

        /// <summary>
        /// Created once and kept for the life of this view model. GetDataModels writes into it and
        /// BuildFilters reads from it, so both work on the same values.
        /// </summary>
        public CategoryTransactionsFilterProperties FilterProperties
        {
            get
            {
                if (_filterProps == null)
                {
                    _filterProps = new CategoryTransactionsFilterProperties(this);
                }

                return _filterProps;
            }
        }
        #endregion

        /// <summary>
        /// Exposes the same instance to the base class under its generic type.
        /// </summary>
        public override ReportFilterProperties<RFCategoryTransactionsDataModel> BaseFilterProperties => FilterProperties;

    }

    /// <summary>
    /// Holds the report's filter state. The back reference to the data view model is NonSerialized,
    /// so it is not written out and is null on a deserialized copy.
    /// </summary>
    [Serializable]
    public class CategoryTransactionsFilterProperties : ReportFilterProperties<RFCategoryTransactionsDataModel>
    {
        [NonSerialized]
        private CategoryTransactionsDataViewModel DataViewModel;

        public CategoryTransactionsFilterProperties(CategoryTransactionsDataViewModel dataViewModel)
        {
            DataViewModel = dataViewModel;
        }

        #region ReportFilterProperties implementation

        /// <summary>
        /// SourceJournal 6 and Period13Options.None match the values that HasFilters treats as no
        /// filter.
        /// </summary>
        public override void ResetFilters()
        {
            SourceJournal = 6;
            SelectedPeriod13Option = Period13Options.None;
            SelectedCategory = null;
            IsConsolidated = false;
            CategoryFilterGroup.Reset();
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one condition for each filter that has a
        /// value, so with nothing set every row passes. The lambdas read CategoryFilterGroup when
        /// they are evaluated, not when they are built.
        /// </summary>
        protected override Expression<Func<RFCategoryTransactionsDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFCategoryTransactionsDataModel, bool>> retValue = PredicateBuilder.True<RFCategoryTransactionsDataModel>();

            //If selected category and not consolidated
            if (SelectedCategory != null && !IsConsolidated)
                retValue = PredicateBuilder.And(retValue, c => SelectedCategory.Contains(c.CategoryId));


            if (CategoryFilterGroup != null)
            {
                // This runs before any group condition is added. The ID conditions below are added
                // only when IDComparerFrom or IDComparerTo is non-null.
                CategoryFilterGroup.SearchEntityIds();

                // The match is a case-insensitive substring test, done by calling ToUpper on both
                // sides. Rows with a null or empty memo are dropped whenever this filter is set.
                if (!string.IsNullOrEmpty(CategoryFilterGroup.Memo_PayeeFilter))
                {
                    retValue = PredicateBuilder.And(retValue, c => !string.IsNullOrEmpty(c.Memo) && c.Memo.ToUpper().Contains(CategoryFilterGroup.Memo_PayeeFilter.ToUpper()));
                }

                // Each ID bound needs both the entered text and its comparer, and is skipped if
                // either is null. The row's EventId goes to the comparer's CompareTo, and the sign
                // of the result decides whether the row is kept.
                if (CategoryFilterGroup.IDFromFilter != null && CategoryFilterGroup.IDComparerFrom != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => CategoryFilterGroup.IDComparerFrom.CompareTo(c.EventId) >= 0);
                }

                if (CategoryFilterGroup.IDToFilter != null && CategoryFilterGroup.IDComparerTo != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => CategoryFilterGroup.IDComparerTo.CompareTo(c.EventId) <= 0);
                }

                // A zero bound is ignored, so an AmountFromFilter of 0 still keeps rows with
                // negative amounts. HasFilters counts a zero bound as a filter because it checks
                // only for null.
                if (CategoryFilterGroup.AmountFromFilter != null && CategoryFilterGroup.AmountFromFilter != 0m)
                {
                    retValue = PredicateBuilder.And(retValue, c => c.Amount >= CategoryFilterGroup.AmountFromFilter);
                }
                if (CategoryFilterGroup.AmountToFilter != null && CategoryFilterGroup.AmountToFilter != 0m)
                {
                    retValue = PredicateBuilder.And(retValue, c => c.Amount <= CategoryFilterGroup.AmountToFilter);
                }
                // Both session bounds are inclusive.
                if (CategoryFilterGroup.SessionFromFilter != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => c.SessionDate >= CategoryFilterGroup.SessionFromFilter);
                }
                if (CategoryFilterGroup.SessionToFilter != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => c.SessionDate <= CategoryFilterGroup.SessionToFilter);
                }
                if (CategoryFilterGroup.Identifier != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => TimeBillingHelper.IsMatchIdentifier(CategoryFilterGroup.Identifier, c.Identifier));
                }

                // An empty jobs list adds no condition. The currency and user lists are checked
                // only for null, so an empty one adds a condition that no row satisfies.
                if (CategoryFilterGroup.JobsFilter != null && Enumerable.Count(CategoryFilterGroup.JobsFilter) > 0)
                {
                    retValue = PredicateBuilder.And(retValue, c => Enumerable.Contains(CategoryFilterGroup.JobsFilter, c.JobId));
                }
                if (CategoryFilterGroup.CurrenciesFilter != null)
                {
                    // A row without a foreign currency is matched as currency id 0, so it passes
                    // only if 0 is in the list.
                    retValue = PredicateBuilder.And(retValue, c => Enumerable.Contains(CategoryFilterGroup.CurrenciesFilter, c.ForeignCurrencyId.HasValue ? c.ForeignCurrencyId.Value : 0));
                }
                if (CategoryFilterGroup.UserIDFilter != null)
                {
                    retValue = PredicateBuilder.And(retValue, c => Enumerable.Contains(CategoryFilterGroup.UserIDFilter, c.UserId));
                }
            }  

            return retValue; 
        }

        /// <summary>
        /// True when any primary or additional filter differs from its default. A SourceJournal of
        /// null or 6 counts as unfiltered, and Period13Options.Include counts as unfiltered just
        /// like None.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return (SourceJournal.HasValue && SourceJournal != 6) || (SelectedPeriod13Option != Period13Options.None && SelectedPeriod13Option != Period13Options.Include) ||
                 CategoryFilterGroup.AmountFromFilter != null || CategoryFilterGroup.AmountToFilter != null ||
                 CategoryFilterGroup.IDFromFilter != null || CategoryFilterGroup.IDToFilter != null ||
                 CategoryFilterGroup.SessionFromFilter != null || CategoryFilterGroup.SessionToFilter != null ||
                 CategoryFilterGroup.Memo_PayeeFilter != null ||
                 CategoryFilterGroup.Identifier != null ||
                 CategoryFilterGroup.JobsFilter != null ||
                  IsConsolidated ||
                  CategoryFilterGroup.CurrenciesFilter != null ||
                  CategoryFilterGroup.UserIDFilter != null;
                
            }
        }
        #endregion

        [ReportFilterProperty(ReportFilterType.Primary)]
        public int? SourceJournal { get; set; }


        [ReportFilterProperty(ReportFilterType.Primary)]
        public Period13Options SelectedPeriod13Option { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> SelectedCategory { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IsConsolidated { get; set; }

        private CategoryTransactionsFilterGroup _categoryFilterGroup;
        [ReportFilterProperty(ReportFilterType.Additional)]
        public CategoryTransactionsFilterGroup CategoryFilterGroup
        {
            get
            {
                // Created on first read, so the getter never returns null.
                if (_categoryFilterGroup == null)
                {
                    _categoryFilterGroup = new CategoryTransactionsFilterGroup();
                }

                return _categoryFilterGroup;
            }
        }
    }
}
