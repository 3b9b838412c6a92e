/*
 * Turns the transaction tax code report's filter selections into one LINQ predicate over
 * RFTransactionTaxCodesDataModel rows and reports whether any filter is active. BuildFilters
 * starts from a predicate that accepts everything and ANDs in a clause for each selection that is
 * set. It reads the top-level tax code and category lists first, then the nested
 * TransactionTaxCodesFilterGroup. The group is created lazily and kept, so ResetFilters,
 * BuildFilters and HasFilters all act on one instance. Clauses capture this, so filter values are
 * read when the predicate runs, not when the clause is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    [Serializable]
    public class TransactionTaxCodesFilterProperties : ReportFilterProperties<RFTransactionTaxCodesDataModel>
    {
        private TransactionTaxCodesFilterGroup _transTaxCodesFilterGroup;

        public override void ResetFilters()
        {
            this.TransTaxCodesFilterGroup.Reset();
            this.SelectedTaxCode = null;
            // None is the reset value; HasFilters treats both None and Exclude13 as inactive.
            this.SelectedPeriod13Option = Period13Options.None;
            this.SourceJournal = null;
            this.SelectedCategory = null;
        }

        protected override Expression<Func<RFTransactionTaxCodesDataModel, bool>> BuildFilters()
        {
            // With no selections this predicate is returned unchanged, and every row matches.
            var filter = PredicateBuilder.True<RFTransactionTaxCodesDataModel>();

            if (SelectedTaxCode != null)
            {
                // Rows with no TaxCodeId never match; the HasValue test comes first, so the cast
                // is reached only for non-null ids.
                filter = filter.And(C => C.TaxCodeId.HasValue && SelectedTaxCode.Contains((int)C.TaxCodeId));
            }

            if (SelectedCategory != null)
            {
                filter = filter.And(C => SelectedCategory.Contains((int)C.CategoryId));
            }

            // Always true, because the getter creates the group on first access.
            if (TransTaxCodesFilterGroup != null)
            {
                // The returned value is discarded; the group's implementation returns null.
                this.TransTaxCodesFilterGroup.SearchEntityIds();


                if (!string.IsNullOrEmpty(TransTaxCodesFilterGroup.Memo_PayeeFilter))
                {
                    // Upper-casing both sides makes the match case-insensitive; rows with a null
                    // or empty Memo never match, and only Memo is compared.
                    filter = filter.And(C => !string.IsNullOrEmpty(C.Memo) ? C.Memo.ToUpper().Contains(TransTaxCodesFilterGroup.Memo_PayeeFilter.ToUpper()) : false);
                }


                // A row passes when the from-comparer's CompareTo(EventId) is at least 0; the
                // ordering itself comes from IDComparer.
                if (TransTaxCodesFilterGroup.IDFromFilter != null && TransTaxCodesFilterGroup.IDComparerFrom != null)
                    filter = filter.And(C => TransTaxCodesFilterGroup.IDComparerFrom.CompareTo(C.EventId) >= 0);

                // The upper bound mirrors the lower one, keeping rows where the to-comparer's
                // CompareTo(EventId) is at most 0.
                if (TransTaxCodesFilterGroup.IDToFilter != null && TransTaxCodesFilterGroup.IDComparerTo != null)
                    filter = filter.And(C => TransTaxCodesFilterGroup.IDComparerTo.CompareTo(C.EventId) <= 0);

                // Zero counts as unset, just like null, so From 10 with To 0 keeps rows with
                // Amount of at least 10 and applies no upper limit.
                if (TransTaxCodesFilterGroup.AmountFromFilter != 0 && TransTaxCodesFilterGroup.AmountFromFilter != null)
                    filter = filter.And(C => C.Amount >= TransTaxCodesFilterGroup.AmountFromFilter);

                if (TransTaxCodesFilterGroup.AmountToFilter != 0 && TransTaxCodesFilterGroup.AmountToFilter != null)
                    filter = filter.And(C => C.Amount <= TransTaxCodesFilterGroup.AmountToFilter);

                // Both session bounds are inclusive comparisons on SessionDate.
                if (TransTaxCodesFilterGroup.SessionFromFilter != null)
                    filter = filter.And(C => C.SessionDate >= TransTaxCodesFilterGroup.SessionFromFilter);

                if (TransTaxCodesFilterGroup.SessionToFilter != null)
                    filter = filter.And(C => C.SessionDate <= TransTaxCodesFilterGroup.SessionToFilter);

                // GetValueOrDefault turns a missing ForeignCurrencyId into 0, so such rows match
                // only when 0 is in the list.
                if (TransTaxCodesFilterGroup.CurrencyFilter != null)
                    filter = filter.And(x => TransTaxCodesFilterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId.GetValueOrDefault()));
            }
            return filter;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the first term means "SourceJournal is set and is
        /// not 5". Zero amount bounds count as active here even though BuildFilters ignores them.
        /// SourceJournal and SelectedPeriod13Option count toward this result but add no clause in
        /// BuildFilters.
        /// </summary>
        public override bool HasFilters => this.SourceJournal.HasValue && this.SourceJournal != 5  
            || this.SelectedTaxCode != null  
            || this.SelectedCategory != null  
            || (this.SelectedPeriod13Option != Period13Options.None && this.SelectedPeriod13Option != Period13Options.Exclude13)  
            ||  this.TransTaxCodesFilterGroup.AmountFromFilter!= null  
            || this.TransTaxCodesFilterGroup.AmountToFilter!=null 
            || this.TransTaxCodesFilterGroup.IDFromFilter!=null  
            || this.TransTaxCodesFilterGroup.IDToFilter != null  
            || this.TransTaxCodesFilterGroup.SessionFromFilter != null  
            || this.TransTaxCodesFilterGroup.SessionToFilter!=null  
            || this.TransTaxCodesFilterGroup.Memo_PayeeFilter!=null  
            || this.TransTaxCodesFilterGroup.CurrencyFilter!=null;

        [ReportFilterProperty(ReportFilterType.Question)]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Question)]
        public Period13Options SelectedPeriod13Option { get; set; }

        [ReportFilterProperty(ReportFilterType.Question)]
        public IEnumerable<int> SelectedCategory { get; set; }

        [ReportFilterProperty(ReportFilterType.Question, "Report_TaxCodeList_Filter_TaxCodes_Text")]
        public IEnumerable<int> SelectedTaxCode { get; set; }

        /// <summary>
        /// Transaction Tax Codes Filter Group handles IDFromFilter and  IDToFilter, AmountFromFilter, AmountToFilter, SessionFromFilter, SessionToFilter properties.  
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Exclude)]
        public TransactionTaxCodesFilterGroup TransTaxCodesFilterGroup
        {
            // Creates the group on first read and stores it in _transTaxCodesFilterGroup; with no
            // setter, later reads return the same instance.
            get { return _transTaxCodesFilterGroup ?? (_transTaxCodesFilterGroup = new TransactionTaxCodesFilterGroup()); }
        }
    }
}
