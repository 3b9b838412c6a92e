/*
 * Builds the additional-filters window for card reports. It binds the three custom-list
 * description properties and the currency filter of the data view model's card filter group to
 * keys of the filter view. Before each showing, it reloads the custom lists only when the selected
 * card type has changed.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
  public class CardAdditionalFiltersViewModel<TDVM> : AdditionalFiltersWindowViewModelBase<TDVM, CardListSummaryAdditionalFiltersView>
    where TDVM : RFDataViewModel, ICardDataViewModel
  {
    public CardAdditionalFiltersViewModel(TDVM dvm) : base(dvm) { }
    /// <summary>
    /// Card type the custom lists were last loaded for. PreShowWindow compares against it so that
    /// repeated showings for the same type skip the reload.
    /// </summary>
    private CardType PrevSelectedCardType;

    protected override ResultCommittingList DefineResultCommittingList()
    {
      var retVal =
      
        new ResultCommittingList();      

      var cidm = DataViewModel.FilterProperties.CardFilterGroup;
      // Each Set call pairs a property of the card filter group with a view mapping key, so the
      // window's result is written back into that property.
      retVal.Set(cidm, obj => obj.CustomListDesc1, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList1);
      retVal.Set(cidm, obj => obj.CustomListDesc2, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList2);
      retVal.Set(cidm, obj => obj.CustomListDesc3, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList3);
      
      retVal.Set(cidm, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);      

      return retVal;
    }

    protected override void PreShowWindow()
    {
      var catype = DataViewModel.FilterProperties.SelectedCardType;

      if (this.PrevSelectedCardType != catype)
      {
        this.CustomControlHost.LoadCustomLists();
        this.PrevSelectedCardType = catype;
      }
    }
  }
}
