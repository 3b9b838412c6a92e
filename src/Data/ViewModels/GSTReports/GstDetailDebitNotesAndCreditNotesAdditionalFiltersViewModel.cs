/*
 * Binds the additional-filters window for the GST detail debit and credit notes report to the data
 * view model's CustomFilterProperties. It declares which property each view field writes to, and
 * it requeries the card filters before filtering starts.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.Utilities.Interfaces;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstDetailDebitNotesAndCreditNotesAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<IGstBaseDataViewModel, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView>
	{
		public GstDetailDebitNotesAndCreditNotesAdditionalFiltersViewModel(IGstBaseDataViewModel dvm)
			:base(dvm)
		{
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			// Each Set call ties one property of CustomFilterProperties to a mapping key of the
			// view, so the window's value under that key is committed to that property.
			var result = new ResultCommittingList();
			var targetObject = DataViewModel.CustomFilterProperties;

			// The identifier and the currencies use the shared IdentifierFilter and
			// CurrencySelectionWindow keys, while the others use this view's own keys.
			result.Set(targetObject, _ => _.Identifiers, IdentifierFilter.MappingKeys.Identifier);
			result.Set(targetObject, _ => _.PostcodeFrom, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.PostcodeFrom);
			result.Set(targetObject, _ => _.PostcodeTo, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.PostcodeTo);
			result.Set(targetObject, _ => _.LastContactBefore, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.LastContactBefore);
			result.Set(targetObject, _ => _.RecontactBy, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.RecontactBy);
			result.Set(targetObject, _ => _.CollectedPaid, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.CollectPaid);
			result.Set(targetObject, _ => _.SaleValuesIncludeTax, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.DisplaySaleValues);
			result.Set(targetObject, _ => _.PurchaseValuesIncludeTax, GstDetailDebitNotesAndCreditNotesAdditionalFiltersView.MappingKeys.DisplayPurchaseValues);
			// The currency IDs chosen in the shared currency window become the CurrencyFilter
			// list.
			result.Set(targetObject, _ => _.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

			return result;
		}

		/// <summary>
		/// The card filters are requeried through the GstHelper singleton before filtering, and
		/// true is returned every time, so filtering always goes on.
		/// </summary>
		public override bool OnSetFilters_PreFiltering()
		{
			GstHelper.Instance.AFW_RequeryCardFilters(DataViewModel);
			return true;
		}
	}
}
