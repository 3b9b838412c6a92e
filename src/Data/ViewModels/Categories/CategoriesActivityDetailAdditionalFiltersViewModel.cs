/*
 * Gives the additional filters window of the categories activity detail report a list that pairs
 * each property of the report's filter group with the mapping key of the control that edits it.
 * The filter group comes from the data view model passed to the constructor. The override builds
 * and returns a new list each time it is called.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesActivityDetailAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CategoriesActivityDetailDataViewModel, CategoriesActivityDetailAdditionalFiltersView>
    {
        public CategoriesActivityDetailAdditionalFiltersViewModel(CategoriesActivityDetailDataViewModel dvm) : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();
            // The group is read once, so every pair below points at this one instance.
            // GetDataModels can later replace the FilterPropertyProvider that holds it.
            CategoriesActivityDetailFilterGroup filterproperties = DataViewModel.FilterPropertyProvider.CategoriesActivityDetailFilterGroup;
            // Range, date and selection keys come from shared filter types. Only the memo/payee
            // key belongs to this report's own view.
            committingList.Set(filterproperties, t => t.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            committingList.Set(filterproperties, t => t.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            committingList.Set(filterproperties, t => t.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            committingList.Set(filterproperties, t => t.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            committingList.Set(filterproperties, t => t.Memo_PayeeFilter, CategoriesActivityDetailAdditionalFiltersView.MappingKeys.MemoPayee);
            // The session properties take the generic date-range keys.
            committingList.Set(filterproperties, t => t.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            committingList.Set(filterproperties, t => t.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            committingList.Set(filterproperties, t => t.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            committingList.Set(filterproperties, t => t.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            committingList.Set(filterproperties, t => t.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            committingList.Set(filterproperties, t => t.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);
            return committingList;
        }
    }
}
