/*
 * Holds the report's own filters (display option, source journal, category and account lists) and
 * the shared filter group, and turns them into one predicate over activity detail rows. The
 * constructor resets every filter to its default, HasFilters reports whether any of them differs
 * from that default, and BuildFilters ANDs a clause onto an always-true start for each filter that
 * is set. Each lambda captures this, so filter values are read when the predicate is evaluated,
 * not when it is built.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

    #endregion Using Directives

    /// <summary>
    /// The categories activity detail filter properties.
    /// </summary>
    [Serializable]
    public class CategoriesActivityDetailFilterProperties : ReportFilterProperties<RFCategoriesActivityDetailDataModel>
    {
        #region Fields

        /// <summary>
        /// The categories activity detail filter group.
        /// </summary>
        private CategoriesActivityDetailFilterGroup _categoriesActivityDetailFilterGroup;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesActivityDetailFilterProperties"/> class.
        /// </summary>
        public CategoriesActivityDetailFilterProperties()
        {
            // ResetFilters reads the CategoriesActivityDetailFilterGroup property, so after
            // construction the lazily created group always exists.
            this.ResetFilters();
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether has filters.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // True when the base reports filters or any value differs from what ResetFilters
                // sets. The ID bounds count only when non-empty, while the other group values
                // count whenever they are non-null, so an empty list or an empty memo string still
                // counts as a filter here.
                return base.HasFilters || this.DisplayTransaction != Period13Options.DisplayAsIs
                       || this.SourceJournal != SourceJournalTypes.All || this.CategoriesFilters != null
                       || this.AccountFilters != null || !string.IsNullOrEmpty(this.CategoriesActivityDetailFilterGroup.IDToFilter)
                       || !string.IsNullOrEmpty(this.CategoriesActivityDetailFilterGroup.IDFromFilter)
                       || this.CategoriesActivityDetailFilterGroup.AmountFromFilter != null
                       || this.CategoriesActivityDetailFilterGroup.AmountToFilter != null
                       || this.CategoriesActivityDetailFilterGroup.JobsFilter != null
                       || this.CategoriesActivityDetailFilterGroup.CardsFilter != null
                       || this.CategoriesActivityDetailFilterGroup.Memo_PayeeFilter != null
                       || this.CategoriesActivityDetailFilterGroup.SessionFromFilter != null
                       || this.CategoriesActivityDetailFilterGroup.SessionToFilter != null
                       || this.CategoriesActivityDetailFilterGroup.CurrencyFilter != null
                       || this.CategoriesActivityDetailFilterGroup.UserIdFilter != null;
            }
        }

        /// <summary>
        /// Gets or sets the display transaction.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ExactMatch)]
        public Period13Options DisplayTransaction { get; set; }

        /// <summary>
        /// Gets or sets the source journal.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ExactMatch, "Source")]
        public SourceJournalTypes SourceJournal { get; set; }

        /// <summary>
        /// Gets the categories activity detail filter group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public CategoriesActivityDetailFilterGroup CategoriesActivityDetailFilterGroup
        {
            get
            {
                // Creates the group on first read and keeps it, so this getter never returns null.
                return this._categoriesActivityDetailFilterGroup ?? (this._categoriesActivityDetailFilterGroup = new CategoriesActivityDetailFilterGroup());
            }
        }

        /// <summary>
        /// Gets or sets the categories filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ExactMatch)]
        public IEnumerable<int> CategoriesFilters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the account filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ExactMatch)]
        public IEnumerable<int> AccountFilters
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// The reset filters.
        /// </summary>
        public override void ResetFilters()
        {
            this.CategoriesFilters = null;
            this.AccountFilters = null;
            this.DisplayTransaction = Period13Options.DisplayAsIs;
            this.SourceJournal = SourceJournalTypes.All;
            // Clears every group value, which also rebuilds both ID comparers from null through
            // the ID setters.
            this.CategoriesActivityDetailFilterGroup.Reset();
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// The build filters.
        /// </summary>
        /// <returns>
        /// The <see cref="Expression"/>.
        /// </returns>
        protected override Expression<Func<RFCategoriesActivityDetailDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so that, with no filters set, every row passes.
            var filterExpression = PredicateBuilder.True<RFCategoriesActivityDetailDataModel>();

            // Only InPeriod13 adds a clause; DisplayAsIs and any other option leave rows
            // unfiltered here.
            if (this.DisplayTransaction == Period13Options.InPeriod13)
            {
                filterExpression = filterExpression.And(x => x.Is13Period);
            }

            if (this.SourceJournal != SourceJournalTypes.All)
            {
                // The enum is compared by its integer value against the stored journal type.
                filterExpression = filterExpression.And(x => x.JournalType == (int)this.SourceJournal);
            }

            if (this.AccountFilters != null)
            {
                // AccountId is cast to int before the lookup, so the list holds int account ids.
                filterExpression = filterExpression.And(x => this.AccountFilters.Contains((int)x.AccountId));
            }

            if (this.CategoriesFilters != null)
            {
                // A row with no category is treated as category 0, so it matches only when 0 is in
                // the list.
                filterExpression = filterExpression.And(x => this.CategoriesFilters.Contains(x.CategoryID ?? 0));
            }

            // Reads the backing field rather than the property so that building filters never
            // creates the group.
            if (this._categoriesActivityDetailFilterGroup != null)
            {
                if (this._categoriesActivityDetailFilterGroup.IDFromFilter != null)
                {
                    // Keeps rows for which the from comparer, compared with the row's Identifier,
                    // gives zero or more. A non-null empty string still adds this clause.
                    filterExpression = filterExpression.And(x => this._categoriesActivityDetailFilterGroup.IDComparerFrom.CompareTo(x.Identifier) >= 0);
                }

                if (this._categoriesActivityDetailFilterGroup.IDToFilter != null)
                {
                    // Keeps rows for which the to comparer, compared with the row's Identifier,
                    // gives zero or less.
                    filterExpression = filterExpression.And(x => this._categoriesActivityDetailFilterGroup.IDComparerTo.CompareTo(x.Identifier) <= 0);
                }

                if (this._categoriesActivityDetailFilterGroup.SessionFromFilter != null)
                {
                    // Inclusive lower bound; rows without a session date are dropped whenever this
                    // bound is set.
                    filterExpression = filterExpression.And(
                        C => C.SessionDate != null
                        && C.SessionDate >= this._categoriesActivityDetailFilterGroup.SessionFromFilter);
                }

                if (this._categoriesActivityDetailFilterGroup.SessionToFilter != null)
                {
                    // Inclusive upper bound; rows without a session date are likewise dropped.
                    filterExpression = filterExpression.And(
                        C => C.SessionDate != null
                        && C.SessionDate <= this._categoriesActivityDetailFilterGroup.SessionToFilter);
                }

                if (this._categoriesActivityDetailFilterGroup.AmountFromFilter != null)
                {
                    // A row passes if it is a pure credit or a pure debit whose amount reaches the
                    // bound. With a bound of 50, Credit 80 and Debit 0 passes, but Credit 80 and
                    // Debit 10 fails both branches, so rows with both sides non-zero are excluded.
                    filterExpression = filterExpression.And(
                        a =>
                        a.Credit >= this._categoriesActivityDetailFilterGroup.AmountFromFilter.Value && a.Debit == 0
                        || a.Debit >= this._categoriesActivityDetailFilterGroup.AmountFromFilter.Value && a.Credit == 0);
                }

                if (this._categoriesActivityDetailFilterGroup.AmountToFilter != null)
                {
                    // Same pure-credit or pure-debit test against the upper bound. With a bound of
                    // 100, Debit 40 and Credit 0 passes.
                    filterExpression = filterExpression.And(
                        a =>
                        a.Credit <= this._categoriesActivityDetailFilterGroup.AmountToFilter.Value && a.Debit == 0
                        || a.Debit <= this._categoriesActivityDetailFilterGroup.AmountToFilter.Value && a.Credit == 0);
                }

                if (this._categoriesActivityDetailFilterGroup.JobsFilter != null)
                {
                    // Rows with no job are treated as job 0.
                    filterExpression = filterExpression.And(
                        x => this._categoriesActivityDetailFilterGroup.JobsFilter.Contains(x.JobId ?? 0));
                }

                // A null or empty memo filter adds no clause.
                if (!string.IsNullOrEmpty(this._categoriesActivityDetailFilterGroup.Memo_PayeeFilter))
                {
                    // Case-insensitive substring match done by upper-casing both sides; only Memo
                    // is searched, and rows with a null Memo are excluded.
                    filterExpression = filterExpression.And(
                        a =>
                        a.Memo != null && a.Memo.ToUpper().Contains(this._categoriesActivityDetailFilterGroup.Memo_PayeeFilter.ToUpper()));
                }

                if (this._categoriesActivityDetailFilterGroup.CurrencyFilter != null)
                {
                    // Rows with no foreign currency are treated as currency 0, so they match only
                    // when 0 is listed.
                    filterExpression = filterExpression.And(
                        x => this._categoriesActivityDetailFilterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId ?? 0));
                }

                if (this._categoriesActivityDetailFilterGroup.UserIdFilter != null)
                {
                    // UserId is matched directly, with no null substitution.
                    filterExpression = filterExpression.And(
                        x => this._categoriesActivityDetailFilterGroup.UserIdFilter.Contains(x.UserId));
                }
            }

            // All clauses are joined with AND, so a row must satisfy every filter that is set.
            return filterExpression;
        }

        #endregion Methods
    }
}
