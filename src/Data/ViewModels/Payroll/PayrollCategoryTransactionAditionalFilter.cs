/*
 * Connects the additional-filters window for the category transactions report to that report's
 * transaction filter group. Each entry pairs a property of the group with a mapping key taken from
 * one of the shared filter controls (ID range, amount range, date range, user selection) or from
 * the transactions filter view. The value type of each pair matches the property type: string,
 * decimal?, DateTime? or IEnumerable<int>.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollCategoryTransactionAditionalFilter : AdditionalFiltersWindowViewModelBase<PayrollCategoryTransactionsDataViewModel, PayrollCategoryTransactionsAdditionalFilterView>
    {
        public PayrollCategoryTransactionAditionalFilter(PayrollCategoryTransactionsDataViewModel dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList resultCommittingList = new ResultCommittingList();
            // Read once, which also creates the report's filter properties if they did not exist
            // yet. Every entry below refers to this one group instance, so replacing
            // FilterProperties afterwards does not redirect them.
            var transactionGroup = DataViewModel.FilterProperties.TransactionGroup;
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, string>(transactionGroup, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, string>(transactionGroup, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, decimal?>(transactionGroup, obj => obj.AmountFrom, AmountRangeFilter.MappingKeys.AmountFrom);
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, decimal?>(transactionGroup, obj => obj.AmountTo, AmountRangeFilter.MappingKeys.AmountTo);
            // The Payee property is paired with the view's MemoPayee key.
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, string>(transactionGroup, obj => obj.Payee, PayrollCategoryTransactionsAdditionalFilterView.MappingKeys.MemoPayee);
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, DateTime?>(transactionGroup, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, DateTime?>(transactionGroup, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            // Selected users are carried as a sequence of integer IDs.
            resultCommittingList.Set<PayrollCategoryTransactionFilterGroup, IEnumerable<int>>(transactionGroup, obj => obj.UserFilters, UserSelectionWindow.MappingKeys.UserIDs);
            return resultCommittingList;
        }
    }
}
