/*
 * Holds the filter settings for the purchase register detail report and turns them into one LINQ
 * predicate over RFPurchaseRegisterDetailDataModel rows. BuildFilters starts from an always-true
 * predicate and ANDs in one clause for each setting that is set, reading the basic properties and
 * the two advanced filter groups. The two groups are created on first access, so callers can set
 * their fields without creating them first. ResetFilters returns everything to the constructor
 * defaults, and HasFilters reports whether any setting differs from those defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Permissions;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.Invoices;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Invoices;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities.Linq;
using ModelService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    ///     View model for purchase register detail filter properties
    /// </summary>
    [Serializable]
    public class PurchaseRegisterDetailFilterProperties : ReportFilterProperties<RFPurchaseRegisterDetailDataModel>,
        IPurchaseRegisterDetailFilterProperties
    {
        /// <summary>
        ///     Card filter group containing cards filters
        /// </summary>
        private CardSummaryCardFilterGroup _cardFilterGroup;

        /// <summary>
        ///     Purchase filter group containing purchases filters
        /// </summary>
        private PurchasesFilterGroup _purchaseFilterGroup;

        /// <summary>
        ///     RF Purchase Status Constructor
        /// </summary>
        public PurchaseRegisterDetailFilterProperties()
        {
            // These defaults mean a new instance filters nothing: every status is allowed and
            // original currency is used, which are the same values ResetFilters and HasFilters
            // treat as unfiltered.
            PurchaseStatusFilter = PurchaseReportStatus.All;
            IsUsingOriginalCurrency = true;
        }

        /// <inheritdoc />
        public override void ResetFilters()
        {
            // Setting CardFilters to null restores the "all cards" meaning rather than an empty
            // list, which would match no rows. Each group property is read through its getter, so
            // Reset runs on a group even if none existed yet.
            CardFilters = null;
            PurchaseStatusFilter = PurchaseReportStatus.All;
            IsUsingOriginalCurrency = true;
            CardFilterGroup.Reset();
            PurchaseFilterGroup.Reset();
        }

        /// <summary>
        ///     Builds filters
        /// </summary>
        /// <returns>
        ///     Expression
        /// </returns>
        protected override Expression<Func<RFPurchaseRegisterDetailDataModel, bool>> BuildFilters()
        {
            // Starting from an always-true predicate lets each active setting be ANDed on
            // independently; with no settings active, every row passes.
            var predicate = PredicateBuilder.True<RFPurchaseRegisterDetailDataModel>();

            if (CardFilters != null)
            {
                // Null means select all
                predicate = predicate.And(t => CardFilters.Contains(t.CardId));
            }
            // This composite status is not a single transaction status, so it expands to three:
            // rows with status Open, BackOrder or UnfilledOrder are kept.
            if (PurchaseStatusFilter == PurchaseReportStatus.BackOrderAndUnfilled)
            {
                predicate = predicate.And(t =>
                    (TransactionStatus) t.Status == TransactionStatus.Open ||
                    (TransactionStatus) t.Status == TransactionStatus.BackOrder ||
                    (TransactionStatus) t.Status == TransactionStatus.UnfilledOrder);
            }
            else if (PurchaseStatusFilter != PurchaseReportStatus.All)
            {
                // The report status is cast straight to TransactionStatus, so every other
                // PurchaseReportStatus value must share its underlying number with the matching
                // transaction status for this comparison to select the intended rows.
                predicate = predicate.And(t => (TransactionStatus) t.Status == (TransactionStatus) PurchaseStatusFilter);
            }
            if (CardFilterGroup != null)
            {
                // An empty or null description means the custom list is not filtered. Rows with no
                // Supplier never match an active custom-list filter.
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    // Purchase/Card Custom List 1
                    predicate = predicate.And(t =>
                        t.Supplier != null && t.Supplier.CustomListValue1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    // Purchase/Card Custom List 2
                    predicate = predicate.And(t =>
                        t.Supplier != null && t.Supplier.CustomListValue2 == CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    // Purchase/Card Custom List 3
                    predicate = predicate.And(t =>
                        t.Supplier != null && t.Supplier.CustomListValue3 == CardFilterGroup.CustomListDesc3);
                }
            }
            // Purchase filters
            if (PurchaseFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(PurchaseFilterGroup.IDFromFilter))
                {
                    // The formatted bound is computed once here and captured as a local. The
                    // lambda compares the upper-cased PurchaseNo as a string, so the order is
                    // lexical, not numeric.
                    var IDFrom = FormatHelper.FormatTransactionId(PurchaseFilterGroup.IDFromFilter, true);
                    predicate = predicate.And(s => (s.PurchaseNo).ToUpper().CompareTo(IDFrom) >= 0);
                }
                if (!string.IsNullOrEmpty(PurchaseFilterGroup.IDToFilter))
                {
                    var IDTo = FormatHelper.FormatTransactionId(PurchaseFilterGroup.IDToFilter, true);
                    predicate = predicate.And(s => (s.PurchaseNo).ToUpper().CompareTo(IDTo) <= 0);
                }
                // Both amount bounds are inclusive. For example, a From of 50 and a To of 100 keep
                // totals of 50, 75 and 100.
                if (PurchaseFilterGroup.AmountFromFilter.HasValue)
                {
                    predicate = predicate.And(s => s.TotalAmount >= PurchaseFilterGroup.AmountFromFilter);
                }
                if (PurchaseFilterGroup.AmountToFilter.HasValue)
                {
                    predicate = predicate.And(s => s.TotalAmount <= PurchaseFilterGroup.AmountToFilter);
                }
                // As with CardFilters, null means no category restriction, while a non-null empty
                // list excludes every row.
                if (PurchaseFilterGroup.CategoryFilters != null)
                {
                    predicate = predicate.And(t => PurchaseFilterGroup.CategoryFilters.Contains(t.CategoryId));
                }
                if (PurchaseFilterGroup.ShippingMethodFilters != null)
                {
                    predicate = predicate.And(t => PurchaseFilterGroup.ShippingMethodFilters.Contains(t.ShippingMethodId));
                }
                if (PurchaseFilterGroup.PromisedDateFromFilter.HasValue)
                {
                    predicate = predicate.And(s => s.DatePromised >= PurchaseFilterGroup.PromisedDateFromFilter);
                }
                if (PurchaseFilterGroup.PromisedDateToFilter.HasValue)
                {
                    predicate = predicate.And(s => s.DatePromised <= PurchaseFilterGroup.PromisedDateToFilter);
                }
                if (!string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvoiceNoFromFilter))
                {
                    // The user's bound is upper-cased once so that the non-numeric branch compares
                    // against the upper-cased invoice number. temp is only a discard target for
                    // the TryParse calls in the expression.
                    var poFrom = PurchaseFilterGroup.SupplierInvoiceNoFromFilter.ToUpper();
                    var temp = 0.0;

                    // When both the row's invoice number and the bound parse as doubles, they are
                    // compared as numbers; otherwise they are compared as upper-cased strings. For
                    // example, a bound of "20" keeps "100", because 100 >= 20, although "100"
                    // sorts before "20" as text. Rows with an empty invoice number are excluded.
                    predicate = predicate.And(s => !string.IsNullOrEmpty(s.SupplierInvoiceNo)
                        && ((double.TryParse(s.SupplierInvoiceNo, out temp) && double.TryParse(poFrom, out temp))
                            ? (double.Parse(s.SupplierInvoiceNo) >= double.Parse(poFrom))
                            : s.SupplierInvoiceNo.ToUpper().CompareTo(poFrom) >= 0));
                }
                if (!string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvoiceNoToFilter))
                {
                    var poTo = PurchaseFilterGroup.SupplierInvoiceNoToFilter.ToUpper();
                    var temp = 0.0;

                    // Rows with an empty supplier invoice number are kept only when there is no
                    // From bound. If a From bound is set, its clause already removes those rows,
                    // so both branches end up excluding them.
                    if (string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvoiceNoFromFilter))
                    {
                        // This clause uses the same numeric-or-text rule as the From bound, with
                        // <=, and also lets through rows whose invoice number is null or empty.
                        predicate = predicate.And(s => (!string.IsNullOrEmpty(s.SupplierInvoiceNo)
                            && ((double.TryParse(s.SupplierInvoiceNo, out temp) && double.TryParse(poTo, out temp))
                                ? (double.Parse(s.SupplierInvoiceNo) <= double.Parse(poTo))
                                : s.SupplierInvoiceNo.ToUpper().CompareTo(poTo) <= 0))
                            || string.IsNullOrEmpty(s.SupplierInvoiceNo));
                    }
                    else
                    {
                        // The empty-number case is not allowed here because a From bound is set.
                        predicate = predicate.And(s => !string.IsNullOrEmpty(s.SupplierInvoiceNo)
                            && ((double.TryParse(s.SupplierInvoiceNo, out temp) && double.TryParse(poTo, out temp))
                                ? (double.Parse(s.SupplierInvoiceNo) <= double.Parse(poTo))
                                : s.SupplierInvoiceNo.ToUpper().CompareTo(poTo) <= 0));
                    }
                }
                if (!string.IsNullOrEmpty(PurchaseFilterGroup.Memo))
                {
                    // Memo matching is a substring search with IndexOf, so a Memo of "ship"
                    // matches "reshipped".
                    predicate = predicate.And(s => s.Memo.IndexOf(PurchaseFilterGroup.Memo) > -1);
                }
                // Unlike the other list filters, an empty currency list is treated as no filter
                // here. When the list has items, rows without a ForeignCurrencyId are excluded.
                if (PurchaseFilterGroup.CurrencyFilters != null && PurchaseFilterGroup.CurrencyFilters.Count() > 0)
                {
                    predicate = predicate.And(t => t.ForeignCurrencyId.HasValue && PurchaseFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
                }
            }

            return predicate;
        }

        #region Properties

        /// <summary>
        ///     Filter for Purchase Card Summary Filter group if selected
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Basic)]
        public IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        ///     Purchase Status Filter
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Basic)]
        public PurchaseReportStatus PurchaseStatusFilter { get; set; }

        /// <summary>
        ///     ItemReceiptStatusFilter
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Basic)]
        public int ItemReceiptStatusFilter { get; set; }
        
        /// <summary>
        ///     Gets or sets a value indicating whether this should use original currency.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Basic)]
        public bool IsUsingOriginalCurrency { get; set; }

        /// <summary>
        ///     Card Filter group containing cards filters
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // The group is created lazily and then kept, so later reads return the same instance
            // and the values set on it persist.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        /// <summary>
        ///     Purchase Filter group containing purchases filters
        /// </summary>       
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public PurchasesFilterGroup PurchaseFilterGroup
        {
            // This property is created lazily in the same way as CardFilterGroup, so it never
            // returns null.
            get { return _purchaseFilterGroup ?? (_purchaseFilterGroup = new PurchasesFilterGroup()); }
        }

        /// <summary>
        ///     Has Filters
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // HasFilters is true when any setting differs from its reset default. Original
                // currency only counts when multi-currency is enabled: with UseMultiCurrency true
                // and IsUsingOriginalCurrency false, the result is true even if nothing else is
                // set. Reading the two groups here also creates them if they do not exist yet.
                return !(CardFilters == null &&
                         PurchaseStatusFilter == PurchaseReportStatus.All &&
                         (!ModelService.UseMultiCurrency || IsUsingOriginalCurrency) &&
                         PurchaseFilterGroup.CategoryFilters == null &&
                         PurchaseFilterGroup.ShippingMethodFilters == null &&
                         string.IsNullOrEmpty(PurchaseFilterGroup.IDFromFilter) &&
                         string.IsNullOrEmpty(PurchaseFilterGroup.IDToFilter) &&
                         !PurchaseFilterGroup.AmountFromFilter.HasValue &&
                         !PurchaseFilterGroup.AmountToFilter.HasValue &&
                         !PurchaseFilterGroup.PromisedDateFromFilter.HasValue &&
                         !PurchaseFilterGroup.PromisedDateToFilter.HasValue &&
                         string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvoiceNoFromFilter) &&
                         string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvoiceNoToFilter) &&
                         string.IsNullOrEmpty(PurchaseFilterGroup.Memo) &&
                         PurchaseFilterGroup.CurrencyFilters == null &&
                         string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) &&
                         string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) &&
                         string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3));
            }
        }

        #endregion
    }
}
