/*
 * Declares which job activity detail filter values are carried over when the additional filters
 * window commits its results. It does this by building a ResultCommittingList from the data view
 * model's job activity detail filter group, and the only override, DefineResultCommittingList,
 * pairs each group property with a mapping key.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Jobs; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs {
	/// <summary>
	///     JobActivityDetailAdditionalFiltersViewModel
	/// </summary>
	public class JobActivityDetailAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<JobActivityDetailDataViewModel, JobActivityDetailAdditionalFiltersView> 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobActivityDetailAdditionalFiltersViewModel" /> class.
		/// </summary>
		/// <param name="dvm">The DVM.</param>
		public JobActivityDetailAdditionalFiltersViewModel(JobActivityDetailDataViewModel dvm) : base(dvm) { }

		/// <summary>
		///     Defines the result committing list.
		/// </summary>
		/// <returns>ResultCommittingList.</returns>
		protected override ResultCommittingList DefineResultCommittingList() 
		{
			var list = new ResultCommittingList();
			// All twelve mappings target this one filter group, so a property of the group that is
			// not listed here is not tied to any key by this list.
			var baseFilter = DataViewModel.FilterPropertyProvider.JobActivityDetailFilterGroup;
			// Range filters map as pairs: the From property goes to the range's From key and the
			// To property to its To key, for IDs, amounts and session dates alike.
			list.Set(baseFilter, obj => obj.IdFromFilter, IDRangeFilter.MappingKeys.IDFrom);
			list.Set(baseFilter, obj => obj.IdToFilter, IDRangeFilter.MappingKeys.IDTo);
			list.Set(baseFilter, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
			list.Set(baseFilter, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
			list.Set(baseFilter, obj => obj.MemoFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
			list.Set(baseFilter, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
			list.Set(baseFilter, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
			list.Set(baseFilter, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
			// Linked customers use the customer key of the sale customers selection window.
			list.Set(baseFilter, obj => obj.LinkedCustomerFilter, SaleCustomersSelectionWindow.MappingKeys.Customers);
			list.Set(baseFilter, obj => obj.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
			list.Set(baseFilter, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
			list.Set(baseFilter, obj => obj.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);
			return list;
		}
	}
}
