using Huxley.PresentationDomain.Reports.FilterModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

    /// <summary>
    /// Additional filter view for the item purchase detail report, binding the item filter group's
    /// custom list descriptions to the filter view's mapping keys.
    /// </summary>
    public class ItemPurchaseDetailAdditionalFilters : BaseItemPurchasesAdditionalFilters<ItemPurchaseDetailDataViewModel, RFItemPurchasesDetailDataModel, RfItemPurchasesFilterProperties>
    {
        public ItemPurchaseDetailAdditionalFilters(ItemPurchaseDetailDataViewModel dvm)
            : base(dvm)
        {
        }


        protected override ResultCommittingList DefineResultCommittingList()
        {
            var results = base.DefineResultCommittingList();
            // The cast assumes the data view model's filter provider is an
            // ItemPurchaseFilterProperties for the detail data model; any other provider type
            // throws InvalidCastException here.
            var itemFilterGroup = ((ItemPurchaseFilterProperties<RFItemPurchasesDetailDataModel>)this.DataViewModel.FilterPropertyProvider).ItemFilterGroup;

            // Use this pattern to add commitments for your filters.
            // first argument: the filter group that has the filters
            // second argument: property of the filter group
            // third argument: MappingKey. (This is something defines in the filter control view)

            results.Set(itemFilterGroup, obj => obj.CustomListDesc1, PurchaseAdditionalFilterView.MappingKeys.CustomList1);
            // Each custom list slot maps to its own key, so the three Set calls must keep matching
            // indexes (Desc2 to CustomList2, and so on).
            results.Set(itemFilterGroup, obj => obj.CustomListDesc2, PurchaseAdditionalFilterView.MappingKeys.CustomList2);
            results.Set(itemFilterGroup, obj => obj.CustomListDesc3, PurchaseAdditionalFilterView.MappingKeys.CustomList3);

            return results;
        }
    }
}
