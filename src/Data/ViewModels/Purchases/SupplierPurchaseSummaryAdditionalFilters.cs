/*
 * Binds the supplier purchase summary report's extra filters to the additional filter view. It
 * extends the base binding list with the purchase identifier filter and the supplier group's three
 * custom list descriptions, each tied to a mapping key of PurchaseAdditionalFilterView.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using Huxley.PresentationDomain.Reports.FilterModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierPurchaseSummaryAdditionalFilters : BasePurchaseAdditionalFilters<SupplierPurchaseSummaryDataViewModel, RFSupplierPurchasesSummaryDataModel>
    {
        public SupplierPurchaseSummaryAdditionalFilters(SupplierPurchaseSummaryDataViewModel dvm) 
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var results = base.DefineResultCommittingList();
            // The direct casts throw InvalidCastException unless the provider is
            // SupplierPurchaseFilterProperties, which SupplierPurchaseSummaryDataViewModel's
            // getter creates.
            var purchaseFilterGroup = (SupplierPurchaseFilterGroup<RFSupplierPurchasesSummaryDataModel>)this.DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;
            var supplierFilterGroup = ((SupplierPurchaseFilterProperties<RFSupplierPurchasesSummaryDataModel>)this.DataViewModel.FilterPropertyProvider).SupplierFilterGroup;

            // Bindings are added to the list built by the base class, and that same list is
            // returned.
            results.Set(purchaseFilterGroup, obj => obj.IdentifierFilter, PurchaseAdditionalFilterView.MappingKeys.Identifiers);
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc1, PurchaseAdditionalFilterView.MappingKeys.CustomList1);
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc2, PurchaseAdditionalFilterView.MappingKeys.CustomList2);
            results.Set(supplierFilterGroup, obj => obj.CustomListDesc3, PurchaseAdditionalFilterView.MappingKeys.CustomList3);

            return results;
        }
    }
}
