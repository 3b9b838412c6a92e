/*
 * Connects the additional-filters window of the GST collected report to the data view model's
 * CustomFilterProperties. DefineResultCommittingList pairs each filter property with a mapping
 * key. The keys come from the identifier filter, this report's own filter view and the currency
 * selection window. Before filtering runs, the window asks GstHelper to run AFW_RequeryCardFilters
 * on the data view model.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class GstCollectedAdditionalFiltersViewModel :
        AdditionalFiltersWindowViewModelBase<IGstBaseDataViewModel, GstCollectedAdditionalFiltersView>
    {
        public GstCollectedAdditionalFiltersViewModel(IGstBaseDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// There is one Set call per property. The tax display choice is bound here as
        /// SaleValuesIncludeTax under the DisplaySaleValues key.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rcl = new ResultCommittingList();
            var fp = DataViewModel.CustomFilterProperties;

            rcl.Set(fp, o => o.Identifiers, IdentifierFilter.MappingKeys.Identifier);
            rcl.Set(fp, o => o.PostcodeFrom, GstCollectedAdditionalFiltersView.MappingKeys.PostcodeFrom);
            rcl.Set(fp, o => o.PostcodeTo, GstCollectedAdditionalFiltersView.MappingKeys.PostcodeTo);
            rcl.Set(fp, o => o.LastContactBefore, GstCollectedAdditionalFiltersView.MappingKeys.LastContactBefore);
            rcl.Set(fp, o => o.RecontactBy, GstCollectedAdditionalFiltersView.MappingKeys.RecontactBy);
            rcl.Set(fp, o => o.CollectedPaid, GstCollectedAdditionalFiltersView.MappingKeys.CollectPaid);
            rcl.Set(fp, o => o.SaleValuesIncludeTax, GstCollectedAdditionalFiltersView.MappingKeys.DisplaySaleValues);
            rcl.Set(fp, o => o.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return rcl;
        }

        /// <summary>
        /// Returning true unconditionally means this step never stops filtering. The card filters
        /// are requeried before filtering goes on.
        /// </summary>
        public override bool OnSetFilters_PreFiltering()
        {
            GstHelper.Instance.AFW_RequeryCardFilters(DataViewModel);
            return true;
        }
    }
}
