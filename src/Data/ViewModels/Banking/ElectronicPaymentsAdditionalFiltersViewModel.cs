/*
 * Builds the list that pairs each field of the electronic payment filter group, taken from the
 * data view model's filter properties, with the mapping key of a filter control, for use by the
 * additional-filters window base class.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

	public class ElectronicPaymentsAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<ElectronicPaymentsDataViewModel, ElectronicPaymentsAdditionalFiltersView>
	{
		
		public ElectronicPaymentsAdditionalFiltersViewModel(ElectronicPaymentsDataViewModel dvm)
			: base(dvm)
		{ 
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var output = new ResultCommittingList();
			var filt = dataViewModel.FilterProperties.ElectronicPaymentFilterGroup;
			output.Set(filt, f => f.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
			output.Set(filt, f => f.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
			output.Set(filt, f => f.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
			output.Set(filt, f => f.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
			// The memo/payee field uses the key defined on
			// CommonTransactionsAdditionalFiltersView, and the session bounds reuse the
			// DateRangeFilter keys, so these fields share keys with the shared filter controls.
			output.Set(filt, f => f.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
			output.Set(filt, f => f.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
			output.Set(filt, f => f.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
			output.Set(filt, f => f.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
			output.Set(filt, f => f.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
			output.Set(filt, f => f.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
			output.Set(filt, f => f.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
			return output;

		}
	}
}
