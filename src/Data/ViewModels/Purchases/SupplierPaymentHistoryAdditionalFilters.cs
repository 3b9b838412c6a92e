/*
 * Tells the supplier payment history report's additional-filters window where to commit each
 * input's value. Every entry pairs one property of the filter group, held by the report's filter
 * properties, with a mapping key. Keys for the ID, amount and session date ranges and for the
 * category, shipping method, currency and user pickers come from shared filter views under the
 * Common alias. The PO, supplier invoice number and memo keys come from this report's own view
 * through the Mappings alias.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using Mappings = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases.SupplierPaymentHistoryAdditionalFilterView.MappingKeys;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    // Declared here so that it is found before the namespace Data.ViewModels.Common.
    using Common = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

    public class SupplierPaymentHistoryAdditionalFilters : AdditionalFiltersWindowViewModelBase<SupplierPaymentHistoryDataViewModel, FilterViews.Purchases.SupplierPaymentHistoryAdditionalFilterView>
    {
        public SupplierPaymentHistoryAdditionalFilters(SupplierPaymentHistoryDataViewModel dvm)
            : base(dvm)
        {
        }

        protected SupplierPaymentHistoryDataViewModel DataViewModel { get { return base.DataViewModel; } }

        protected override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base.ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList Mapping = new Data.ViewModels.FilterViews.Base.ResultCommittingList();
            // This is the group that the filter properties build on first access, so committed
            // values land in the same group that HasFilters inspects.
            SupplierPaymentHistoryFilterGroup filterGroup = DataViewModel.FilterPropertyProvider.SupplierPaymentHistoryFilterGroup;

            // Each range contributes two entries, one for each end, both taking their keys from
            // the same shared view.
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.IDFromFilter, Common.IDRangeFilter.MappingKeys.IDFrom);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.IDToFilter, Common.IDRangeFilter.MappingKeys.IDTo);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.AmountFromFilter, Common.AmountRangeFilter.MappingKeys.AmountFrom);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.AmountToFilter, Common.AmountRangeFilter.MappingKeys.AmountTo);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.CategoryFilters, Common.CategoriesSelectionWindow.MappingKeys.Categories);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.ShippingMethodFilters, Common.ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.SessionDateFromFilter, Common.DateRangeFilter.MappingKeys.DateFrom);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.SessionDateToFilter, Common.DateRangeFilter.MappingKeys.DateTo);
            // These keys belong to this report's own filter view rather than to the shared ones.
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.POFromFilter, Mappings.POFrom);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.POToFilter, Mappings.POTo);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.SupplierInvoiceNoFromFilter, Mappings.SupplierInvoiceNoFrom);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.SupplierInvoiceNoToFilter, Mappings.SupplierInvoiceNoTo);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.Memo, Mappings.Memo);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.CurrencyFilters, Common.CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            Mapping.Set(filterGroup, (SupplierPaymentHistoryFilterGroup x) => x.UserFilters, Common.UserSelectionWindow.MappingKeys.UserIDs);

            return Mapping;
        }
    }
}
