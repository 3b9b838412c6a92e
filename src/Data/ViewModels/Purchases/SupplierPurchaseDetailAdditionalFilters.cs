/*
 * Binds the supplier purchase detail report's extra filter values to the controls of the
 * additional filter view. The override extends the base list of bindings. It takes two filter
 * groups from the view model's filter property provider and pairs one property of each group with
 * a mapping key of PurchaseAdditionalFilterView.
 */
using Huxley.PresentationDomain.Reports.FilterModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;

    public class SupplierPurchaseDetailAdditionalFilters : BasePurchaseAdditionalFilters<SupplierPurchaseDetailDataViewModel, RFSupplierPurchasesDetailDataModel>
    {
        public SupplierPurchaseDetailAdditionalFilters(SupplierPurchaseDetailDataViewModel dvm)
            : base(dvm)
        {
        }


        protected override ResultCommittingList DefineResultCommittingList()
        {
            var results = base.DefineResultCommittingList();
            // Both casts are direct, so they throw InvalidCastException unless the provider is a
            // SupplierPurchaseFilterProperties; SupplierPurchaseDetailDataViewModel's
            // FilterPropertyProvider getter creates exactly that type.
            var purchaseFilterGroup = (SupplierPurchaseFilterGroup<RFSupplierPurchasesDetailDataModel>)this.DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;
            var supplierFilterGroup = ((SupplierPurchaseFilterProperties<RFSupplierPurchasesDetailDataModel>)this.DataViewModel.FilterPropertyProvider).SupplierFilterGroup;

            // Use this pattern to add commitments for your filters.
            // first argument: the filter group that has the filters
            // second argument: property of the filter group
            // third argument: MappingKey. (This is something defines in the filter control view)

            results.Set(purchaseFilterGroup, obj => obj.IdentifierFilter, PurchaseAdditionalFilterView.MappingKeys.Identifiers);
            // The three custom list descriptions are read from the supplier group rather than the
            // purchase group, and each goes to its own CustomList mapping key.
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc1, PurchaseAdditionalFilterView.MappingKeys.CustomList1);
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc2, PurchaseAdditionalFilterView.MappingKeys.CustomList2);
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc3, PurchaseAdditionalFilterView.MappingKeys.CustomList3);

            return results;
        }
    }
}
