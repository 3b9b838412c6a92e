/*
 * Backs the card list report: it loads card data models and supplies the ribbon, pre-filter and
 * additional-filter views, creating each one lazily and reusing it. GetDataModels either clears
 * the card filters for batch runs, or applies the "CardType" and "Cards" parameters to the ribbon
 * controls and filter properties. It then asks the factory for cards matching the chosen ids. One
 * shared filter properties object backs BaseFilterProperties, AdditionalFiltersView and
 * ResetFilters. Its card type changes are raised again as this view model's CardTypeChanged event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.ExtensionMethods;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Resources.Comon;
using RFResources = VALNEVIK.Huxley.RF.Resources.Data.ResourceAccess;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    // handles data selection, retrieval, child filter window launch
    public class CardTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the card type that was selected, for the CardTypeChanged event.
        /// </summary>
        public CardTypeChangedEventArgs(CardType newValue)
        {
            NewValue = newValue;
        }
        public CardType NewValue { get; set; }
    }
    /// <summary>
    /// Report view model for the card list, with rows typed as RFGISCardDataModel.
    /// </summary>
    public class GISCardListDataViewModel : ReportDataViewModel<RFGISCardDataModel>, ICardDataViewModel
    {
        private CardListPreFiltersView _cardPreFitersView;
        private CardListSummaryFilterRibbonView _ribbonFilter;

        IReportAdditionalFiltersView _additionalFilters;  //sharing instance for multilposible calls
        private CardFilterProperties<RFGISCardDataModel> _filterProps;
        public GISCardListDataViewModel(IRFServiceContext context, RFDataParameterCollection cardParams)
            : base(context, cardParams)
        {
        }

        /// <summary>
        /// Works out which card ids to load, then wraps the factory result in an observable
        /// collection for binding.
        /// </summary>
        protected override ObservableCollection<RFGISCardDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            IEnumerable<int> cardIds;
            // In a batch run the ribbon is not consulted. Null ids go to the factory, and any card
            // selection left from earlier use is cleared.
            if (dataParameters != null && dataParameters.IsReportBatchFlagOn)
            {
                cardIds = null;
                if (FilterProperties != null)
                {
                    FilterProperties.ResetFilters();
                    FilterProperties.CardSelectFilters = null;
                }
            }
            else
            {
                // The cast holds because PrimaryFiltersRibbonView always builds a
                // CardListSummaryFilterRibbonView.
                RFRibbonComboBox cmbCardType = ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cmbFilterByCardType;
                if (dataParameters != null)
                {
                    if (dataParameters.ContainsKey("CardType"))
                    {
                        // Unboxing throws unless the stored value is a boxed int.
                        var cardType = (int)dataParameters["CardType"];
                        // Picks the combo item whose Level equals the parameter; with CardType 2,
                        // the item with Level 2 is selected. If no level matches, FirstOrDefault
                        // yields null and the selection is cleared.
                        var item = cmbCardType.Items.OfType<CardListSummaryFilterRibbonView.CardTypeFilterItem>().FirstOrDefault(c => c.Level == cardType);
                        cmbCardType.SelectedItem = item;
                    }
                    if (dataParameters.ContainsKey("Cards"))
                    {
                        // The "as" cast gives null if the value is not an IEnumerable<int>. That
                        // null then clears both the filter and the control's preselection.
                        var cards = dataParameters["Cards"] as IEnumerable<int>;
                        FilterProperties.CardSelectFilters = cards;
                        ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cardsSelControl.PreSelectedIds = FilterProperties.CardSelectFilters;
                    }
                }
                // Uses the card selection held in the filter properties, whether it was set just
                // above or by the user earlier.
                cardIds = FilterProperties == null ? null : FilterProperties.CardSelectFilters;
            }
            return new ObservableCollection<RFGISCardDataModel>(RFDataViewModelFactory.GetGISCardListViewModels(cardIds));
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // Created on first access and reused for later calls.
                return _cardPreFitersView ?? (_cardPreFitersView = new CardListPreFiltersView());
            }
        }

        /// <summary>
        /// Rows are ordered by CardName ascending unless the user changes the sort.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortDesc = new SortDescription("CardName", ListSortDirection.Ascending);
            return new SortDescriptionCollection { sortDesc };
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon gets this view model so its controls can reach the filter properties.
                return _ribbonFilter ?? (_ribbonFilter = new CardListSummaryFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // This check runs before the cached window is created or returned, so the cached
                // instance stays alive while it is hidden.
                if (FilterProperties.SelectedCardType == CardType.Contact && Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == Huxley.API.Configuration.ProductCode.GST)
                    return null;//Excluded this Contact entity for GST product

                if (null == _additionalFilters)
                    _additionalFilters = new CardAdditionalFiltersViewModel<GISCardListDataViewModel>(this);
                return _additionalFilters;
            }
        }

        /// <summary>
        /// Clears the card filter properties first, then the additional filters window if one
        /// exists, then the base report state.
        /// </summary>
        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
            if (null != _additionalFilters)
                _additionalFilters.ResetFilters();
            base.ResetFilters();
        }

        #region filter properties handling

        public override ReportFilterProperties<RFGISCardDataModel> BaseFilterProperties
        {
            get
            {
                return FilterProperties as ReportFilterProperties<RFGISCardDataModel>;
            }
        }

        public ICardFilterProperties FilterProperties
        {
            get
            {
                // The handler is attached only when the properties object is created, so it is
                // subscribed once.
                if (_filterProps == null)
                {
                    _filterProps = new CardFilterProperties<RFGISCardDataModel>();
                    _filterProps.CardTypeChanged += OnCardTypeChanged;
                }
                return _filterProps;
            }
        }
        #endregion

        /// <summary>
        /// Re-raises the filter properties' event with this view model as the sender.
        /// </summary>
        void OnCardTypeChanged(object sender, CardTypeChangedEventArgs e)
        {
            RaiseCardTypeChangedEvent(e.NewValue);
        }

        public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

        protected void RaiseCardTypeChangedEvent(CardType newValue)
        {
            // Copying the delegate to a local keeps the null check and the invoke on the same
            // handler list.
            var handler = CardTypeChanged;
            if (handler != null)
                handler.Invoke(this, new CardTypeChangedEventArgs(newValue));
        }
    }
}
