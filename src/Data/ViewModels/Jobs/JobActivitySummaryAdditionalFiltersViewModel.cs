/*
 * Backs the additional filters window of the Job Activity Summary report. It maps each property of
 * the summary filter group to the mapping key of the control that edits it, so committed window
 * results are written back to that group.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
    using VALNEVIK.Huxley.Utilities;

    /// <summary>
    /// Job Activity Summary Additional Filters ViewModel
    /// </summary>
    public class JobActivitySummaryAdditionalFiltersViewModel
        : AdditionalFiltersWindowViewModelBase<JobActivitySummaryDataViewModel, JobActivitySummaryAdditionalFiltersView>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public JobActivitySummaryAdditionalFiltersViewModel(JobActivitySummaryDataViewModel dvm) : base(dvm)
        {

        }

        /// <summary>
        /// Each Set pairs a property selector on the group with a control's mapping key. A
        /// committed value for that key lands on the selected property.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var dictionary = new ResultCommittingList();
            // The group is read once. Later replacement of FilterPropertyProvider on DataViewModel is not
            // seen by this list.
            var activityFilters = DataViewModel.FilterPropertyProvider.JobActivitySummaryFilterGroup;

            // The ID range keys write through the group's IdFromFilter and IdToFilter.
            dictionary.Set(activityFilters, obj => obj.IdFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            dictionary.Set(activityFilters, obj => obj.IdToFilter, IDRangeFilter.MappingKeys.IDTo);
            dictionary.Set(activityFilters, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            dictionary.Set(activityFilters, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            dictionary.Set(activityFilters, obj => obj.MemoFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            // The session bounds are fed by the generic date range control's keys, not by the
            // report's main date range.
            dictionary.Set(activityFilters, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            dictionary.Set(activityFilters, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The selection windows supply ID lists for cards, customers, categories, currencies
            // and users.
            dictionary.Set(activityFilters, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            dictionary.Set(activityFilters, obj => obj.LinkedCustomerFilter, SaleCustomersSelectionWindow.MappingKeys.Customers);
            dictionary.Set(activityFilters, obj => obj.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            dictionary.Set(activityFilters, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            dictionary.Set(activityFilters, obj => obj.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);

            // Returned to the base class, which uses it when committing results.
            return dictionary;
        }
    }

}
