/*
 * Backs the additional-filters window of the card addresses report. DefineResultCommittingList
 * pairs the three custom list descriptions and the currency ID list of the card filter group with
 * mapping keys of the window. PreShowWindow reloads the custom lists before the window is shown,
 * but only when the selected card type differs from the one seen at the previous showing.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    using System;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

    using Services = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    using FilterViews = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

    using VALNEVIK.Huxley.UI.API;
    using VALNEVIK.Huxley.UI.Decorators.Windows;

    using ViewModels = VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    using Huxley;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.Core.Services;
    using VALNEVIK.Huxley.RF.Core.Services.DTO;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.Utilities;

    public class CardAddressesAdditionalFiltersViewModel : FilterViews.Base.AdditionalFiltersWindowViewModelBase<CardAddressesDataViewModel, CardListSummaryAdditionalFiltersView>
    {
        /// <summary>
        /// Holds the card type for which custom lists were last loaded; it starts at the enum's
        /// default value, so the first showing reloads unless the current type equals that default.
        /// </summary>
        CardType PrevSelectedCardType;   // so we don't reload CL's for list display
        public CardAddressesAdditionalFiltersViewModel(CardAddressesDataViewModel dvm) : base(dvm) { }

        /// <summary>
        /// Built from the data view model's current filter group, so the pairs always target the
        /// group instance held by CardAddressesFilterProperties.
        /// </summary>
        protected override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base.ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base.ResultCommittingList();

            var cardFg = this.DataViewModel.FilterProperties.CardFilterGroup;
            resultCommittingList.Set<CardAddressesCardFilterGroup, String>(
                cardFg, o => o.CustomListDesc1, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList1);
            resultCommittingList.Set<CardAddressesCardFilterGroup, String>(
                cardFg, o => o.CustomListDesc2, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList2);
            resultCommittingList.Set<CardAddressesCardFilterGroup, String>(
                cardFg, o => o.CustomListDesc3, CardListSummaryAdditionalFiltersView.MappingKeys.CustomList3);
            // The currency IDs are keyed by CurrencySelectionWindow's mapping key rather than one
            // of the summary view's keys.
            resultCommittingList.Set<CardAddressesCardFilterGroup, System.Collections.Generic.IEnumerable<Int32>>(
                cardFg, o => o.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return resultCommittingList;
        }

        protected override void PreShowWindow()
        {
            CardType curCardType = this.DataViewModel.FilterProperties.SelectedCardType;
            // Skips the reload when the type is unchanged, so opening the window twice for the
            // same card type loads the lists once.
            if (PrevSelectedCardType != curCardType)
            {
                this.CustomControlHost.LoadCustomLists();
                // Updated only after loading, so the stored type always names the type whose lists
                // are loaded.
                PrevSelectedCardType = curCardType;
            }
        }
    }

}
