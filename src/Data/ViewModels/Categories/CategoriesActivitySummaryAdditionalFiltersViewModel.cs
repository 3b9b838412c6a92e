/*
 * Pairs each filter value of the categories activity summary report with a mapping key of its
 * additional filters view, and hands that list to the generic additional filters window base class
 * through the DefineResultCommittingList override.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesActivitySummaryAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CategoriesActivitySummaryDataViewModel, CategoriesActivitySummaryAdditionalFiltersView>
    {
        public CategoriesActivitySummaryAdditionalFiltersViewModel(CategoriesActivitySummaryDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Builds ten pairs covering the ID range, amount range, memo or payee text, session date
        /// range, cards, jobs and currencies; UserIDFilter, which the group also holds, gets no
        /// pair here.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var result = new ResultCommittingList();
            // The group is reached through FilterPropertyProvider, whose getter and the group's
            // own getter both create their object on first use, so group is never null here.
            var group = DataViewModel.FilterPropertyProvider.CategoriesActivitySummaryFilterGroup;
            result.Set(group, x => x.IDFromFilter, FilterViews.Common.IDRangeFilter.MappingKeys.IDFrom);
            result.Set(group, x => x.IDToFilter, FilterViews.Common.IDRangeFilter.MappingKeys.IDTo);
            result.Set(group, x => x.AmountFromFilter, FilterViews.Common.AmountRangeFilter.MappingKeys.AmountFrom);
            result.Set(group, x => x.AmountToFilter, FilterViews.Common.AmountRangeFilter.MappingKeys.AmountTo);
            result.Set(group, x => x.Memo_PayeeFilter, CategoriesActivitySummaryAdditionalFiltersView.MappingKeys.MemoPayee);
            // Session bounds reuse the shared DateRangeFilter keys, while the report's own from
            // and to dates live outside this group and are not mapped in this list.
            result.Set(group, x => x.SessionFromFilter, FilterViews.Common.DateRangeFilter.MappingKeys.DateFrom);
            result.Set(group, x => x.SessionToFilter, FilterViews.Common.DateRangeFilter.MappingKeys.DateTo);
            result.Set(group, x => x.CardsFilter, FilterViews.Common.CardsSelectionWindow.MappingKeys.Cards);
            result.Set(group, x => x.JobsFilter, FilterViews.Common.JobsSelectionWindow.MappingKeys.Jobs);
            result.Set(group, x => x.CurrencyFilter, FilterViews.Common.CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            return result;
        }
    }
}
