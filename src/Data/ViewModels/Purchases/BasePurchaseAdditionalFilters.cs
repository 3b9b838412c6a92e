#region Usings

// Default
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter window for purchase reports whose data view model is a BasePurchaseDataViewModel. It
    /// binds the purchase filter group's additional filter properties to mapping keys of the
    /// controls on PurchaseAdditionalFilterView.
    /// </summary>
    public class BasePurchaseAdditionalFilters<TDVM, DM> : AdditionalFiltersWindowViewModelBase<TDVM, PurchaseAdditionalFilterView>
        where TDVM : BasePurchaseDataViewModel<DM>
        where DM : class, IRFPurchasesBaseDataModel
    {
        #region Constructor

        public BasePurchaseAdditionalFilters(TDVM dvm) : base(dvm)
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Builds the property-to-key mapping. Each Set pairs a selector on the filter group with
        /// the key of the control that edits that value: ID range, amount range, categories,
        /// shipping methods, promised date range, supplier invoice number range and currencies.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList list = new ResultCommittingList();
            // The group is fetched from the view model's filter property provider each time this
            // runs, so the list binds to whatever group the provider holds at that moment.
            BasePurchaseFilterGroup<DM> filterGroup = this.DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;

            list.Set(filterGroup, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            list.Set(filterGroup, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            list.Set(filterGroup, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set(filterGroup, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            list.Set(filterGroup, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            list.Set(filterGroup, obj => obj.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            // Promised dates reuse the generic DateRangeFilter keys, and supplier invoice numbers
            // use keys declared on PurchaseAdditionalFilterView itself.
            list.Set(filterGroup, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set(filterGroup, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            list.Set(filterGroup, obj => obj.SupplierInvNoFromFilter, PurchaseAdditionalFilterView.MappingKeys.SupplierInvNoFrom);
            list.Set(filterGroup, obj => obj.SupplierInvNoToFilter, PurchaseAdditionalFilterView.MappingKeys.SupplierInvNoTo);
            list.Set(filterGroup, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }

        #endregion Methods
    }
}
