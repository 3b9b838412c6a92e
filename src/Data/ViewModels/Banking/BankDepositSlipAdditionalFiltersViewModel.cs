/*
 * Links each field of the bank deposit filter group to the mapping key of the filter control that
 * edits it. The base additional-filters window uses these links to commit what the user enters
 * back into the filter group on the data view model. The ID, amount, memo and date fields reuse
 * the generic range and transaction control keys. Cards, jobs, categories and currency reuse the
 * keys of their selection windows.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    public class BankDepositSlipAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<BankDepositSlipDataViewModel, BankDepositSlipAdditionalFiltersView>
    {
        public BankDepositSlipAdditionalFiltersViewModel(BankDepositSlipDataViewModel dvm) : base(dvm) { }

        /// <summary>
        /// Each Set call pairs a property selector on the filter group with a control key. A field
        /// missing from this list has no link to a control in the window.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rcl = new ResultCommittingList();
            var fgProvider = DataViewModel.FilterPropertyProvider;
            var fg = fgProvider.BankDepositFilterGroup;
            // All pairs target the same group instance, fetched once from the data view model's
            // filter property provider.
            rcl.Set(fg, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            rcl.Set(fg, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            rcl.Set(fg, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            rcl.Set(fg, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            rcl.Set(fg, obj => obj.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // The session dates are bound to the plain date range keys, so the generic date range
            // control drives them.
            rcl.Set(fg, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            rcl.Set(fg, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            rcl.Set(fg, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            rcl.Set(fg, obj => obj.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            rcl.Set(fg, obj => obj.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            rcl.Set(fg, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            return rcl;
        }
    }
}
