/*
 * Supplies rows and filter views for the card addresses report. Rows come from the data view model
 * factory and are sorted by card name, then card identifier. The ribbon view, the
 * additional-filters window and the filter properties are each created on first access and reused
 * afterwards. When the filter properties are created they are subscribed to, so a change of their
 * selected card type is raised again as this view model's own CardTypeChanged event.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Base;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

    using Services = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    using FilterViews = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

    using VALNEVIK.Huxley.UI.API;
    using VALNEVIK.Huxley.UI.Decorators.Windows;

    using ViewModels = VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;

    using Microsoft.Windows.Controls.Ribbon;

    public class CardAddressesDataViewModel : ReportDataViewModel<Entities.RFCardAddressesDataModel>
    {
        private IRibbonControl _ribbonFilter;
        private IReportAdditionalFiltersView _additionalFilters;
        private CardAddressesFilterProperties _filterProps;

        public CardAddressesDataViewModel(IRFServiceContext context, RFDataParameterCollection addressesParams)
            : base(context, addressesParams)
        {
            var _presetFilter = this.PresumeReportIsSampling;
        }

        protected override ObservableCollection<Entities.RFCardAddressesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<Entities.RFCardAddressesDataModel>(Services.RFDataViewModelFactory.GetCardAddressesViewModels());
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var col = new SortDescriptionCollection();
            // Example: two cards both named "Smith" are ordered by their identifiers.
            var sd = new SortDescription("CardName", ListSortDirection.Ascending);
            var sd2 = new SortDescription("CardIdentifier", ListSortDirection.Ascending);

            col.Add(sd);
            col.Add(sd2);

            return col;
        }
    
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._ribbonFilter == null)
                {
                    // Created once with this view model and reused for later reads.
                    this._ribbonFilter = new CardAddressesFilterRibbonView(this);
                }

                return this._ribbonFilter;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get 
            {
                // Returns no window when all card types are selected under that product code. A
                // window already created stays cached and is returned again once either condition
                // no longer holds.
                if(this.FilterProperties.SelectedCardType == CardType.otAll && Services.RFDataViewModelFactory.ProductProfile.ProductCode == VALNEVIK.Huxley.API.Configuration.ProductCode.OnePointTwoFour){
                    return null;
                }
                return this._additionalFilters ?? (this._additionalFilters = new CardAddressesAdditionalFiltersViewModel(this)); 
            }
        }

        /// <summary>
        /// Resets filter properties first; setting SelectedCardType back to otAll there can raise
        /// CardTypeChanged. Then resets the window and finally the base state.
        /// </summary>
        public override void ResetFilters()
        {
            this.FilterProperties.ResetFilters();
            // Reads the field rather than the property, so a reset neither creates a window that
            // was never opened nor depends on the property's null case.
            if (this._additionalFilters != null) this._additionalFilters.ResetFilters();
            base.ResetFilters();
        }

        #region ReportFilterProperties Implementation

        /// <summary>
        /// The base class sees the same instance as FilterProperties, including its event wiring.
        /// </summary>
        public override ReportFilterProperties<Entities.RFCardAddressesDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        public CardAddressesFilterProperties FilterProperties
        {
            get
            {
                if (this._filterProps == null)
                {
                    this._filterProps = new CardAddressesFilterProperties();
                    // The handler is attached only here, on creation, so each instance gets
                    // exactly one subscription.
                    this._filterProps.CardTypeChanged += this.OnCardTypeChanged;
                }

                return this._filterProps;
            }
        }

        /// <summary>
        /// The card type changed event.
        /// </summary>
        public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

        /// <summary>
        /// The raise card type changed event.
        /// </summary>
        /// <param name="newValue">
        /// The new value.
        /// </param>
        protected void RaiseCardTypeChangedEvent(CardType newValue)
        {
            // Does nothing when nothing has subscribed to CardTypeChanged.
            var handler = this.CardTypeChanged;
            if (handler != null) handler(this, new CardTypeChangedEventArgs(newValue));
        }

        private void OnCardTypeChanged(object sender, CardTypeChangedEventArgs e)
        {
            // Re-raises with this view model as sender, so subscribers need only know the view
            // model, not its filter properties.
            this.RaiseCardTypeChangedEvent(e.NewValue);
        }

        #endregion

        #region Filter Properties

        private CardAddressesFilterProperties _cardAddressesFilterProperties;

        /// <summary>
        /// A separate instance from FilterProperties: it is not returned by BaseFilterProperties
        /// and has no CardTypeChanged handler attached.
        /// </summary>
        public CardAddressesFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._cardAddressesFilterProperties == null)
                {
                    this._cardAddressesFilterProperties = new CardAddressesFilterProperties();
                }

                return this._cardAddressesFilterProperties;
            }
        }

        #endregion
    }
}
