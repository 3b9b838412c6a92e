/*
 * Lets a user edit GST report filters in an extra window and copies the results back into the
 * report. DefineResultCommittingList pairs each property of the data view model's
 * CustomFilterProperties with a view mapping key, so the chosen values are written onto that
 * shared filter object. Before filtering runs, OnSetFilters_PreFiltering asks GstHelper to requery
 * the card filters for the same data view model.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class GstAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<IGstBaseDataViewModel, GstAdditionalFiltersView>
    {
        public GstAdditionalFiltersViewModel(IGstBaseDataViewModel dvm)
            : base(dvm)
        { }

        /// <summary>
        /// Each Set call binds one property, picked by lambda, to the key under which the window's
        /// control stores its value. Identifiers and CurrencyFilter take keys from the shared
        /// identifier filter and currency selection window, not from GstAdditionalFiltersView.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            var customProps = DataViewModel.CustomFilterProperties;

            list.Set(customProps, obj => obj.Identifiers, IdentifierFilter.MappingKeys.Identifier);
            list.Set(customProps, obj => obj.PostcodeFrom, GstAdditionalFiltersView.MappingKeys.PostcodeFrom);
            list.Set(customProps, obj => obj.PostcodeTo, GstAdditionalFiltersView.MappingKeys.PostcodeTo);
            list.Set(customProps, obj => obj.LastContactBefore, GstAdditionalFiltersView.MappingKeys.LastContactBefore);
            list.Set(customProps, obj => obj.RecontactBy, GstAdditionalFiltersView.MappingKeys.RecontactBy);
            list.Set(customProps, obj => obj.CollectedPaid, GstAdditionalFiltersView.MappingKeys.CollectPaid);
            list.Set(customProps, obj => obj.SaleValuesIncludeTax, GstAdditionalFiltersView.MappingKeys.DisplaySaleValues);
            list.Set(customProps, obj => obj.PurchaseValuesIncludeTax, GstAdditionalFiltersView.MappingKeys.DisplayPurchaseValues);
            list.Set(customProps, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }

        /// <summary>
        /// Always returns true after the requery, so filtering continues.
        /// </summary>
        public override bool OnSetFilters_PreFiltering()
        {
            GstHelper.Instance.AFW_RequeryCardFilters(DataViewModel);
            return true;
        }
    }
}
