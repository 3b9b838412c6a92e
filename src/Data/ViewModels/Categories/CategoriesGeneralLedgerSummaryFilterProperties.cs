/*
 * Holds the ribbon-level filter settings of the categories general ledger summary report and owns
 * the filter group with its data-level filters. The constructor calls ResetFilters, which sets the
 * transaction mode to All and the source journal to all transactions, clears the category and
 * account lists, and resets the group, creating it on first touch. HasFilters reports whether any
 * setting differs from those reset values. BuildFilters adds a predicate for the currency list,
 * the one group filter it handles.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesGeneralLedgerSummaryFilterProperties : ReportFilterProperties<RFCategoriesGeneralLedgerSummaryDataModel>
    {
        public CategoriesGeneralLedgerSummaryFilterProperties()
        {
            ResetFilters();
        }
       
        public override void ResetFilters()
        {
            this.IncludeBSAccounts = false;
           
            this.CategoriesFilters = null;
            this.AccountFilters = null;
            this.SelectedTxnType = TransactionMode.All;
            this.SourceJournal = (Int32)global::VALNEVIK.Huxley.API.Enums.PressmarkEntityTypes.AllTransactions;
            // Reading the group property creates the group if needed, so after construction the
            // group is never null.
            this.CategoriesGeneralLedgerSummaryFilterGroup.Reset();
        }

        protected override Expression<Func<RFCategoriesGeneralLedgerSummaryDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate, so with no currency list every row passes.
            Expression<Func<RFCategoriesGeneralLedgerSummaryDataModel, bool>> predicateFilters = PredicateBuilder.True<RFCategoriesGeneralLedgerSummaryDataModel>();           

            if (_categoriesGeneralLedgerSummaryFilterGroup != null && _categoriesGeneralLedgerSummaryFilterGroup.CurrencyFilter != null)
            {
                 // The lambda captures this object, so the list is read when the predicate runs,
                 // not when it is built. A row without a foreign currency is matched as ID 0. With
                 // CurrencyFilter {0, 7}, rows with no foreign currency and rows with currency 7
                 // pass, while an empty list rejects every row.
                 predicateFilters = predicateFilters.And(x => _categoriesGeneralLedgerSummaryFilterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId.HasValue ? x.ForeignCurrencyId.Value : 0));
            }

            return predicateFilters;
        }
       

        public override bool HasFilters
        {
            get
            {
                // True when any setting differs from its ResetFilters value, and a null
                // SourceJournal is compared as 0. ID filters count only when non-empty, while the
                // memo/payee filter counts once it is non-null, so an empty string still makes
                // this true.
                return base.HasFilters
                       || this.SelectedTxnType != TransactionMode.All
                       || this.IncludeBSAccounts
                       || this.SourceJournal.GetValueOrDefault() != (Int32)global::VALNEVIK.Huxley.API.Enums.PressmarkEntityTypes.AllTransactions
                       || this.CategoriesFilters != null
                       || this.AccountFilters != null
                       || !string.IsNullOrEmpty(this.CategoriesGeneralLedgerSummaryFilterGroup.IDToFilter)
                       || !string.IsNullOrEmpty(this.CategoriesGeneralLedgerSummaryFilterGroup.IDFromFilter)
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.AmountFromFilter.HasValue
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.AmountToFilter.HasValue
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.CardsFilter != null
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.JobsFilter != null
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.Memo_PayeeFilter != null
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.SessionFromFilter.HasValue
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.SessionToFilter.HasValue
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.UserIDFilter != null
                       || this.CategoriesGeneralLedgerSummaryFilterGroup.CurrencyFilter != null;

            }
        }

        [ReportFilterProperty(ReportFilterType.UI, "Source")]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.UI)]
        public TransactionMode SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.UI)]
        public bool IncludeBSAccounts { get; set; }

        [ReportFilterProperty(ReportFilterType.UI)]
        public IEnumerable<int> CategoriesFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.UI)]
        public IEnumerable<int> AccountFilters { get; set; }
        
        private CategoriesGeneralLedgerSummaryFilterGroup _categoriesGeneralLedgerSummaryFilterGroup;

        /// <summary>
        /// Has no setter. The group is created on first read and the same instance is returned
        /// afterwards, so callers change its properties rather than replace it.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Data)]
        public CategoriesGeneralLedgerSummaryFilterGroup CategoriesGeneralLedgerSummaryFilterGroup
        {
            get
            {
                if (_categoriesGeneralLedgerSummaryFilterGroup == null)
                {
                    _categoriesGeneralLedgerSummaryFilterGroup = new CategoriesGeneralLedgerSummaryFilterGroup();
                }

                return _categoriesGeneralLedgerSummaryFilterGroup;
            }
        }
    }
}
