/*
 * Declares which fields of the customer payment additional-filters window are written back into
 * the report's filter groups when results are committed. Each mapping pairs a filter group
 * property with a view mapping key, and the groups are reached through the data view model's
 * filter property provider.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class SalesCustomerPaymentAdditionalFilters : AdditionalFiltersWindowViewModelBase<SalesCustomerPaymentDataViewModel, AnalyseSalesBaseAdditionalFilterView>
	{
		public SalesCustomerPaymentAdditionalFilters(SalesCustomerPaymentDataViewModel dvm) : base(dvm) {
		}

		protected new SalesCustomerPaymentDataViewModel DataViewModel {
			get {
				return base.DataViewModel;
			}
		}

		/// <summary>
		/// Builds the commit map: the three custom list descriptions go to the card filter group,
		/// and the selected currency IDs go to the sale filter group.
		/// </summary>
		protected override ResultCommittingList DefineResultCommittingList()
		{
			var results = new ResultCommittingList();
			CardSummaryCardFilterGroup cardGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;
			results.Set(cardGroup, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
			results.Set(cardGroup, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
			results.Set(cardGroup, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);

			var saleGroup = DataViewModel.FilterPropertyProvider.SaleFilterGroup;
			results.Set(saleGroup, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
			return results;
		}
	}
}
