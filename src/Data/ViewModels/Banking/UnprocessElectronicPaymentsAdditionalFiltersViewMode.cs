/*
 * Builds the additional-filters window model for the unprocessed electronic payments report.
 * DefineResultCommittingList pairs each property of the data view model's
 * UnprocessElectronicPaymentFilterGroup with the mapping key of a control in the additional
 * filters view. These pairs connect the window's results to the filter group.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    public class UnprocessElectronicPaymentsAdditionalFiltersViewMode : AdditionalFiltersWindowViewModelBase<UnprocessedElectronicPaymentsDataViewModel, ElectronicPaymentsAdditionalFiltersView>
    {
        public UnprocessElectronicPaymentsAdditionalFiltersViewMode(UnprocessedElectronicPaymentsDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList rcl = new ResultCommittingList();

            // The group instance is fetched once, when the list is built, and every pair below
            // targets that same instance.
            var ugf = DataViewModel.FilterProperties.UnprocessElectronicPaymentFilterGroup;
            // The ID bounds come from the IDRangeFilter control keys, and the amounts from the
            // AmountRangeFilter keys.
            rcl.Set(ugf, p => p.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            rcl.Set(ugf, p => p.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            rcl.Set(ugf, p => p.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            rcl.Set(ugf, p => p.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            rcl.Set(ugf, p => p.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // Session dates use the generic DateRangeFilter keys DateFrom and DateTo.
            rcl.Set(ugf, p => p.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            rcl.Set(ugf, p => p.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The id-set filters each map to the key of their own selection window.
            rcl.Set(ugf, p => p.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            rcl.Set(ugf, p => p.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            rcl.Set(ugf, p => p.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            rcl.Set(ugf, p => p.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return rcl;
        }
    }
}
