/*
 * Connects the card transactions additional-filters window to the report's filter state: each
 * entry pairs a property of the report's CardFilterGroup with the mapping key of a shared filter
 * control, so values committed in the window land on the group that BuildFilters reads.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    public class CardTransactionsAdditionalFiltersViewModel :
        AdditionalFiltersWindowViewModelBase<CardTransactionsDataViewModel, CardTransactionsAdditionalFiltersView>
    {
        public CardTransactionsAdditionalFiltersViewModel(CardTransactionsDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList retVal = new ResultCommittingList();

            // Fetched through FilterProperties, which creates the group on first use, so the
            // window and the predicate work on the same object.
            CardTransactionsFilterGroup filter = DataViewModel.FilterProperties.CardFilterGroup;

            retVal.Set(filter, filterGroup => filterGroup.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            retVal.Set(filter, filterGroup => filterGroup.IDToFilter, IDRangeFilter.MappingKeys.IDTo);

            retVal.Set(filter, filterGroup => filterGroup.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            retVal.Set(filter, filterGroup => filterGroup.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);

            retVal.Set(filter, filterGroup => filterGroup.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);

            // Session dates reuse the generic date-range keys, distinct from the report's own
            // FROMDATE and TODATE range.
            retVal.Set(filter, filterGroup => filterGroup.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            retVal.Set(filter, filterGroup => filterGroup.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);

            retVal.Set(filter, filterGroup => filterGroup.UserIDFilter, UserSelectionWindow.MappingKeys.UserIDs);

            retVal.Set(filter, filterGroup => filterGroup.Identifier, IdentifierFilter.MappingKeys.Identifier);

            retVal.Set(filter, filterGroup => filterGroup.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return retVal;
        }
    }
}
