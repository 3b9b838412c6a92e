/*
 * Ribbon filter panel for the card list summary report. It loads the saved values from the card
 * data view model's filter properties into the card selector, identifier box, post code range, two
 * date pickers and card type combo, then writes user edits back to those properties through event
 * handlers. Choosing a card type narrows the card selector through a CARDTYPE parameter and clears
 * its selection. The _notTriggerEvent flag is raised during construction and reset so that
 * programmatic changes are not written back. HasFilters compares the current controls with the
 * loaded defaults and with empty values.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    public partial class CardListSummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// True while the control loads or resets. The text and date handlers then return early,
        /// and the card type handler sets the card filter to null instead of leaving an empty
        /// sequence.
        /// </summary>
        private bool _notTriggerEvent;
        /// <summary>
        /// Dates shown once the saved filters were loaded; HasFilters treats any different picker
        /// value as an active filter.
        /// </summary>
        public DateTime? DefaultLastContactBefore;
        public DateTime? DefaultRecontactBy;

        public CardListSummaryFilterRibbonView()
            : this(null) { }

        public CardListSummaryFilterRibbonView(IReportDataViewModel cardlistsummaryViewModel)
            : base(cardlistsummaryViewModel)
        {
            // Raised before InitializeComponent and lowered only after the items are filled, so
            // anything fired while loading is ignored.
            _notTriggerEvent = true;
            InitializeComponent();
            // The parameterless constructor passes null, in which case the controls keep their
            // designed state and no handlers are attached.
            if (DataViewModel != null)
                InitialiseFilterItems();
            _notTriggerEvent = false;
        }

        public ICardDataViewModel DataViewModel
        {
            get { return (ICardDataViewModel)base.DataViewModel; }
        }

        /// <summary>
        /// Each control is filled from the saved filter properties before its change handler is
        /// attached, so the load itself writes nothing back.
        /// </summary>
        private void InitialiseFilterItems()
        {
            //Card
            cardsSelControl.PreSelectedIds = DataViewModel.FilterProperties.CardSelectFilters;
            // Once loaded, shows the placeholder when no saved cards are preselected, whether the
            // IDs are null or empty.
            cardsSelControl.Loaded += (s, e) =>
            {
                if (cardsSelControl.PreSelectedIds == null || cardsSelControl.PreSelectedIds.Count() == 0)
                {
                    cardsSelControl.DisplayText = "Please select...";
                }
            }
            ;
            txtIdentifiers.Text = DataViewModel.FilterProperties.IdentifierFilter;

            //Post code
            txtPostCodeFrom.Text = DataViewModel.FilterProperties.PostCodeFromFilter;
            txtPostCodeTo.Text = DataViewModel.FilterProperties.PostCodeToFilter;

            dtLastContactBefore.SelectedDate =
                DataViewModel.FilterProperties.LastContactBeforeFilter;
            dtRecontactBy.SelectedDate = DataViewModel.FilterProperties.RecontactByFilter;

            var cardType = DataViewModel.FilterProperties.SelectedCardType;
            // The All entry uses -2 as its Level and is added first, at index 0, which HasFilters
            // and OnFiltersReset rely on.
            var allCardTypeFilterItem = new CardTypeFilterItem() { Level = -2, LevelString = "All" };
            cmbFilterByCardType.Items.Add(allCardTypeFilterItem);
            // Lists the localised card types, dropping any whose display text contains Unknown.
            var cardtypes =
                RFCardDataModel.GetLocalisedCardType()
                    .Select(item => new { item, itemcontent = item.Value })
                    .Select(a => new { a, exclude = a.itemcontent.Contains("Unknown") }).Where(a => !a.exclude).Select(a => a.a.item);
            foreach (var item in
                cardtypes)
            {
                var cardTypeFilterItem = new CardTypeFilterItem() { Level = (int)item.Key, LevelString = item.Value };
                cmbFilterByCardType.Items.Add(cardTypeFilterItem);
                // If the saved card type matches an entry, that entry replaces All as the one to
                // select; otherwise All stays selected.
                if (cardType == item.Key)
                    allCardTypeFilterItem = cardTypeFilterItem;
            }
            
            cmbFilterByCardType.SelectedItem = allCardTypeFilterItem;
            // A saved type other than None limits the card selector to that type through the
            // CARDTYPE parameter.
            if (cardType != CardType.None)
                cardsSelControl.FilterParameters = new RFDataParameterCollection() { { "CARDTYPE", cardType } };
            cmbFilterByCardType.SelectionChanged += cmbFilterByCardType_SelectionChanged;


            //card selection
            cardsSelControl.EntitySelectionBrowseButtonClicked +=
                cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

            //Identifier
            txtIdentifiers.MaxLength = 10;
            txtIdentifiers.TextChanged += txtIdentifier_TextChanged;
            //Post code
            txtPostCodeFrom.TextChanged += PostCodeChanged;
            txtPostCodeTo.TextChanged += PostCodeChanged;
            // last contact before
            DefaultLastContactBefore = dtLastContactBefore.SelectedDate;
            DefaultRecontactBy = dtRecontactBy.SelectedDate;
            // The handlers hang on the inner dtpDate pickers of the date controls.
            dtLastContactBefore.dtpDate.SelectedDateChanged += SelectedDateChanged;
            dtRecontactBy.dtpDate.SelectedDateChanged += SelectedDateChanged;
        }

        /// <summary>
        /// An empty selection restores the placeholder and stores the shared empty sequence, which
        /// HasFilters reads as no card filter.
        /// </summary>
        void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (args.EntitySelection.SelectionType == EntitySelectionType.None)
            {
                cardsSelControl.DisplayText = "Please select...";
                DataViewModel.FilterProperties.CardSelectFilters = Enumerable.Empty<int>();
            }
            else
                DataViewModel.FilterProperties.CardSelectFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Before browsing, the selector's preselection is refreshed from the stored filter so it
        /// opens on the current choice.
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            cardsSelControl.PreSelectedIds = DataViewModel.FilterProperties.CardSelectFilters;
        }

        private void txtIdentifier_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_notTriggerEvent)
                return;
            // Matches any character outside upper case A to Z. For input "ab1" the text becomes
            // "AB1" and then "AB". Each assignment that changes the text raises TextChanged again,
            // and the nested call that finds no match stores the cleaned text. Text is stored only
            // when already clean, so empty text stores an empty string.
            var regEx = new Regex("[^A-Z]");
            if (regEx.IsMatch(txtIdentifiers.Text))
            {
                txtIdentifiers.Text = txtIdentifiers.Text.ToUpper();
                txtIdentifiers.Text = regEx.Replace(txtIdentifiers.Text, "");
            }
            else
            {
                DataViewModel.FilterProperties.IdentifierFilter = txtIdentifiers.Text;
            }
        }

        private void PostCodeChanged(object sender, TextChangedEventArgs e)
        {
            if (_notTriggerEvent)
                return;
            // Both ends are stored on a change to either box, so the pair stays in step.
            DataViewModel.FilterProperties.PostCodeFromFilter = txtPostCodeFrom.Text;
            DataViewModel.FilterProperties.PostCodeToFilter = txtPostCodeTo.Text;
        }

        private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
                return;
            // If either picker fails validation nothing is stored; both dates are written together
            // only when both pass.
            if (!dtLastContactBefore.Validate() || !dtRecontactBy.Validate())
                return;
            DataViewModel.FilterProperties.LastContactBeforeFilter =
            dtLastContactBefore.SelectedDate;
            DataViewModel.FilterProperties.RecontactByFilter =
            dtRecontactBy.SelectedDate;

        }

        /// <summary>
        /// Any change of card type resets the card selector and stores an empty card selection
        /// before setting the new type.
        /// </summary>
        private void cmbFilterByCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;
            var selectedItem = e.AddedItems[0] as CardTypeFilterItem;
            if (selectedItem == null)
                return;
            cardsSelControl.ResetControl();
            DataViewModel.FilterProperties.CardSelectFilters = Enumerable.Empty<int>();
            cardsSelControl.DisplayText = "Please select...";
            // All removes the CARDTYPE restriction and stores CardType.None; during a reset the
            // card filter becomes null instead of the empty sequence.
            if (selectedItem.LevelString == "All")
            {
                cardsSelControl.FilterParameters = null;
                if (_notTriggerEvent)
                    DataViewModel.FilterProperties.CardSelectFilters = null;
                DataViewModel.FilterProperties.SelectedCardType = CardType.None;
            }
            else
            {
                // Other entries carry the CardType value in Level, which both restricts the
                // selector and becomes SelectedCardType.
                if (_notTriggerEvent)
                    DataViewModel.FilterProperties.CardSelectFilters = RFDataViewModelFactory.GetCardDataModels((CardType)selectedItem.Level).Select(card => card.Id).ToList();
                cardsSelControl.FilterParameters = new RFDataParameterCollection() { { "CARDTYPE", (CardType)selectedItem.Level } };
                if (_notTriggerEvent)
                    DataViewModel.FilterProperties.CardSelectFilters = null;
                DataViewModel.FilterProperties.SelectedCardType = (CardType)selectedItem.Level;
            }
            // The selector's preselection mirrors whatever card filter was stored above.
            cardsSelControl.PreSelectedIds = DataViewModel.FilterProperties.CardSelectFilters;
        }

        public override void OnFiltersReset()
        {
            // Raising the flag stops the text and date handlers from writing the clearing below
            // back. Selecting the All entry (Level -2) still runs the card type handler, which
            // sees the flag.
            _notTriggerEvent = true;
            base.OnFiltersReset();
            cmbFilterByCardType.SelectedItem =
                cmbFilterByCardType.GetItems<CardTypeFilterItem>().FirstOrDefault(item => item.Level == -2);
            cardsSelControl.ResetControl();
            txtIdentifiers.Text = string.Empty;
            txtPostCodeFrom.Text = string.Empty;
            txtPostCodeTo.Text = string.Empty;
            dtLastContactBefore.ChangeDateWithEventSuppressed(null);
            dtRecontactBy.ChangeDateWithEventSuppressed(null);
            _notTriggerEvent = false;
        }

        /// <summary>
        /// True when a date differs from its loaded default, base filters are set, any text box is
        /// non-blank, the card type is not All at index 0, or the card filter is not the shared
        /// empty sequence. That last test compares references.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return
                    !DefaultLastContactBefore.Equals(dtLastContactBefore.SelectedDate) ||
                    !DefaultRecontactBy.Equals(dtRecontactBy.SelectedDate) ||
                    base.HasFilters || !txtIdentifiers.Text.IsBlank() ||
                    !txtPostCodeFrom.Text.IsBlank() || !txtPostCodeTo.Text.IsBlank() ||
                    cmbFilterByCardType.SelectedIndex != 0 ||
                    (DataViewModel.FilterProperties.CardSelectFilters != Enumerable.Empty<int>());
            }
        }

        /// <summary>
        /// Combo entry: Level holds the CardType as an integer, or -2 for All, and ToString gives
        /// the shown text.
        /// </summary>
        public class CardTypeFilterItem
        {
            public int Level;
            public string LevelString;

            public override string ToString()
            {
                return LevelString;
            }
        }


    }

}
