/*
 * Connects the item transactions report's additional-filters window to the filter state of its
 * data view model. The base window class gets the data view model and the view type through its
 * generic arguments and its constructor. The override here supplies the list that pairs each
 * ItemFilterGroup property with the mapping key of the control that edits it.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.FilterViews;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.ModelViewHelpers;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ItemTransactionsAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemTransactionsDataViewModel, ItemTransactionsAdditionalFilterView>
    {
        #region [====== Constructors ======]

        public ItemTransactionsAdditionalFilters(ItemTransactionsDataViewModel dvm)
            : base(dvm)
        {}

        #endregion

        #region [====== Protected Properties ======]

        /// <summary>
        /// Hides the base member of the same name and returns its value; the override below reaches
        /// FilterPropertyProvider through it.
        /// </summary>
        protected ItemTransactionsDataViewModel DataViewModel { get { return base.DataViewModel; } }

        #endregion

        #region [====== Overrides ======]

        /// <summary>
        /// Builds a new list on each call with fourteen entries: three custom-list descriptions,
        /// the ID, amount and session date range bounds, the memo, and the card, category, user and
        /// currency ID selections.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var result = new ResultCommittingList();

            // Read once, so every entry below is bound to the same group object. Range bounds use
            // the keys of the shared range filter controls, and the ID lists use the keys of their
            // selection windows.
            var itemFilterGroup = this.DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            result.Set(itemFilterGroup, obj => obj.CustomListDesc1, ItemTransactionsAdditionalFilterView.MappingKeys.CustomList1);
            result.Set(itemFilterGroup, obj => obj.CustomListDesc2, ItemTransactionsAdditionalFilterView.MappingKeys.CustomList2);
            result.Set(itemFilterGroup, obj => obj.CustomListDesc3, ItemTransactionsAdditionalFilterView.MappingKeys.CustomList3);
            result.Set(itemFilterGroup, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            result.Set(itemFilterGroup, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            result.Set(itemFilterGroup, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            result.Set(itemFilterGroup, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            result.Set(itemFilterGroup, obj => obj.SessionDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            result.Set(itemFilterGroup, obj => obj.SessionDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            result.Set(itemFilterGroup, obj => obj.Memo, ItemTransactionsAdditionalFilterView.MappingKeys.Memo);
            result.Set(itemFilterGroup, obj => obj.CardFilters, CardsSelectionWindow.MappingKeys.Cards);
            result.Set(itemFilterGroup, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            result.Set(itemFilterGroup, obj => obj.UserFilters, UserSelectionWindow.MappingKeys.UserIDs);
            result.Set(itemFilterGroup, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            
            return result;
        }

        #endregion
    }
}
