/*
 * Wires the card history additional-filters window to the report's filter state by mapping each of
 * the three custom-list fields on the shared CardFilterGroup to its key in the filter view. The
 * base window class uses this list when results are committed.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public class CardHistoryAdditionalFilters : AdditionalFiltersWindowViewModelBase<CardHistoryDataViewModel, CardHistoryAdditionalFilterView>
    {
        public CardHistoryAdditionalFilters(CardHistoryDataViewModel dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // The group comes from the data view model's filter properties, so committed values
            // land in the same object BuildFilters reads.
            var f = dataViewModel.FilterPropertyProvider.CardFilterGroup;

            // Pairs CustomListDesc1 with the CustomList1 key; the next two lines do the same for
            // lists 2 and 3.
            list.Set( f, obj => obj.CustomListDesc1, CardHistoryAdditionalFilterView.MappingKeys.CustomList1 );
            list.Set( f, obj => obj.CustomListDesc2, CardHistoryAdditionalFilterView.MappingKeys.CustomList2 );
            list.Set( f, obj => obj.CustomListDesc3, CardHistoryAdditionalFilterView.MappingKeys.CustomList3 );

            return list;
        }
    }
}
