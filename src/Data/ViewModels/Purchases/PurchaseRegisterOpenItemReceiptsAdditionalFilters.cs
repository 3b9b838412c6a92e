/*
 * Declares how the fields of the open item receipts additional filters window commit their values
 * into the filter groups of the owning data view model. The mapping is rebuilt on each call to
 * DefineResultCommittingList. It uses the card and purchases filter groups that the data view
 * model's filter property provider exposes at that moment.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class PurchaseRegisterOpenItemReceiptsAdditionalFilters :AdditionalFiltersWindowViewModelBase<PurchaseRegisterOpenItemReceiptsDataViewModel,
        PurchaseRegisterOpenItemReceiptsAdditionalFilterView>
    {
        public PurchaseRegisterOpenItemReceiptsAdditionalFilters(PurchaseRegisterOpenItemReceiptsDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Hides the inherited DataViewModel with a same-named member that only returns the base
        /// value. Code in this class reaches FilterPropertyProvider through it.
        /// </summary>
        protected PurchaseRegisterOpenItemReceiptsDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Each Set call pairs a filter group property, picked by the lambda, with the mapping
            // key of the field that supplies it. Keys for shared controls come from those
            // controls' own MappingKeys; the rest come from this window's view.
            var resultCommittingList = new ResultCommittingList();

            // The three custom list keys map onto the card filter group, not the purchases group.
            CardSummaryCardFilterGroup cardFilterGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;
            resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc1, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc2, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc3, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.CustomList3);

            // Ranges are set as From and To property pairs. The promised date range reuses the
            // generic DateRangeFilter keys, so values under those keys feed PromisedDateFromFilter
            // and PromisedDateToFilter.
            PurchasesFilterGroup group = DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;
            resultCommittingList.Set(group, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            resultCommittingList.Set(group, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            resultCommittingList.Set(group, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            resultCommittingList.Set(group, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // The categories, shipping methods and currencies selection windows feed collection
            // filters on the purchases group rather than single values.
            resultCommittingList.Set(group, obj => obj.CategoryFilters, FilterViews.Common.CategoriesSelectionWindow.MappingKeys.Categories);
            resultCommittingList.Set(group, obj => obj.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            resultCommittingList.Set(group, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            resultCommittingList.Set(group, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            resultCommittingList.Set(group, obj => obj.SupplierInvoiceNoFromFilter, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.SupplierInvoiceNoFrom);
            resultCommittingList.Set(group, obj => obj.SupplierInvoiceNoToFilter, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.SupplierInvoiceNoTo);
            resultCommittingList.Set(group, obj => obj.Identifier, PurchaseRegisterOpenItemReceiptsAdditionalFilterView.MappingKeys.Identifier);
            resultCommittingList.Set(group, obj => obj.CurrencyFilters, FilterViews.Common.CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return resultCommittingList;
        }
    }
}
