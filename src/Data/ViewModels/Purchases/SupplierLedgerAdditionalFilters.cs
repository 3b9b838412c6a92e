/*
 * Builds the mapping for the supplier ledger report's additional-filters window. Each of the
 * window's three custom-list inputs is paired with one property of the card filter group, which
 * belongs to the ledger's filter properties, so values entered in the window end up on that group.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public class SupplierLedgerAdditionalFilters :
		AdditionalFiltersWindowViewModelBase<SupplierLedgerDataViewModel, SupplierLedgerAdditionalFilterView>
	{
		public SupplierLedgerAdditionalFilters(SupplierLedgerDataViewModel dvm) : base(dvm) { }

		protected SupplierLedgerDataViewModel DataViewModel
		{
			get { return base.DataViewModel; }
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var resultsCommittingList = new ResultCommittingList();

			// The provider's getter creates the group on first use and returns that same group
			// afterwards, so committed values are the ones the ledger's predicate later reads.
			var origFilterProperties = DataViewModel.FilterPropertyProvider.CardFilterGroup;
			resultsCommittingList.Set(origFilterProperties, obj => obj.CustomListDesc1, SupplierLedgerAdditionalFilterView.MappingKeys.CustomList1);
			resultsCommittingList.Set(origFilterProperties, obj => obj.CustomListDesc2, SupplierLedgerAdditionalFilterView.MappingKeys.CustomList2);
			resultsCommittingList.Set(origFilterProperties, obj => obj.CustomListDesc3, SupplierLedgerAdditionalFilterView.MappingKeys.CustomList3);

			return resultsCommittingList;
		}
	}
}
