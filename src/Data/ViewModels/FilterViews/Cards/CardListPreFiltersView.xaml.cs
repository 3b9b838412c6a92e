namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.API.Validators;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

    /// <summary>
    /// Interaction logic for CardListPreFiltersView.xaml
    /// </summary>
    public partial class CardListPreFiltersView 
        : IReportPreFiltersView, IReportFilterViewLayoutDetails
    {
        /// <summary>
        /// Empty rather than null so GetReportParams can count it; an empty set makes the report
        /// params flag HasError.
        /// </summary>
        private IEnumerable<int> _selctedCards = Enumerable.Empty<int>();
        private Alerter _messageAlerter;
        private CardType _selectedCardType;
        private bool _showInActiveCard = true;

        /// <summary>
        /// Constructs the Card List Print Pre-filter view.
        /// </summary>
        public CardListPreFiltersView()
        {
            this.InitializeComponent();

            // Add the All item.
            var allItem = new CardListSummaryFilterRibbonView.CardTypeFilterItem { Level = -2, LevelString = "All" };
            // The "All" entry is added first, so it is always index 0, and its Level of -2 stays
            // out of any card type cast because the handler matches on LevelString instead.
            cmbFilterByCardType.Items.Add(allItem);

            // Load the Card Type Combo item.
            foreach (var cardType in RFCardDataModel.GetLocalisedCardType().Select(item => new { item, itemcontent = item.Value }).Where(a => !a.itemcontent.Contains("Unknown")).Select(a => a.item))
            {
                var item = new CardListSummaryFilterRibbonView.CardTypeFilterItem { Level = (int)cardType.Key, LevelString = cardType.Value };
                cmbFilterByCardType.Items.Add(item);
            }

            // The selection is set before the handler is attached, so the initial "All" choice
            // does not reset the cards control during construction.
            cmbFilterByCardType.SelectedItem = allItem;
            cmbFilterByCardType.SelectionChanged += this.OnCmbFilterByCardTypeSelectionChanged;

            this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.OnCardsSelControlBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += this.OnCardsSelControlEntitySelectionChanged;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the messages.
        /// </summary>
        /// <value>
        /// The messages.
        /// </value>
        public Alerter MessageAlerter
        {
            get
            {
                // Created lazily so the blink message control from InitializeComponent exists when
                // the alerter is first used; a setter value replaces it.
                return this._messageAlerter ?? (this._messageAlerter = new Alerter { BlinkMessage = this.bmCardsWarning });
            }

            set
            {
                this._messageAlerter = value;
            }
        }

        #endregion
        #region Data Model Parameters

        /// <summary>
        /// Handles the EntitySelectionBrowseButtonClicked event of the CardsSelControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCardsSelControlBrowseButtonClicked(object sender, EventArgs e)
        {
            // Hands the current picks back to the browse dialog so it opens with them already
            // chosen.
            this.cardsSelControl.PreSelectedIds = this._selctedCards;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the combo box when list of card types change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnCmbFilterByCardTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The error flag clears on any type change, even when no usable item was added.
            this.HasError = false;
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var item = e.AddedItems[0] as CardListSummaryFilterRibbonView.CardTypeFilterItem;
            if (item == null)
            {
                return;
            }

            // Changing card type drops any earlier card picks, since they may not belong to the
            // new type; the user must choose again before the report passes validation.
            this.cardsSelControl.ResetControl();
            this._selctedCards = Enumerable.Empty<int>();
            this.cardsSelControl.DisplayText = "Please select...";
            // The match is on the display text "All", so a localised card type whose name is
            // exactly "All" would be treated the same way.
            if (item.LevelString == "All")
            {
                this.cardsSelControl.FilterParameters = null;
                this._selectedCardType = CardType.None;
            }
            else
            {
                this.cardsSelControl.FilterParameters = new RFDataParameterCollection { { "CARDTYPE", (CardType)item.Level } };
                this._selectedCardType = (CardType)item.Level;
            }
        }

        /// <summary>
        /// Handles the EntitySelectionPropertyChanged event of the cardsSelControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="EntitySelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnCardsSelControlEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.MessageAlerter.ResetMessage();
            this.HasError = false;
            // Choosing all items is stored as no selection, which GetReportParams then reports as
            // an error, so the user must pick cards explicitly.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {
                this.cardsSelControl.DisplayText = "Please select...";
                this._selctedCards = Enumerable.Empty<int>();
                this._showInActiveCard = true;
                return;
            }

            this._selctedCards = args.EntitySelection.SelectedEntityIds;
            // A missing inactive-items choice defaults to showing inactive cards, the same as the
            // field's initial value.
            this._showInActiveCard = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
        }

        #endregion
        #region IReportPreFilterView Properties

        /// <summary>
        /// Gets the report params.
        /// </summary>
        /// <returns>An RFDataParameterCollection populated with the report params.</returns>
        public RFDataParameterCollection GetReportParams()
        {
            this.HasError = false;
            // The selection control may hand back null ids, so null is treated as an empty
            // selection.
            if (this._selctedCards == null)
            {
                this._selctedCards = Enumerable.Empty<int>();
            }

            var dataParameters = new RFDataParameterCollection();
            // An empty selection still returns the collection, without "Cards"; callers must check
            // HasError before using it.
            if (this._selctedCards.Count() > 0)
            {
                dataParameters.Add("Cards", this._selctedCards);
            }
            else
            {
                this.HasError = true;
            }
            
            // CardType is omitted for "All", so a missing key means every type.
            if (this._selectedCardType != CardType.None)
            {
                dataParameters.Add("CardType", this._selectedCardType);
            }
            
            dataParameters.Add("ShowInActive", this._showInActiveCard);
            return dataParameters;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has error.
        /// </summary>
        public bool HasError { get; private set; }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        public void ShowErrorMessage()
        {
            this.MessageAlerter.ShowErrorMessage("At least one card must be selected.");
        }

        #endregion
        #region IReportFilterViewLayoutDetails Members

        /// <summary>
        /// Gets the number filter rows.
        /// </summary>
        /// <value>
        /// The number filter rows.
        /// </value>
        public int NumberFilterRows
        {
            // The count follows the rows defined in the XAML (three), so adding a row there
            // changes the layout the host reports.
            get { return this.grdMain.RowDefinitions.Count; }
        }

        #endregion
    }
}
