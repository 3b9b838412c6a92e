/*
 * Maps each filter on the sale filter group to a key of the sale additional-filters window, so
 * committed window results reach the matching filter property. The class accepts any data view
 * model derived from BaseSaleDataViewModel. It builds its ResultCommittingList against that
 * model's FilterPropertyProvider.SaleFilterGroup. Subclasses call this method first and then
 * append their own entries.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class BaseSaleAdditionalFilters<TDVM, DM> : AdditionalFiltersWindowViewModelBase<TDVM, SaleAdditionalFilterView>
        where TDVM : BaseSaleDataViewModel<DM> where DM : class, IRFSalesBaseDataModel
    {
        public BaseSaleAdditionalFilters(TDVM dvm) : base(dvm)
        {
        }

        /// <summary>
        /// Hides the base property under the same type.
        /// </summary>
        protected TDVM DataViewModel => base.DataViewModel;

        /// <summary>
        /// Every entry pairs a property selector on the filter group with a mapping key from one of
        /// the filter windows. Overrides add to the list this returns, so an entry dropped here is
        /// lost for every sale report that derives from this class.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();
            // SaleFilterGroup is read once here, so every entry below targets this same group
            // instance.
            var vmToEdit = DataViewModel.FilterPropertyProvider.SaleFilterGroup;

            // The from/to pairs take their keys from the shared range filters. The ID, amount and
            // promised-date bounds each map to two separate properties.
            resultCommittingList.Set(vmToEdit, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            resultCommittingList.Set(vmToEdit, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            resultCommittingList.Set(vmToEdit, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            resultCommittingList.Set(vmToEdit, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            resultCommittingList.Set(vmToEdit, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            resultCommittingList.Set(vmToEdit, obj => obj.ReferralSourceFilters,
                ReferralSourceSelectionWindow.MappingKeys.ReferralSourceIds);
            resultCommittingList.Set(vmToEdit, obj => obj.ShippingMethodFilters,
                ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            resultCommittingList.Set(vmToEdit, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            resultCommittingList.Set(vmToEdit, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The customer PO keys of the sale view feed the ReferenceForCard properties. The
            // names differ, but the key and property lines up here.
            resultCommittingList.Set(vmToEdit, obj => obj.ReferenceForCardFromFilter,
                SaleAdditionalFilterView.MappingKeys.CustomerPOFrom);
            resultCommittingList.Set(vmToEdit, obj => obj.ReferenceForCardToFilter,
                SaleAdditionalFilterView.MappingKeys.CustomerPOTo);
            resultCommittingList.Set(vmToEdit, obj => obj.IdentifierFilter, SaleAdditionalFilterView.MappingKeys.Identifiers);
            // The currency selection commits into the string sequence CurrencyFilters. The other
            // selection windows feed integer id sequences.
            resultCommittingList.Set(vmToEdit, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return resultCommittingList;
        }
    }
}
