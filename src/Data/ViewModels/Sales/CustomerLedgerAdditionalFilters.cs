/*
 * Connects the customer ledger report's additional-filters window to the card filter group held by
 * the data view model's filter property provider. DefineResultCommittingList pairs each of the
 * three custom-list description properties on that group with a mapping key of the sales
 * additional-filter view.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

    public class CustomerLedgerAdditionalFilters : AdditionalFiltersWindowViewModelBase<CustomerLedgerDataViewModel, AnalyseSalesBaseAdditionalFilterView>
    {
        public CustomerLedgerAdditionalFilters(CustomerLedgerDataViewModel dvm)
            : base(dvm)
        {
        }

        protected CustomerLedgerDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();

            // One group instance is passed to all three Set calls, so all three descriptions are
            // tied to the same object.
            var cardFilterGroup = this.DataViewModel.FilterPropertyProvider.CardFilterGroup;

            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(cardFilterGroup, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);

            return committingList;
        }
    }
}
