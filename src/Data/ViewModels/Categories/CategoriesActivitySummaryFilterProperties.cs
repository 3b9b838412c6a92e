/*
 * Holds the filter state of the categories activity summary report in two layers. The normal layer
 * holds the source journal, transaction type, balance sheet flag, and category and account id
 * lists. The advanced group holds the ID, amount, memo, session, card, job, user and currency
 * filters. ResetFilters defines the default state, and HasFilters reports true as soon as any
 * value differs from that state. BuildFilters yields an in-memory row predicate that tests only
 * the currency list, while the data view model reads the remaining values and passes them to the
 * data service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesActivitySummaryFilterProperties : ReportFilterProperties<RFCategoriesActivitySummaryDataModel>
    {
        #region constructor

        public CategoriesActivitySummaryFilterProperties()
        {
            // Running ResetFilters here also creates the advanced group, because ResetFilters
            // reaches it through the lazily creating getter.
            this.ResetFilters();
        }

        #endregion

        #region Public Methods

        public override void ResetFilters()
        {
            this.IncludeBSAccounts = false;
            this.CategoriesFilters = null;
            this.AccountFilters = null;
            this.SelectedTxnType = TransactionMode.All;
            // A source journal of 6 is the default; HasFilters counts any other value, including
            // null, as an active filter.
            this.SourceJournal = 6;
            this.CategoriesActivitySummaryFilterGroup.Reset();
        }

        #endregion

        #region Build filter statement

        protected override System.Linq.Expressions.Expression<Func<RFCategoriesActivitySummaryDataModel, bool>> BuildFilters()
        {
            // PredicateBuilder.True starts from a predicate that accepts every row, so with no
            // currency list nothing is filtered out.
            var predicateExpression = PredicateBuilder.True<RFCategoriesActivitySummaryDataModel>();

            if (_categoriesActivitySummaryFilterGroup != null)
            {
                if (_categoriesActivitySummaryFilterGroup.CurrencyFilter != null)
                {
                    // Rows without a foreign currency are tested as currency id 0, so they pass
                    // only when 0 is in the list. The lambda captures this object, so the list is
                    // read when the predicate runs, not when it is built, and a non-null empty
                    // list rejects every row.
                    predicateExpression = predicateExpression.And(x => _categoriesActivitySummaryFilterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId.HasValue ? x.ForeignCurrencyId.Value : 0));
                }
            }
            return predicateExpression;
        }
        #endregion
        #region Public Properties

        public override bool HasFilters
        {
            get
            {
                // Each test mirrors a value set in ResetFilters. The ID bounds count only when
                // non-empty, so an empty string reads as no filter, while an empty
                // Memo_PayeeFilter string counts as set because only null is checked.
                if (base.HasFilters
                    || (this.SelectedTxnType != TransactionMode.All)
                    || this.IncludeBSAccounts
                    || (this.SourceJournal != 6)
                    || (this.CategoriesFilters != null)
                    || (this.AccountFilters != null)
                    || !string.IsNullOrEmpty(this.CategoriesActivitySummaryFilterGroup.IDToFilter)
                    || !string.IsNullOrEmpty(this.CategoriesActivitySummaryFilterGroup.IDFromFilter)
                    || (this.CategoriesActivitySummaryFilterGroup.AmountFromFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.AmountToFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.CardsFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.JobsFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.JobsFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.Memo_PayeeFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.SessionFromFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.SessionToFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.UserIDFilter != null)
                    || (this.CategoriesActivitySummaryFilterGroup.CurrencyFilter != null))
                {
                    return true;
                }

                return false;
            }
        }

        [ReportFilterProperty(ReportFilterType.Normal, "Source")]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Normal)]
        public TransactionMode SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.Normal)]
        public bool IncludeBSAccounts { get; set; }

        [ReportFilterProperty(ReportFilterType.Normal)]
        public IEnumerable<int> CategoriesFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Normal)]
        public IEnumerable<int> AccountFilters { get; set; }

        private CategoriesActivitySummaryFilterGroup _categoriesActivitySummaryFilterGroup;

        /// <summary>
        /// Getter only, created on first read, so callers always get an instance and ResetFilters
        /// can clear it in place.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public CategoriesActivitySummaryFilterGroup CategoriesActivitySummaryFilterGroup
        {
            get
            {
                if (_categoriesActivitySummaryFilterGroup == null)
                    _categoriesActivitySummaryFilterGroup = new CategoriesActivitySummaryFilterGroup();
                return _categoriesActivitySummaryFilterGroup;
            }
        }

        #endregion
    }

    [Serializable()]
    public class CategoriesActivitySummaryFilterGroup : ReportEnityFilterGroup<RFCategoriesActivitySummaryDataModel>
    {
        string _IDFromFilter;
        string _IDToFilter;
        /// <summary>
        /// Rebuilt by the ID filter setters on every assignment, including the null assignments in
        /// Reset.
        /// </summary>
        public IDComparer IDComparerFrom;
        public IDComparer IDComparerTo;

        #region Public Methods

        public CategoriesActivitySummaryFilterGroup() { }

        /// <summary>
        /// Both entity searches return null for this group.
        /// </summary>
        public override IEnumerable<RFCategoriesActivitySummaryDataModel> SearchEntities()
        {
            return null;
        }
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Clears all eleven advanced filters to null; the two ID filters go through their setters,
        /// so both comparers are rebuilt from null as well.
        /// </summary>
        public override void Reset()
        {
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.JobsFilter = null;
            this.CardsFilter = null;
            this.Memo_PayeeFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.UserIDFilter = null;
            this.CurrencyFilter = null;

        }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string IDFromFilter
        {
            get
            {
                return _IDFromFilter;
            }
            set
            {
                _IDFromFilter = value;
                // Rebuilding on each assignment keeps the comparer matching the current string.
                this.IDComparerFrom = new IDComparer(this._IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string IDToFilter
        {
            get
            {
                return _IDToFilter;
            }
            set
            {
                _IDToFilter = value;
                this.IDComparerTo = new IDComparer(this._IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> CardsFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> JobsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public String Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> UserIDFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> CurrencyFilter { get; set; }


        #endregion
    }
}
