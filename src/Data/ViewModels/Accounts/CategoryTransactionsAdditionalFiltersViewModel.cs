/*
 * Builds the list that the base additional-filters window uses to pair each property of the
 * report's CategoryFilterGroup with the mapping key of the filter control that edits it. The group
 * comes from the owning CategoryTransactionsDataViewModel, so values committed from the window
 * land in the same filter properties that the data view model queries and filters with.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class CategoryTransactionsAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CategoryTransactionsDataViewModel, CategoryTransactionsAdditionalFiltersView>
    {
        public CategoryTransactionsAdditionalFiltersViewModel(CategoryTransactionsDataViewModel dvm) : base(dvm) { }


        /// <summary>
        /// Each Set call pairs one property of the filter group with one mapping key. A group
        /// property with no entry here has no link to a control in this window.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList list = new ResultCommittingList();

            var obj = DataViewModel.FilterProperties.CategoryFilterGroup;
            list.Set(obj, n => n.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            list.Set(obj, n => n.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            list.Set(obj, n => n.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set(obj, n => n.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // MemoPayee is the only key that is defined on the report's own view rather than on a
            // shared filter or selection window.
            list.Set(obj, n => n.Memo_PayeeFilter, CategoryTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            list.Set(obj, n => n.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set(obj, n => n.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            list.Set(obj, n => n.Identifier, IdentifierFilter.MappingKeys.Identifier);
            list.Set(obj, n => n.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            list.Set(obj, n => n.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            list.Set(obj, n => n.UserIDFilter, UserSelectionWindow.MappingKeys.UserIDs);
            list.Set(obj, n => n.CurrenciesFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }
    }
}
