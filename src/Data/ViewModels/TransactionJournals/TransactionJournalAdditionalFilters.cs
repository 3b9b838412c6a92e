/*
 * Connects the additional-filters dialog to the journal report's group filter values, so that
 * committing the dialog writes each value into the filter group the report reads. The class
 * overrides one hook of its base window view model. That hook returns a list that pairs each
 * mapping key of the dialog with a property selector on `TransactionJournalFilterGroup`.
 */
using System.Linq.Expressions;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    public class TransactionJournalAdditionalFilters 
        : AdditionalFiltersWindowViewModelBase<TransactionJournalDataViewModel, TransactionJournalAdditionalFiltersView>
    {
        public TransactionJournalAdditionalFilters(TransactionJournalDataViewModel dvm) : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var retVal = new ResultCommittingList();
            // This is the same group instance that `BuildFilters` reads, because
            // `FilterProperties` and its `JournalFilterGroup` are each created once and then kept.
            // Values committed through this list are therefore seen the next time filters are
            // built.
            var filterProps = DataViewModel.FilterProperties.JournalFilterGroup;

            // There are ten pairs, one for each property that
            // `TransactionJournalFilterGroup.Reset` clears. The ID and amount bounds come from
            // range-filter keys, and the session dates come from the date-range filter keys.
            retVal.Set(filterProps, obj => obj.IdFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            retVal.Set(filterProps, obj => obj.IdToFilter, IDRangeFilter.MappingKeys.IDTo);
            retVal.Set(filterProps, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            retVal.Set(filterProps, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            retVal.Set(filterProps, obj => obj.MemoPayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            retVal.Set(filterProps, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            retVal.Set(filterProps, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            retVal.Set(filterProps, obj => obj.CategoryFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            retVal.Set(filterProps, obj => obj.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);
            retVal.Set(filterProps, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return retVal;
        }
    }
}
