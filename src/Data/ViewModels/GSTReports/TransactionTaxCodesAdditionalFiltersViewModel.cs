/*
 * Connects the additional-filters window of the transaction tax codes report to that report's
 * filter properties. DefineResultCommittingList pairs each filter in TransTaxCodesFilterGroup with
 * the mapping key of the window control that supplies its value: ID and amount ranges, memo or
 * payee text, session dates, user ids and currency ids.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

using System.Collections.Generic;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class TransactionTaxCodesAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<TransactionTaxCodesDataViewModel, TransactionTaxCodesAdditionalFiltersView>
    {
        public TransactionTaxCodesAdditionalFiltersViewModel(TransactionTaxCodesDataViewModel dvm)
            : base(dvm)
        { }

        #region Result Committing List

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();
            // FilterProperties creates its object on the first read if none exists yet, so every
            // Set below targets that same group instance.
            var filterGroup = dataViewModel.FilterProperties.TransTaxCodesFilterGroup;

            committingList.Set(filterGroup, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            committingList.Set(filterGroup, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            committingList.Set(filterGroup, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            committingList.Set(filterGroup, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            committingList.Set(filterGroup, obj => obj.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // The session bounds use the generic date range keys, so the window's date-from and
            // date-to values feed SessionFromFilter and SessionToFilter.
            committingList.Set(filterGroup, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            committingList.Set(filterGroup, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            committingList.Set(filterGroup, obj => obj.UserIDFilter, UserSelectionWindow.MappingKeys.UserIDs);
            committingList.Set(filterGroup, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return committingList;
        }

        #endregion
    }
}
