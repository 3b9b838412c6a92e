using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Filter properties of the sale detail by salesperson: the selected salespersons, which the
    /// data view model also passes to the data factory, and the salesperson card custom lists and
    /// identifiers, applied to the loaded rows.
    /// </summary>
    [Serializable]
    public class NewSalesPersonSaleFilterProperties<DM> : BaseSaleFilterProperties<DM>, ISalesPersonSaleFilterProperties
        where DM : NewRFCustomerSaleSummaryDataModel
    {
        private CardSummaryCardFilterGroup _salesPersonFilterGroup;
        private SalesPersonSaleFilterGroup<DM> _saleFilterGroup;

        /// <summary>
        /// The groups are reset in place, so references held by the additional filters stay valid.
        /// </summary>
        public override void ResetFilters()
        {
            SalesPersonFilters = null;
            SalesPersonFilterGroup.Reset();
            base.ResetFilters();
        }

        /// <summary>
        /// Each condition is ANDed onto the base predicate. A null salesperson list means all
        /// salespersons, while an empty one matches no sale.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var result = base.BuildFilters();

            if (SalesPersonFilters != null)
            {
                result = result.And(t => SalesPersonFilters.Contains(t.SalePersonId));
            }

            // Custom lists and identifiers are those of the salesperson card, not the customer's.
            if (!string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc1))
            {
                result = result.And(t => t.SalePerson != null && t.SalePerson.CustomListValue1 == SalesPersonFilterGroup.CustomListDesc1);
            }
            if (!string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc2))
            {
                result = result.And(t => t.SalePerson != null && t.SalePerson.CustomListValue2 == SalesPersonFilterGroup.CustomListDesc2);
            }
            if (!string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc3))
            {
                result = result.And(t => t.SalePerson != null && t.SalePerson.CustomListValue3 == SalesPersonFilterGroup.CustomListDesc3);
            }

            // Reads the field, so building filters never creates the group.
            if (_saleFilterGroup != null && !string.IsNullOrEmpty(_saleFilterGroup.IdentifierFilter))
            {
                // Each character of the filter must occur somewhere in the identifier, in any order.
                result = result.And(t => t.SalePerson != null && !string.IsNullOrEmpty(t.SalePerson.Identifier) && _saleFilterGroup.IdentifierFilter.All(c => t.SalePerson.Identifier.Contains(c)));
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the salesperson card ids to include.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> SalesPersonFilters { get; set; }

        /// <summary>
        /// Gets the custom list filters of the salesperson cards.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public CardSummaryCardFilterGroup SalesPersonFilterGroup
        {
            get { return _salesPersonFilterGroup ?? (_salesPersonFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get { return _saleFilterGroup ?? (_saleFilterGroup = new SalesPersonSaleFilterGroup<DM>()); }
        }

        /// <summary>
        /// True when exactly one currency is selected in the sale filter group.
        /// </summary>
        public bool IsSingleCurrency
        {
            get { return SaleFilterGroup.CurrencyFilters != null && SaleFilterGroup.CurrencyFilters.Count() == 1; }
        }

        public override bool HasFilters
        {
            get
            {
                return IsUsingOriginalCurrency
                    || (SalesPersonFilters != null && SalesPersonFilters.Any())
                    || !string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(SalesPersonFilterGroup.CustomListDesc3)
                    || SaleFilterGroup.HasFilters;
            }
        }
    }
}
