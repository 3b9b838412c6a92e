/*
 * Turns the sales invoice transactions report's filter settings into one LINQ predicate over
 * RFSalesInvoiceTransactionsDataModel rows. Quick filters such as selected invoices, cards,
 * category and source journal live directly on this object. Advanced filters live in the lazily
 * created SaleFilterGroup and CardFilterGroup. BuildFilters starts from PredicateBuilder.True and
 * ANDs on one clause per set value. ResetFilters returns each setting to its default, and
 * HasFilters reports whether any listed setting differs from that default.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.Utilities.Linq;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

    [Serializable]
    public class SalesInvoiceTransactionsFilterProperties
        : ReportFilterProperties<RFSalesInvoiceTransactionsDataModel>, ISalesInvoiceTransactionsFilterProperties
    {
        public override void ResetFilters()
        {
            this.CardFilterGroup.Reset();
            this.SelectedCards = null;
            // The source journal resets to 3 rather than null. HasFilters treats both 3 and null
            // as unfiltered, so after a reset HasFilters is false.
            this.SelectedSourceJournal = 3;
            this.SelectedCategory = null;
            this.SelectedInvoices = null;
            this.SaleFilterGroup.Reset();
        }

        /// <summary>
        /// The lambdas read this.SelectedInvoices, this.SelectedCards and this.SaleFilterGroup when
        /// the expression is evaluated, not when it is built. Later edits to those values therefore
        /// change what an existing predicate tests. Only the upper-cased PO bounds are copied into
        /// locals first.
        /// </summary>
        protected override Expression<Func<RFSalesInvoiceTransactionsDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFSalesInvoiceTransactionsDataModel>();

            // Null means no restriction. An empty list makes every row fail this clause.
            if (this.SelectedInvoices != null)
            {
                predicate = predicate.And(t => this.SelectedInvoices.Contains(t.BusEventId));
            }

            if (this.SelectedCards != null)
            {
                predicate = predicate.And(t => this.SelectedCards.Contains(t.CardId));
            }

            if (this.SaleFilterGroup != null)
            {
                // Both the text and its comparer must be set. The row's FilterEventId is passed to
                // the comparer's CompareTo and the result is tested against zero; how IDs are
                // ordered is up to IDComparer.
                if (this.SaleFilterGroup.IDFromFilter != null && this.SaleFilterGroup.IDComparerFrom != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.IDComparerFrom.CompareTo(t.FilterEventId) >= 0);
                }

                if (this.SaleFilterGroup.IDToFilter != null && this.SaleFilterGroup.IDComparerTo != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.IDComparerTo.CompareTo(t.FilterEventId) <= 0);
                }

                // HasValue guards each bound. Without the guard, the lifted comparison inside the
                // lambda would be false for a null bound and every row would be dropped.
                if (this.SaleFilterGroup.AmountFromFilter.HasValue)
                {
                    predicate = predicate.And(t => t.InvoiceAmount >= this.SaleFilterGroup.AmountFromFilter);
                }

                if (this.SaleFilterGroup.AmountToFilter.HasValue)
                {
                    predicate = predicate.And(t => t.InvoiceAmount <= this.SaleFilterGroup.AmountToFilter);
                }

                if (this.SaleFilterGroup.PromisedDateFromFilter.HasValue)
                {
                    predicate = predicate.And(s => s.PromisedDate >= this.SaleFilterGroup.PromisedDateFromFilter);
                }

                if (this.SaleFilterGroup.PromisedDateToFilter.HasValue)
                {
                    predicate = predicate.And(s => s.PromisedDate <= this.SaleFilterGroup.PromisedDateToFilter);
                }

                if (!string.IsNullOrEmpty(this.SaleFilterGroup.ReferenceForCardFromFilter))
                {
                    // The bound is upper-cased once here and each CustomerPONo inside the lambda,
                    // which makes the comparison case-insensitive. Once a From bound is given,
                    // rows with no PO number are excluded. Example: From "b" becomes "B"; PO "a12"
                    // becomes "A12", compares below it and is dropped, while "B7" is kept.
                    string POFrom = this.SaleFilterGroup.ReferenceForCardFromFilter.ToUpper();
                    predicate = predicate.And(s => !string.IsNullOrEmpty(s.CustomerPONo) && s.CustomerPONo.ToUpper().CompareTo(POFrom) >= 0);
                }

                if (!string.IsNullOrEmpty(this.SaleFilterGroup.ReferenceForCardToFilter))
                {
                    string POTo = this.SaleFilterGroup.ReferenceForCardToFilter.ToUpper();

                    // With only a To bound, rows without a PO number are kept as well: To "M"
                    // keeps "K1" and an empty PO but drops "N2". With a From bound too, the From
                    // clause has already excluded empty rows, and the else branch keeps that rule.
                    if (string.IsNullOrEmpty(this.SaleFilterGroup.ReferenceForCardFromFilter))
                    {
                        predicate = predicate.And(s => (!string.IsNullOrEmpty(s.CustomerPONo) && s.CustomerPONo.ToUpper().CompareTo(POTo) <= 0) || string.IsNullOrEmpty(s.CustomerPONo));
                    }
                    else
                    {
                        predicate = predicate.And(s => !string.IsNullOrEmpty(s.CustomerPONo) && s.CustomerPONo.ToUpper().CompareTo(POTo) <= 0);
                    }
                }

                if (!string.IsNullOrEmpty(this.SaleFilterGroup.Memo))
                {
                    // IndexOf is case-sensitive and culture-sensitive. A row matches when the text
                    // occurs anywhere in its Memo.
                    predicate = predicate.And(s => s.Memo.IndexOf(this.SaleFilterGroup.Memo) > -1);
                }

                if (this.SaleFilterGroup.EmployeeFilters != null)
                {
                    // Each id list is a membership test on one row column. A row passes only if
                    // its id appears in every non-null list.
                    predicate = predicate.And(t => this.SaleFilterGroup.EmployeeFilters.Contains(t.SalespersonId.Value));
                }

                if (this.SaleFilterGroup.CategoryFilters != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.CategoryFilters.Contains(t.CategoryId.Value));
                }

                if (this.SaleFilterGroup.ReferralSourceFilters != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.ReferralSourceFilters.Contains(t.ReferralSourceId));
                }

                if (this.SaleFilterGroup.ShippingMethodFilters != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.ShippingMethodFilters.Contains(t.ShippingMethodId));
                }

                if (this.SaleFilterGroup.CurrencyFilters != null)
                {
                    predicate = predicate.And(t => this.SaleFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
                }
            }

            return predicate;
        }

        #region Super Filter Group

        private Cards.CardSummaryCardFilterGroup _cardFilterGroup = null;

        private SalesInvoiceTransactionsFilterGroup _saleFilterGroup = null;

        #endregion

        #region Serialized Properties

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public int? SelectedSourceJournal
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public IEnumerable<int> SelectedInvoices
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public IEnumerable<int> SelectedCategory
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public IEnumerable<int> SelectedCards
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public Cards.CardSummaryCardFilterGroup CardFilterGroup
        {
            get
            {
                if (this._cardFilterGroup == null)
                {
                    this._cardFilterGroup = new Cards.CardSummaryCardFilterGroup();
                }

                return this._cardFilterGroup;
            }
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public SalesInvoiceTransactionsFilterGroup SaleFilterGroup
        {
            get
            {
                if (this._saleFilterGroup == null)
                {
                    this._saleFilterGroup = new SalesInvoiceTransactionsFilterGroup();
                }

                return this._saleFilterGroup;
            }
        }

        #endregion

        #region HasFilter Members

        public override bool HasFilters
        {
            get
            {
                // Returns true as soon as any of these values leaves its reset state. The source
                // journal counts as unfiltered at null or 3, matching ResetFilters.
                return !(((this.SelectedSourceJournal == null || this.SelectedSourceJournal == 3)
                             && this.SelectedInvoices == null
                             && this.SelectedCards == null
                             && this.SaleFilterGroup.IDFromFilter == null
                             && this.SaleFilterGroup.IDToFilter == null
                             && this.SaleFilterGroup.AmountFromFilter == null
                             && this.SaleFilterGroup.AmountToFilter == null
                             && this.SaleFilterGroup.PromisedDateFromFilter == null
                             && this.SaleFilterGroup.PromisedDateToFilter == null
                             && this.SaleFilterGroup.ReferenceForCardFromFilter == null
                             && this.SaleFilterGroup.ReferenceForCardToFilter == null
                             && this.SaleFilterGroup.Memo == null
                             && this.SaleFilterGroup.EmployeeFilters == null
                             && this.SaleFilterGroup.CategoryFilters == null
                             && this.SaleFilterGroup.ShippingMethodFilters == null
                             && this.SaleFilterGroup.ReferralSourceFilters == null
                             && this.SaleFilterGroup.CurrencyFilters == null));
            }
        }

        #endregion
    }
}
