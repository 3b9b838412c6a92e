/*
 * Singleton of helpers shared by GST filter views. RequeryCardFilters turns the filter properties
 * into a list of card ids through a card query. CardType_SelectionChanged stores the chosen card
 * type, asks the filter properties to requery, then pushes the GST filter and the resulting ids
 * into the cards selection control.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Entity;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    internal class GstHelper
    {
        static GstHelper _Instance;

        public void RequeryCardFilters(bool isTriggeredByCardType, IGstBaseFilterProperties FilterProperties)
        {
            // When no card filters apply, CardFilters is null rather than an empty list.
            if (!FilterProperties.HasCardFilters)
            {
                FilterProperties.CardFilters = null;
                return;
            }

            IEnumerable<RFCardDataModel> filteredCards = null;

            filteredCards = RFDataViewModelFactory.GetReportCardFilters(
                FilterProperties.Identifiers, FilterProperties.PostcodeFrom, FilterProperties.PostcodeTo, FilterProperties.LastContactBefore, FilterProperties.RecontactBy, FilterProperties.SelectedCardType);


            // An empty query result is stored as the single id -1, not an empty list, so it stays
            // distinct from the null used when no card filters apply.
            if (filteredCards.Count() == 0)
            {
                FilterProperties.CardFilters = new List<int>() { -1 };
                return;
            }

            // Select is deferred, so the ids are produced from filteredCards each time CardFilters
            // is enumerated.
            FilterProperties.CardFilters = filteredCards.Select(i => i.Id);
        }

        public void CardType_SelectionChanged(ReportPrimaryFiltersView filterRibbonView, IGstBaseFilterProperties FilterProperties, IGstCardTypeComboBox cmbCardType, CardsSelectionControl sflCards)
        {
            // Nothing happens until the view has a data view model and the combo has a selection.
            if (filterRibbonView.DataViewModel == null || cmbCardType.SelectedItem == null)
                return;

            CardTypeFilterItem selectedItem = cmbCardType.SelectedCardType;
            FilterProperties.SelectedCardType = selectedItem.CardType;
            // Requery goes through the filter properties' own method with the card-type flag set;
            // this helper's RequeryCardFilters is not called directly here.
            FilterProperties.RequeryCardFilters(true);
            sflCards.FilterParameters = new RFDataParameterCollection { { "GstFilter", FilterProperties.GstFilter } };
            // The cards control is re-populated from the ids just computed, possibly the single -1
            // id.
            sflCards.PreSelectedIds = FilterProperties.CardFilters;      //this is what re-populates 
            sflCards.DisplayText = SelectedEntities.CastAsString(EntitySelectionType.All);
        }

        public void AFW_RequeryCardFilters(IGstBaseDataViewModel dvm)
        {
            dvm.CustomFilterProperties.RequeryCardFilters();
        }

        /// <summary>
        /// Created on first access and reused for every later call.
        /// </summary>
        public static GstHelper Instance { get { if (_Instance == null)_Instance = new GstHelper(); return _Instance; } }
    }
}
