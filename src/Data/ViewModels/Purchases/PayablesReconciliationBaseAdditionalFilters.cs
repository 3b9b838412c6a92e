/*
 * Binds the results of the additional filters window to the data view model's card filter group
 * for reconciliation reports. DefineResultCommittingList ties three custom list descriptions and
 * the currency filter list to mapping keys of the filter view and the currency selection window,
 * so committing the window writes each result into the matching group property.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable]
	public class PayablesReconciliationBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<PayablesReconciliationBaseDataViewModel<DM>, PayablesBaseAdditionalFilterView> where DM : RFPayablesReconciliationBaseDataModel
	{
		public PayablesReconciliationBaseAdditionalFilters(PayablesReconciliationBaseDataViewModel<DM> dvm) : base(dvm)
		{
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var resultCommittingList = new ResultCommittingList();
			// All four entries target this one group object taken from the provider, so committed
			// values land on the instance the provider holds rather than on a copy.
			var cardFilterGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;
			resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc1, PayablesBaseAdditionalFilterView.MappingKeys.CustomList1);
			resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc2, PayablesBaseAdditionalFilterView.MappingKeys.CustomList2);
			resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc3, PayablesBaseAdditionalFilterView.MappingKeys.CustomList3);
			resultCommittingList.Set(cardFilterGroup, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
			return resultCommittingList;
		}
	}
}
