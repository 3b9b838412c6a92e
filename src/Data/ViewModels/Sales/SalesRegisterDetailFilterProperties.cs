/*
 * Holds the filter choices for the sales register detail report and turns them into one LINQ
 * predicate over RFSalesRegisterDetailDataModel rows. Some values are top-level properties; the
 * rest live in a card group and a sale group that are created on first read. BuildFilters starts
 * from an always-true predicate and ANDs on one clause for each filter that is set, treating a
 * null collection or an empty string as not set. ResetFilters goes back to the constructor
 * defaults. HasFilters reports whether any value differs from those defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.Utilities.Linq;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class SalesRegisterDetailFilterProperties : ReportFilterProperties<RFSalesRegisterDetailDataModel>, ISalesRegisterDetailFilterProperties
    {
        private SaleReportStatus _status;
        private CardSummaryCardFilterGroup _cardFilterGroup;
        private SalesFilterGroup _saleFilterGroup;

        /// <summary>
        /// These defaults must match the values set in ResetFilters and the defaults checked in
        /// HasFilters.
        /// </summary>
        public SalesRegisterDetailFilterProperties()
        {
            SaleStatusFilter = SaleReportStatus.All;
            IsUsingOriginalCurrency = true;
        }

        /// <summary>
        /// Null means no card restriction. An empty non-null list matches no rows, because Contains
        /// is false for every CardId.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Common)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Common)]
        public SaleReportStatus SaleStatusFilter 
        {
            get { return _status; }
            set { _status = value; } 
        }

        /// <summary>
        /// BuildFilters never reads this flag. It counts toward HasFilters only when multi-currency
        /// is enabled and the flag is false.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Common)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.GroupOfProperties)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // Creates the group on first read, so callers of this getter always get a non-null
            // instance.
            get
            {
                if (_cardFilterGroup == null)
                {
                    _cardFilterGroup = new CardSummaryCardFilterGroup();
                }
                return _cardFilterGroup;
            }
        }

        [ReportFilterProperty(ReportFilterType.GroupOfProperties)]
        public SalesFilterGroup SaleFilterGroup
        {
            get
            {
                if (_saleFilterGroup == null)
                {
                    _saleFilterGroup = new SalesFilterGroup();
                }
                return _saleFilterGroup;
            }
        }

        /// <summary>
        /// The groups are reset in place rather than replaced, so any existing references to them
        /// stay valid.
        /// </summary>
        public override void ResetFilters()
        {
            CardFilters = null;
            SaleStatusFilter = SaleReportStatus.All;
            IsUsingOriginalCurrency = true;
            CardFilterGroup.Reset();
            SaleFilterGroup.Reset();
        }

        protected override Expression<Func<RFSalesRegisterDetailDataModel, bool>> BuildFilters()
        {
            // Starting from true lets every clause be added with And. With no filters set, every
            // row passes.
            var filter = PredicateBuilder.True<RFSalesRegisterDetailDataModel>();

            if (CardFilters != null)
            {
                filter = filter.And(t => CardFilters.Contains(t.CardId));
            }

            // Open is a combined status covering Order, PartialOrder and Quote.
            if (SaleStatusFilter == SaleReportStatus.Open)
            {
                filter = filter.And(t => t.Status == SaleStatus.Order || t.Status == SaleStatus.PartialOrder || t.Status == SaleStatus.Quote);
            }
            else if (SaleStatusFilter != SaleReportStatus.All)
            {
                // Every status other than All and Open is cast straight to SaleStatus. This relies
                // on each value having the same underlying number in both enums.
                filter = filter.And(t => t.Status == (SaleStatus) SaleStatusFilter);
            }

            if (CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    // The lambdas read CardFilterGroup through this, so the value is taken when
                    // the predicate runs, not when it is built. Rows with no card fail this
                    // clause.
                    filter = filter.And(t => t.Card != null && t.Card.CustomListValue1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomListValue2 == CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomListValue3 == CardFilterGroup.CustomListDesc3);
                }
            }

            if (SaleFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(SaleFilterGroup.IDFromFilter))
                {
                    // The formatted bound is stored in a local, so it is fixed at build time. The
                    // comparison is string order, not numeric: "A10" sorts before "A9".
                    var IDFrom = FormatHelper.FormatTransactionId(SaleFilterGroup.IDFromFilter, true);
                    filter = filter.And(s => s.InvoiceNo.ToUpper().CompareTo(IDFrom) >= 0);
                }
                if (!string.IsNullOrEmpty(SaleFilterGroup.IDToFilter))
                {
                    var IDTo = FormatHelper.FormatTransactionId(SaleFilterGroup.IDToFilter, true);
                    filter = filter.And(s => s.InvoiceNo.ToUpper().CompareTo(IDTo) <= 0);
                }
                if (SaleFilterGroup.AmountFromFilter.HasValue)
                {
                    // The comparison is between nullable values. The HasValue check keeps an unset
                    // bound from adding a clause.
                    filter = filter.And(s => s.TotalAmount >= SaleFilterGroup.AmountFromFilter);
                }
                if (SaleFilterGroup.AmountToFilter.HasValue)
                {
                    filter = filter.And(s => s.TotalAmount <= SaleFilterGroup.AmountToFilter);
                }
                // Reading the backing field is fine here, because the SaleFilterGroup getter at
                // the if above has already created it.
                if (_saleFilterGroup.SalesPersonFilters != null)
                {
                    filter = filter.And(t => _saleFilterGroup.SalesPersonFilters.Contains(t.SalePersonId));
                }
                if (SaleFilterGroup.CategoryFilters != null)
                {
                    filter = filter.And(t => SaleFilterGroup.CategoryFilters.Contains(t.CategoryId));
                }
                if (SaleFilterGroup.ReferralSourceFilters != null)
                {
                    filter = filter.And(t => SaleFilterGroup.ReferralSourceFilters.Contains(t.ReferralSourceId));
                }
                if (SaleFilterGroup.ShippingMethodFilters != null)
                {
                    filter = filter.And(t => SaleFilterGroup.ShippingMethodFilters.Contains(t.ShippingMethodId));
                }
                if (SaleFilterGroup.PromisedDateFromFilter.HasValue)
                {
                    filter = filter.And(s => s.DatePromised >= SaleFilterGroup.PromisedDateFromFilter);
                }
                if (SaleFilterGroup.PromisedDateToFilter.HasValue)
                {
                    filter = filter.And(s => s.DatePromised <= SaleFilterGroup.PromisedDateToFilter);
                }
                // When a lower PO bound is set, rows with an empty ReferenceForCard are excluded.
                // The comparison ignores case because both sides are uppercased.
                if (!string.IsNullOrEmpty(SaleFilterGroup.ReferenceForCardFromFilter))
                {
                    var POFrom = SaleFilterGroup.ReferenceForCardFromFilter.ToUpper();
                    filter = filter.And(s => !string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POFrom) >= 0);
                }
                if (!string.IsNullOrEmpty(SaleFilterGroup.ReferenceForCardToFilter))
                {
                    var POTo = SaleFilterGroup.ReferenceForCardToFilter.ToUpper();
                    // With only an upper bound, rows with an empty reference are kept. With both
                    // bounds, the lower-bound clause already drops them, so the two branches give
                    // the same result for those rows. Example: a To of "B" keeps "" and "A1" but
                    // drops "C".
                    if (string.IsNullOrEmpty(SaleFilterGroup.ReferenceForCardFromFilter))
                    {
                        filter = filter.And(s => (!string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POTo) <= 0) || string.IsNullOrEmpty(s.ReferenceForCard));
                    }
                    else
                    {
                        filter = filter.And(s => !string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POTo) <= 0);
                    }
                }
                if (!string.IsNullOrEmpty(SaleFilterGroup.Memo))
                {
                    // The memo match is a case-sensitive substring test, unlike the uppercased ID
                    // and PO comparisons.
                    filter = filter.And(s => s.Memo.IndexOf(SaleFilterGroup.Memo) > -1);
                }
                if (SaleFilterGroup.CurrencyFilters != null)
                {
                    // Currency selection is matched against each row's ForeignCurrencyId.
                    filter = filter.And(t => SaleFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
                }
            }

            return filter;
        }

        /// <summary>
        /// True when any value differs from its reset state. The check reads the groups through
        /// their getters, so calling it creates them if they do not exist yet.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return (CardFilters != null ||
                        (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency && !IsUsingOriginalCurrency) ||
                        SaleStatusFilter != SaleReportStatus.All ||
                        SaleFilterGroup.CategoryFilters != null ||
                        SaleFilterGroup.ShippingMethodFilters != null ||
                        SaleFilterGroup.ReferralSourceFilters != null ||
                        !string.IsNullOrEmpty(SaleFilterGroup.IDFromFilter) ||
                        !string.IsNullOrEmpty(SaleFilterGroup.IDToFilter) ||
                        SaleFilterGroup.AmountFromFilter != null ||
                        SaleFilterGroup.AmountToFilter != null ||
                        SaleFilterGroup.SalesPersonFilters != null ||
                        SaleFilterGroup.PromisedDateFromFilter != null ||
                        SaleFilterGroup.PromisedDateToFilter != null ||
                        !string.IsNullOrEmpty(SaleFilterGroup.ReferenceForCardFromFilter) ||
                        !string.IsNullOrEmpty(SaleFilterGroup.ReferenceForCardToFilter) ||
                        !string.IsNullOrEmpty(SaleFilterGroup.Memo) ||
                        SaleFilterGroup.CurrencyFilters != null ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3));
            }
        }
    }
}
