using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Core.Services;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    /// <summary>
    /// View Model for the additional filters control loaded when the user clicks on the associated button in the
    /// ribbon window.
    /// </summary>
    public class JobTransactionsAdditionalFilters :
        AdditionalFiltersWindowViewModelBase<JobTransactionsDataViewModel,JobTransactionsAdditionalFilterView>
    {
        public JobTransactionsAdditionalFilters(JobTransactionsDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Maps each property of the job filter group to the key its control uses in the additional
        /// filters view, so a filter added to the group needs a line here to be committed.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rcl = new ResultCommittingList();
            // The filters are read from the data view model's provider on each call, so they always
            // reflect its current filter group.
            var filters = dataViewModel.FilterPropertyProvider.JobFilterGroup;

            // From and To for ID, amount and date are bound separately, so each end of a range can
            // be set or cleared alone.
            rcl.Set(filters, obj => obj.IdFromFilter,  IDRangeFilter.MappingKeys.IDFrom);
            rcl.Set(filters, obj => obj.IdToFilter,    IDRangeFilter.MappingKeys.IDTo);
            rcl.Set(filters, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            rcl.Set(filters, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            rcl.Set(filters, obj => obj.SessionDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            rcl.Set(filters, obj => obj.SessionDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            rcl.Set(filters, obj => obj.Memo, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // Card, category, user and currency keys come from their own selection windows, and
            // each binds a list of integer IDs.
            rcl.Set(filters, obj => obj.CardFilters, CardsSelectionWindow.MappingKeys.Cards);
            rcl.Set(filters, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            rcl.Set(filters, obj => obj.UserFilters, UserSelectionWindow.MappingKeys.UserIDs);
            rcl.Set(filters, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            
            return rcl;
        }
    }
}
