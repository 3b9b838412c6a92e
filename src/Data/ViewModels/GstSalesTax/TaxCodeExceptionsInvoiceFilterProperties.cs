/*
 * Holds the value filters of the tax code exceptions invoice report and owns one group of range
 * and list criteria, created on first access. BuildFilters turns these into a single expression
 * over RFTaxCodeExceptionsInvoiceDataModel. It starts from a predicate that accepts every row and
 * ANDs in one condition for each criterion that is set, then drops zero amounts unless
 * IncludeZeroBalance is on. HasFilters reports whether anything differs from the defaults that
 * ResetFilters writes, and the constructor applies those defaults so a new instance starts
 * unfiltered.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    [Serializable]
    public class TaxCodeExceptionsInvoiceFilterProperties : ReportFilterProperties<RFTaxCodeExceptionsInvoiceDataModel>
    {
        public TaxCodeExceptionsInvoiceFilterProperties()
        {
            // Sets the defaults that HasFilters compares against. This also creates the group
            // through its getter.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            SelectedExceptionType = TaxExceptionType.All;
            SelectedTxnType = 0;
            SelectedStatusType = SalePurchaseReportStatus.All;
            SelectedDefaultCodeType = DefaultCodeType.AccountCode;
            IncludeZeroBalance = false;
            TaxCodeExceptionsInvoiceFilterGroup.Reset();
        }

        /// <summary>
        /// Backing field for the group, which the getter creates on first access and returns on
        /// every later access.
        /// </summary>
        private TaxCodeExceptionsInvoiceFilterGroup _saleFilterGroup;

        [ReportFilterProperty(ReportFilterType.Value)]
        public TaxExceptionType SelectedExceptionType { get; set; }

        [ReportFilterProperty(ReportFilterType.Value)]
        public int SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.Value)]
        public SalePurchaseReportStatus SelectedStatusType { get; set; }

        [ReportFilterProperty(ReportFilterType.Value)]
        public DefaultCodeType SelectedDefaultCodeType { get; set; }

        [ReportFilterProperty(ReportFilterType.Value)]
        public bool IncludeZeroBalance { get; set; }


        [ReportFilterProperty(ReportFilterType.Group)]
        public TaxCodeExceptionsInvoiceFilterGroup TaxCodeExceptionsInvoiceFilterGroup
        {
            get
            {
                if (_saleFilterGroup == null)
                {
                    _saleFilterGroup = new TaxCodeExceptionsInvoiceFilterGroup();
                }
                return _saleFilterGroup;
            }
        }

        protected override Expression<Func<RFTaxCodeExceptionsInvoiceDataModel, bool>> BuildFilters()
        {
            // PredicateBuilder.True leaves And unchanged, so with no criteria set only the
            // zero-balance rule below removes rows.
            Expression<Func<RFTaxCodeExceptionsInvoiceDataModel, bool>> filter = PredicateBuilder.True<RFTaxCodeExceptionsInvoiceDataModel>();

            if (TaxCodeExceptionsInvoiceFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(TaxCodeExceptionsInvoiceFilterGroup.IDFromFilter))
                    filter = PredicateBuilder.And(filter, s => TaxCodeExceptionsInvoiceFilterGroup.IDComparerFrom.CompareTo(s.IdNumber) >= 0);

                if (!string.IsNullOrEmpty(TaxCodeExceptionsInvoiceFilterGroup.IDToFilter))
                    filter = PredicateBuilder.And(filter, s => TaxCodeExceptionsInvoiceFilterGroup.IDComparerTo.CompareTo(s.IdNumber) <= 0);

                // Only the HasValue and null checks run now. The lambdas read the group's current
                // values each time the expression is evaluated.
                if (TaxCodeExceptionsInvoiceFilterGroup.AmountFromFilter.HasValue)
                    filter = PredicateBuilder.And(filter, s => s.Amount >= TaxCodeExceptionsInvoiceFilterGroup.AmountFromFilter);

                if (TaxCodeExceptionsInvoiceFilterGroup.AmountToFilter.HasValue)
                    filter = PredicateBuilder.And(filter, s => s.Amount <= TaxCodeExceptionsInvoiceFilterGroup.AmountToFilter);

                // A null list adds nothing, while an empty list adds a Contains test that no row
                // passes.
                if (TaxCodeExceptionsInvoiceFilterGroup.CategoryFilters != null)
                    filter = PredicateBuilder.And(filter, t => TaxCodeExceptionsInvoiceFilterGroup.CategoryFilters.Contains(t.CategoryId));

                if (TaxCodeExceptionsInvoiceFilterGroup.SalePersonFilters != null)
                    filter = PredicateBuilder.And(filter, t => TaxCodeExceptionsInvoiceFilterGroup.SalePersonFilters.Contains(t.SalesPersonId));

                if (TaxCodeExceptionsInvoiceFilterGroup.ReferralSourceFilters != null)
                    filter = PredicateBuilder.And(filter, t => TaxCodeExceptionsInvoiceFilterGroup.ReferralSourceFilters.Contains(t.ReferralSourceId));

                if (TaxCodeExceptionsInvoiceFilterGroup.ShippingMethodFilters != null)
                    filter = PredicateBuilder.And(filter, t => TaxCodeExceptionsInvoiceFilterGroup.ShippingMethodFilters.Contains(t.ShippingMethodId));

                if (TaxCodeExceptionsInvoiceFilterGroup.PromisedDateFromFilter.HasValue)
                    filter = PredicateBuilder.And(filter, s => s.PromisedDate >= TaxCodeExceptionsInvoiceFilterGroup.PromisedDateFromFilter);

                if (TaxCodeExceptionsInvoiceFilterGroup.PromisedDateToFilter.HasValue)
                    filter = PredicateBuilder.And(filter, s => s.PromisedDate <= TaxCodeExceptionsInvoiceFilterGroup.PromisedDateToFilter);
                
                if (!string.IsNullOrEmpty(TaxCodeExceptionsInvoiceFilterGroup.ReferenceForCardFromFilter))
                {
                    // The bound is upper-cased once and captured, and each row's reference is
                    // upper-cased too, so the test ignores case. For example, a lower bound "ab"
                    // keeps "Ac" because "AC" sorts after "AB". Rows with no reference fail this
                    // test.
                    var POFrom = TaxCodeExceptionsInvoiceFilterGroup.ReferenceForCardFromFilter.ToUpper();
                    filter = PredicateBuilder.And(filter, s => !string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POFrom) >= 0);
                }

                if (!string.IsNullOrEmpty(TaxCodeExceptionsInvoiceFilterGroup.ReferenceForCardToFilter))
                {
                    var POTo = TaxCodeExceptionsInvoiceFilterGroup.ReferenceForCardToFilter.ToUpper();

                    // With only an upper bound, rows with a null or empty reference are kept
                    // alongside those at or below it. When a lower bound is also set, the
                    // lower-bound test above already rejects such rows.
                    if (string.IsNullOrEmpty(TaxCodeExceptionsInvoiceFilterGroup.ReferenceForCardFromFilter))
                    {
                        filter = PredicateBuilder.And(filter,
                          s => (!string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POTo) <= 0) || string.IsNullOrEmpty(s.ReferenceForCard));
                    }
                    else
                    {
                        filter = PredicateBuilder.And(filter,
                          s => !string.IsNullOrEmpty(s.ReferenceForCard) && s.ReferenceForCard.ToUpper().CompareTo(POTo) <= 0);
                    }
                }

                // TaxExceptionType.All adds no condition. NoCode keeps rows whose EnteredCode
                // equals the empty string, and DifferentCode keeps rows whose EnteredCode does
                // not.
                if (SelectedExceptionType == TaxExceptionType.NoCode)
                {
                    filter = PredicateBuilder.And(filter, a => a.EnteredCode == string.Empty);
                }
                else if (SelectedExceptionType == TaxExceptionType.DifferentCode)
                {
                    filter = PredicateBuilder.And(filter, a => a.EnteredCode != string.Empty);
                }

                // GetValueOrDefault turns a missing foreign currency into 0, so such rows pass
                // only if 0 is in the list.
                if (TaxCodeExceptionsInvoiceFilterGroup.CurrencyFilters != null)
                    filter = PredicateBuilder.And(filter, t => TaxCodeExceptionsInvoiceFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.GetValueOrDefault()));
            }

            // Applied outside the group block, so by default rows with an Amount of exactly 0 are
            // removed.
            if (!IncludeZeroBalance)
            {
                filter = PredicateBuilder.And(filter, a => a.Amount != 0);
            }

            return filter;
        }

        /// <summary>
        /// For example, a fresh instance returns false here, and setting IncludeZeroBalance to true
        /// or choosing any exception type other than All makes it true.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return SelectedExceptionType != TaxExceptionType.All ||
                       SelectedTxnType != 0 ||
                       SelectedStatusType != SalePurchaseReportStatus.All ||
                       SelectedDefaultCodeType != DefaultCodeType.AccountCode ||
                       IncludeZeroBalance ||
                       TaxCodeExceptionsInvoiceFilterGroup.HasFilters();
            }
        }
    }
}
