/*
 * Connects the supplier payments additional-filter window to its data view model's card filter
 * group. The committing list pairs each of the three custom-list description properties with a
 * view mapping key, which links each window field to the property it sets.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierPaymentsAdditionalFilters : AdditionalFiltersWindowViewModelBase<SupplierPaymentsDataViewModel,SupplierPaymentsAdditionalFilterView>
    {
        public SupplierPaymentsAdditionalFilters(SupplierPaymentsDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Gives this class's members the data view model as a SupplierPaymentsDataViewModel.
        /// </summary>
        protected SupplierPaymentsDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        protected override ResultCommittingList DefineResultCommittingList()
		{
			ResultCommittingList resultCommittingList = new ResultCommittingList();
			// The group comes from the provider's lazy getter, so it is the same instance the
			// filter predicate later reads.
			CardSummaryCardFilterGroup cardFilterGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;
			resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc1, SupplierPaymentsAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc2, SupplierPaymentsAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(cardFilterGroup, obj => obj.CustomListDesc3, SupplierPaymentsAdditionalFilterView.MappingKeys.CustomList3);
			return resultCommittingList;
		}
    }
}
