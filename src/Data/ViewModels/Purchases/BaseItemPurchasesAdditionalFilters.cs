/*
 * Declares which values the purchase additional-filters window commits back to its data view
 * model. DefineResultCommittingList pairs each filter property of the data view model's purchase
 * filter group with the mapping key of the window control that edits it. The base window view
 * model consumes this list. The group object is the one exposed by the data view model passed to
 * the constructor.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// The basic structure for PurchaseByItem sales filtering window
    /// </summary>
    public class BaseItemPurchasesAdditionalFilters<TDVM, DM, TFilterProperties>
        : AdditionalFiltersWindowViewModelBase<TDVM, PurchaseAdditionalFilterView>
        where TDVM : BaseItemPurchasesDataViewModel<DM, TFilterProperties>
        where DM : class, IRFDataModel
        where TFilterProperties : class, IRfBasePurchaseFilterProperties, new()
    {
        #region Constructor
        //--------------------------------------------------------------------------------------
        /// <summary>
        ///     Constructor of the Search window view model.
        /// </summary>
        /// <param name="dvm">DataViewModel</param>
        public BaseItemPurchasesAdditionalFilters(TDVM dvm)
            : base(dvm)
        {
        }
        #endregion

        #region Implements methods
        //--------------------------------------------------------------------------------------
        /// <summary>
        /// Definition of the list of properties that need to return to the data view model.
        /// </summary>
        /// <returns></returns>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var results = new ResultCommittingList();

            // The group comes from the data view model's FilterPropertyProvider, so committed
            // values land in that shared group and, through it, in its filter properties.
            var purchaseFilterGroup = DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;

            // Each Set call links a property selector on the group to a control mapping key; the
            // ID and amount bounds are set as from/to pairs against their range filters' keys.
            results.Set(purchaseFilterGroup, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            results.Set(purchaseFilterGroup, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            results.Set(purchaseFilterGroup, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            results.Set(purchaseFilterGroup, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // Category and shipping method entries carry id collections from selection windows
            // rather than single range bounds.
            results.Set(purchaseFilterGroup, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            results.Set(purchaseFilterGroup, obj => obj.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            results.Set(purchaseFilterGroup, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            results.Set(purchaseFilterGroup, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The supplier invoice number keys are defined on PurchaseAdditionalFilterView itself,
            // unlike the other keys, which come from shared range filters and selection windows.
            results.Set(purchaseFilterGroup, obj => obj.SupplierInvNoFromFilter, PurchaseAdditionalFilterView.MappingKeys.SupplierInvNoFrom);
            results.Set(purchaseFilterGroup, obj => obj.SupplierInvNoToFilter, PurchaseAdditionalFilterView.MappingKeys.SupplierInvNoTo);

            return results;
        }
        #endregion
    }
}
