/*
 * Connects the additional-filters window of the GST paid report to the data view model's
 * CustomFilterProperties. DefineResultCommittingList pairs each filter property with a mapping
 * key. The keys come from the identifier filter, this report's own filter view and the currency
 * selection window. Before filtering runs, GstHelper's AFW_RequeryCardFilters is called on the
 * data view model.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class GstPaidAdditionalFiltersViewModel :
        AdditionalFiltersWindowViewModelBase<IGstBaseDataViewModel, GstPaidAdditionalFiltersView>
    {
        public GstPaidAdditionalFiltersViewModel(IGstBaseDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// There is one Set call per property. The tax display choice is bound here as
        /// PurchaseValuesIncludeTax under the DisplayPurchaseValues key.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rcl = new ResultCommittingList();
            var fp = DataViewModel.CustomFilterProperties;

            rcl.Set(fp, o => o.Identifiers, IdentifierFilter.MappingKeys.Identifier);
            rcl.Set(fp, o => o.PostcodeFrom, GstPaidAdditionalFiltersView.MappingKeys.PostcodeFrom);
            rcl.Set(fp, o => o.PostcodeTo, GstPaidAdditionalFiltersView.MappingKeys.PostcodeTo);
            rcl.Set(fp, o => o.LastContactBefore, GstPaidAdditionalFiltersView.MappingKeys.LastContactBefore);
            rcl.Set(fp, o => o.RecontactBy, GstPaidAdditionalFiltersView.MappingKeys.RecontactBy);
            rcl.Set(fp, o => o.CollectedPaid, GstPaidAdditionalFiltersView.MappingKeys.CollectPaid);
            rcl.Set(fp, o => o.PurchaseValuesIncludeTax, GstPaidAdditionalFiltersView.MappingKeys.DisplayPurchaseValues);
            rcl.Set(fp, o => o.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return rcl;
        }

        /// <summary>
        /// The result is always true, so this hook never stops filtering. The card filters are
        /// requeried first.
        /// </summary>
        public override bool OnSetFilters_PreFiltering()
        {
            GstHelper.Instance.AFW_RequeryCardFilters(DataViewModel);
            return true;
        }
    }
}
