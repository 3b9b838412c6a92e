/*
 * Connects the closed-invoices payment report's additional-filters window to two groups on the
 * data view model's FilterPropertyProvider. The three custom-list descriptions map onto the card
 * filter group. The currency selection window's currency ids map onto
 * SaleFilterGroup.CurrencyFilters, which
 * CustomerPaymentClosedInvoicesFilterProperties.BuildFilters tests against each row's
 * ForeignCurrencyId.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

    public class CustomerPaymentClosedInvoicesAdditionalFilters : AdditionalFiltersWindowViewModelBase<CustomerPaymentClosedInvoicesDataViewModel, AnalyseSalesBaseAdditionalFilterView>
    {
        public CustomerPaymentClosedInvoicesAdditionalFilters(CustomerPaymentClosedInvoicesDataViewModel dvm)
            : base(dvm)
        {
        }

        protected CustomerPaymentClosedInvoicesDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();

            var cardFilterGroup = this.DataViewModel.FilterPropertyProvider.CardFilterGroup;

            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);

            // The currency selection goes to the sale group's list, not to the separate top-level
            // CurrencyFilters property of the filter properties.
            var saleFilterGroup = DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            committingList.Set(saleFilterGroup, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return committingList;
        }
    }
}
