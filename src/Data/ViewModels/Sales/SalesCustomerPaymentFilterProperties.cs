/*
 * Collects the user's filter choices for the customer payment report and turns them into one
 * predicate over payment data models. BuildFilters starts from an always-true expression and ANDs
 * in one clause for each filter that is set, reading the identifier text, the selected card IDs
 * and the lazily created card and sale filter groups. HasFilters reports whether any of those
 * values differs from its reset state, and ResetFilters returns every value to that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
	public class SalesCustomerPaymentFilterProperties : ReportFilterProperties<RFSalesCustomerPaymentDataModel>, ISalesCustomerPaymentFilterProperties {
        #region Fields

        private CardSummaryCardFilterGroup _cardFilterGroup;
        private SalesCustomerPaymentFilterGroup _saleFilterGroup;
        #endregion

        /// <summary>
        /// Original currency is the default display, so it does not count as a filter in
        /// HasFilters.
        /// </summary>
        public SalesCustomerPaymentFilterProperties() {
            IsUsingOriginalCurrency = true;
        }

        public override void ResetFilters() {
            Identifier = string.Empty;
            CardFilters = null;
            IsUsingOriginalCurrency = true;
            // Both groups are created on first access by their getters, so resetting here never
            // meets null.
            CardFilterGroup.Reset();
            SaleFilterGroup.Reset();
        }

        protected override Expression<Func<RFSalesCustomerPaymentDataModel, bool>> BuildFilters() {
            var filters = PredicateBuilder.True<RFSalesCustomerPaymentDataModel>();

            // Each character of Identifier must appear somewhere in the sale person's identifier,
            // in any order: with Identifier "AB", a sale person identifier "BXA" passes while "AX"
            // fails.
            if (!(string.IsNullOrEmpty(Identifier))) {
                foreach (char alphabet in Identifier.ToCharArray()) {
                    // The character is converted to a string for Contains and held in a
                    // per-iteration local that the lambda captures.
                    string myAlphabet = alphabet.ToString();
                    filters = PredicateBuilder.And(filters, a => !string.IsNullOrEmpty(a.SalePerson.Identifier) && a.SalePerson.Identifier.Contains(myAlphabet));
                }    
            }

            if (CardFilters != null) {
                // A non-null card list, even an empty one, restricts rows to sale persons whose Id
                // is in it.
                filters = PredicateBuilder.And(filters, t => CardFilters.Contains(t.SalePerson.Id));
            }

            // An empty custom list description leaves that list unfiltered, while each filled one
            // requires an exact match on the sale person's corresponding custom list.
            if (CardFilterGroup != null) {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)) {
                    filters = PredicateBuilder.And(filters, t => t.Card != null && t.SalePerson.CustomList1 == CardFilterGroup.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)) {
                    filters = PredicateBuilder.And(filters, t => t.Card != null && t.SalePerson.CustomList2 == CardFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)) {
                    filters = PredicateBuilder.And(filters, t => t.Card != null && t.SalePerson.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
            }

            // The currency selection from the sale group is matched against each payment's foreign
            // currency ID.
            if (SaleFilterGroup.CurrencyFilters != null) {
                filters = PredicateBuilder.And(filters, t => SaleFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
            }
            
            return filters;
        }

        #region Public Properties

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public CardSummaryCardFilterGroup CardFilterGroup {
            get {
                if (_cardFilterGroup == null) {
                    _cardFilterGroup = new CardSummaryCardFilterGroup();
                }

                return _cardFilterGroup;
            }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public SalesCustomerPaymentFilterGroup SaleFilterGroup {
            get {
                if (_saleFilterGroup == null) {
                    _saleFilterGroup = new SalesCustomerPaymentFilterGroup();
                }

                return _saleFilterGroup;
            }
        }
        #endregion

        /// <summary>
        /// IsUsingOriginalCurrency counts as a filter only when multi-currency is enabled and it
        /// has been switched off from its default of true.
        /// </summary>
        public override bool HasFilters 
        {
            get 
            {
                return  CardFilters != null || 
                        !string.IsNullOrEmpty(Identifier) || 
                        (RFDataViewModelFactory.UseMultiCurrency && !IsUsingOriginalCurrency) || 
                        SaleFilterGroup.CurrencyFilters != null ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) ||
                        !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3);
            }
        }
	}
}
