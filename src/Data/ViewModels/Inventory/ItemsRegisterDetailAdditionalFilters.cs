/*
 * Lets the additional filters window for the items register detail report edit the three item
 * custom list descriptions. DefineResultCommittingList links CustomListDesc1, CustomListDesc2 and
 * CustomListDesc3 on the view model's ItemFilterGroup to the matching CustomList1 to CustomList3
 * keys of ItemsAdditionalFilterView, using the base class's dataViewModel.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ItemsRegisterDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsRegisterDetailDataViewModel, ItemsAdditionalFilterView>
    {
        public ItemsRegisterDetailAdditionalFilters(ItemsRegisterDetailDataViewModel dvm) : base(dvm)
        {
        }
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // Every mapping targets this single ItemFilterGroup instance from the view model's
            // filter properties.
            var itemFilterGroup = dataViewModel.FilterPropertyProvider.ItemFilterGroup;

            list.Set(itemFilterGroup, obj => obj.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(itemFilterGroup, obj => obj.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(itemFilterGroup, obj => obj.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);
            return list;
        }
    }

}
