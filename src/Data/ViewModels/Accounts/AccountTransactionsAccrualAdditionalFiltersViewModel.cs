/*
 * Builds the list that ties each secondary filter of the data view model's accrual filter group to
 * a key from a filter control: ID range, amount range, memo/payee, date range, and the card, job,
 * category, user and currency selection windows.
 */
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class AccountTransactionsAccrualAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<AccountTransactionsAccrualDataViewModel, AccountTransactionsAccrualAdditionalFiltersView>
    {
        public AccountTransactionsAccrualAdditionalFiltersViewModel(AccountTransactionsAccrualDataViewModel dvm)
            : base(dvm)
        {
        }

        #region Overrided Methods
        protected override ResultCommittingList DefineResultCommittingList()
        {

            var result = new ResultCommittingList();

            // Every entry targets this one group instance from the data view model's lazily
            // created FilterPropertyProvider. Values committed from the window therefore land in
            // the same object that GetDataModels and SearchEntities pass to the factory query.
            var prop = DataViewModel.FilterPropertyProvider.AtAccrualFilterGroup;

            result.Set(prop, obj => obj.IdFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            result.Set(prop, obj => obj.IdToFilter, IDRangeFilter.MappingKeys.IDTo);
            result.Set(prop, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            result.Set(prop, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            result.Set(prop, obj => obj.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // The session date filters use the generic date range keys. The transaction date range
            // itself comes from the data view model's DateRangeFilter, not from this window.
            result.Set(prop, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            result.Set(prop, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            result.Set(prop, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            result.Set(prop, obj => obj.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            result.Set(prop, obj => obj.CategoryFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            result.Set(prop, obj => obj.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);
            result.Set(prop, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return result;
        }
        #endregion


    }
}
