/*
 * Links each filter value that the additional-filters window edits to a property on the purchase
 * bill filter group. DefineResultCommittingList pairs each group property, chosen by a lambda,
 * with a mapping key taken from a shared filter control or from
 * PurchaseBillTransactionsAdditionalFilterView itself. The group is read from the data view
 * model's FilterPropertyProvider on each call, so the list targets whichever BillFilterGroup the
 * provider holds at that moment.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class
        PurchaseBillTransactionsAdditionalFilters :
            AdditionalFiltersWindowViewModelBase<PurchaseBillTransactionsDataViewModel,
                PurchaseBillTransactionsAdditionalFilterView>
    {
        public PurchaseBillTransactionsAdditionalFilters(PurchaseBillTransactionsDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Returns the base DataViewModel typed as PurchaseBillTransactionsDataViewModel, which
        /// gives the method below access to FilterPropertyProvider.BillFilterGroup.
        /// </summary>
        protected PurchaseBillTransactionsDataViewModel DataViewModel => base.DataViewModel;

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var cList = new ResultCommittingList();
            var filterGroup = DataViewModel.FilterPropertyProvider.BillFilterGroup;
            // ID and amount ranges each take two entries, one per bound, keyed by the From and To
            // keys of the matching range control.
            cList.Set(filterGroup, f => f.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            cList.Set(filterGroup, f => f.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            cList.Set(filterGroup, f => f.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            cList.Set(filterGroup, f => f.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // Categories, shipping methods and currencies map to id selections, matching the
            // IEnumerable<int> properties on the filter group.
            cList.Set(filterGroup, f => f.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            cList.Set(filterGroup, f => f.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            cList.Set(filterGroup, f => f.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            cList.Set(filterGroup, f => f.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // Supplier invoice bounds and memo use keys declared on the view itself rather than on
            // a shared filter control.
            cList.Set(filterGroup, f => f.SupplierInvFromFilter,
                PurchaseBillTransactionsAdditionalFilterView.MappingKeys.SupplierInvNoFrom);
            cList.Set(filterGroup, f => f.SupplierInvToFilter,
                PurchaseBillTransactionsAdditionalFilterView.MappingKeys.SupplierInvNoTo);
            cList.Set(filterGroup, f => f.Memo, PurchaseBillTransactionsAdditionalFilterView.MappingKeys.Memo);
            cList.Set(filterGroup, f => f.CurrencyFilters,CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            
            return cList;
        }
    }
}
