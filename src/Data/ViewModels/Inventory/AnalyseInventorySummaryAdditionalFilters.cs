/*
 * Binds the three custom-list description filters of the inventory summary report to the
 * additional filters window. Its committing list pairs each CustomListDesc property of the data
 * view model's item filter group with the matching mapping key of ItemsAdditionalFilterView.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Customer;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// View Model for the additional filters control loaded when the user clicks on the associated button in the
    /// ribbon window.
    /// </summary>
    public class AnalyseInventorySummaryAdditionalFilters :
        AdditionalFiltersWindowViewModelBase<AnalyseInventorySummaryDataViewModel, ItemsAdditionalFilterView>
    {
        public AnalyseInventorySummaryAdditionalFilters(AnalyseInventorySummaryDataViewModel dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rcl = new ResultCommittingList();
            // The filter group is read from the provider on each call. The provider creates it
            // once, wrapping the RfItemFilterGroup held by its request filter properties, so these
            // three values travel with the request passed to the data factory.
            var filters = dataViewModel.FilterPropertyProvider.ItemFilterGroup;

            rcl.Set(filters, obj => obj.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
            rcl.Set(filters, obj => obj.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
            rcl.Set(filters, obj => obj.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);

            return rcl;
        }



    }
}
