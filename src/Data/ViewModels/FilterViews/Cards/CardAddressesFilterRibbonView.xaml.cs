/*
 * Filter ribbon for a card-addresses report. It copies the view model's saved filter values into a
 * card-type combo, a card selection control, an identifier box, a postcode range and two date
 * pickers, then attaches handlers that write edits back to FilterProperties. The identifier,
 * postcode and date handlers each recompute CardFilters by querying RFDataViewModelFactory with
 * the current control values. The card-type and card-selection handlers maintain CardSelectFilters
 * instead. A shared _notTriggerEvent flag is held true during construction and OnFiltersReset.
 * HasFilters compares the controls against the date defaults captured at startup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    /// <summary>
    /// Interaction logic for CardAddressesFilterRibbonView.xaml
    /// </summary>
    public partial class CardAddressesFilterRibbonView
    {
        #region Class variables

        /// <summary>
        /// While true, the text and date handlers return early, and the card-type handler seeds
        /// CardSelectFilters itself instead of leaving it alone.
        /// </summary>
        private bool _notTriggerEvent;
        /// <summary>
        /// Picker values read before saved filters are applied; HasFilters treats any other current
        /// value as an active filter.
        /// </summary>
        public DateTime? DefaultLastContactBefore;
        public DateTime? DefaultRecontactBy;

        #endregion Class variables

        #region Constructors & Destructors

        public CardAddressesFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// The flag is raised before InitializeComponent so that any handler run during setup sees
        /// suppression mode. With a null view model (the parameterless path) the controls keep
        /// their defaults and no handlers are attached.
        /// </summary>
        public CardAddressesFilterRibbonView(CardAddressesDataViewModel addressesViewModel)
            : base(addressesViewModel)
        {
            _notTriggerEvent = true;
            this.InitializeComponent();
            if (this.DataViewModel != null)
                this.InitialiseFilterItems();
            _notTriggerEvent = false;
        }

        #endregion Constructors & Destructors

        #region Properties

        public CardAddressesDataViewModel DataViewModel
        {
            get { return (CardAddressesDataViewModel)base.DataViewModel; }
        }

        #endregion Properties

        #region Event Handling

        /// <summary>
        /// The combo gets an "All" item with Level -2 first, then one item per localised card type
        /// whose text does not contain "Unknown". Handlers are attached only after saved values are
        /// copied into each control, so those copies are not written back.
        /// </summary>
        private void InitialiseFilterItems()
        {
            CardTypeFilterItem allCardsFilter = new CardTypeFilterItem
            {
                Level = -2,
                LevelString = "All"
            };
            this.cmbFilterByCardType.Items.Add(allCardsFilter);
            CardTypeFilterItem selectedItem = allCardsFilter;
            // The anonymous pairing exists only to filter on Value; the original key/value entries
            // pass through unchanged, and each key cast to int becomes Level.
            foreach (var cardType in RFCardDataModel.GetLocalisedCardType().Select(item => new {item, item.Value}).Where(a => !a.Value.Contains("Unknown")).Select(a => a.item))
            {
                CardTypeFilterItem filterItem = new CardTypeFilterItem
                {
                    Level = (int)cardType.Key,
                    LevelString = cardType.Value
                };
                this.cmbFilterByCardType.Items.Add(filterItem);

                if (this.DataViewModel.FilterProperties.SelectedCardType == cardType.Key)
                {
                    selectedItem = filterItem;
                }
            }

            // Stays on "All" when no card type key equals the saved SelectedCardType.
            this.cmbFilterByCardType.SelectedItem = selectedItem;

            this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;

            this.txtIdentifiers.Text = this.DataViewModel.FilterProperties.IdentifierFilter;
            this.txtIdentifiers.MaxLength = 10;
            this.txtIdentifiers.TextChanged += this.txtIdentifier_TextChanged;

            this.txtPostCodeFrom.Text = this.DataViewModel.FilterProperties.PostCodeFromFilter;
            this.txtPostCodeTo.Text = this.DataViewModel.FilterProperties.PostCodeToFilter;

            this.txtPostCodeFrom.TextChanged += this.PostCodeChanged;
            this.txtPostCodeTo.TextChanged += this.PostCodeChanged;

            // Read before the saved dates overwrite the pickers, so these hold the pickers' own
            // initial values.
            DefaultLastContactBefore = dtLastContactBefore.SelectedDate;
            DefaultRecontactBy = dtRecontactBy.SelectedDate;

            dtLastContactBefore.SelectedDate = this.DataViewModel.FilterProperties.LastContactBeforeFilter;
            dtRecontactBy.SelectedDate = this.DataViewModel.FilterProperties.RecontactByFilter;

            this.dtLastContactBefore.dtpDate.SelectedDateChanged += this.SelectedDateChanged;
            this.dtRecontactBy.dtpDate.SelectedDateChanged += this.SelectedDateChanged;
        }

        /// <summary>
        /// A null selection under a specific card type means every card of that type, so all their
        /// Ids are stored. Under All, the null is stored as is.
        /// </summary>
        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (args.EntitySelection.SelectedEntityIds == null && this.DataViewModel.FilterProperties.SelectedCardType != VALNEVIK.Huxley.API.Entities.CardType.All)
            {
                this.DataViewModel.FilterProperties.CardSelectFilters = RFDataViewModelFactory.GetCardDataModels(DataViewModel.FilterProperties.SelectedCardType).Select(card => card.Id).ToList();
                return;
            }
            this.DataViewModel.FilterProperties.CardSelectFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Reopening the browse dialog preselects whatever the filter currently holds.
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterProperties.CardSelectFilters;
        }

        /// <summary>
        /// Only A-Z is kept. Text with anything else is uppercased and stripped, and that
        /// assignment raises TextChanged again; the re-entry finds clean text and stores it.
        /// Example: "ab1" becomes "AB", and the second pass stores "AB" and recomputes CardFilters.
        /// Empty text has no match and is stored directly.
        /// </summary>
        private void txtIdentifier_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            Regex regex = new Regex("[^A-Z]");

            if (regex.IsMatch(this.txtIdentifiers.Text))
            {
                this.txtIdentifiers.Text = this.txtIdentifiers.Text.ToUpper();
                this.txtIdentifiers.Text = regex.Replace(this.txtIdentifiers.Text, string.Empty);
                return;
            }

            this.DataViewModel.FilterProperties.IdentifierFilter = this.txtIdentifiers.Text;
            this.DataViewModel.FilterProperties.CardFilters = this.GetCardsFromFilters();
        }

        private void PostCodeChanged(object sender, TextChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // Trimmed values go to FilterProperties, but GetCardsFromFilters reads the untrimmed
            // control text.
            this.DataViewModel.FilterProperties.PostCodeFromFilter = this.txtPostCodeFrom.Text.Trim();
            this.DataViewModel.FilterProperties.PostCodeToFilter = this.txtPostCodeTo.Text.Trim();
            this.DataViewModel.FilterProperties.CardFilters = this.GetCardsFromFilters();
        }

        private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // If either picker fails validation, both stored dates and CardFilters keep their
            // previous values.
            if (this.dtLastContactBefore.Validate() && this.dtRecontactBy.Validate())
            {
                this.DataViewModel.FilterProperties.LastContactBeforeFilter = this.dtLastContactBefore.SelectedDate;
                this.DataViewModel.FilterProperties.RecontactByFilter = this.dtRecontactBy.SelectedDate;
                this.DataViewModel.FilterProperties.CardFilters = this.GetCardsFromFilters();
            }
        }

        /// <summary>
        /// Reads the controls rather than FilterProperties and passes null as the last argument. It
        /// returns null when the factory returns null, otherwise the Ids of the matching cards.
        /// </summary>
        private IList<int> GetCardsFromFilters()
        {
            var lastContactDate = this.dtLastContactBefore?.SelectedDate;
            var reContactDate = this.dtRecontactBy?.SelectedDate;

            var cards = RFDataViewModelFactory.GetReportCardFilters(this.txtIdentifiers.Text, this.txtPostCodeFrom.Text, this.txtPostCodeTo.Text, lastContactDate, reContactDate, null);
            return cards?.Select(c => c.Id).ToList();
        }

        /// <summary>
        /// Ignores empty or non-CardTypeFilterItem selections and resets the selection control on
        /// every change. A specific type restricts the browse dialog through a CARDTYPE parameter;
        /// All clears that restriction. CardSelectFilters is replaced only while _notTriggerEvent
        /// is true. In normal use the earlier selection stays until the selection control reports a
        /// change, and it is then preselected again.
        /// </summary>
        private void cmbFilterByCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            CardTypeFilterItem selectedItem = e.AddedItems[0] as CardTypeFilterItem;

            if (selectedItem == null)
            {
                return;
            }

            this.cardsSelControl.ResetControl();

            // The All item is recognised by its display text rather than its Level of -2.
            if (selectedItem.LevelString == "All")
            {
                this.cardsSelControl.FilterParameters = null;

                if (_notTriggerEvent)
                {
                    this.DataViewModel.FilterProperties.CardSelectFilters = null;
                }
                this.DataViewModel.FilterProperties.SelectedCardType = VALNEVIK.Huxley.API.Entities.CardType.All;
            }
            else
            {
                if (_notTriggerEvent)
                {
                    DataViewModel.FilterProperties.CardSelectFilters =
                    RFDataViewModelFactory.GetCardDataModels((VALNEVIK.Huxley.API.Entities.CardType)selectedItem.Level).Select(card => card.Id).ToList();
                }

                this.cardsSelControl.FilterParameters = new RFDataParameterCollection
                                                                {
                                                                    {"CARDTYPE", (VALNEVIK.Huxley.API.Entities.CardType)selectedItem.Level}
                                                                };

                this.DataViewModel.FilterProperties.SelectedCardType = (VALNEVIK.Huxley.API.Entities.CardType)selectedItem.Level;
            }

            this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterProperties.CardSelectFilters;
        }

        #endregion Event Handling

        #region Overrides

        /// <summary>
        /// Text and date handlers return early while the flag is set, so FilterProperties is
        /// changed here only through the card-type handler. In seeding mode that handler nulls
        /// CardSelectFilters when All becomes selected.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;
            // Level -2 identifies the All item added first in InitialiseFilterItems.
            this.cmbFilterByCardType.SelectedItem = this.cmbFilterByCardType.GetItems<CardTypeFilterItem>().FirstOrDefault(item => item.Level == -2);
            this.cardsSelControl.ResetControl();
            this.txtIdentifiers.Text = string.Empty;
            this.txtPostCodeFrom.Text = string.Empty;
            this.txtPostCodeTo.Text = string.Empty;
            this.dtLastContactBefore.ChangeDateWithEventSuppressed(null);
            this.dtRecontactBy.ChangeDateWithEventSuppressed(null);
            _notTriggerEvent = false;
        }

        /// <summary>
        /// A filter is active if either date differs from its startup default, the base reports
        /// one, any text box is non-blank, the combo is off its first item (All), or a card
        /// selection is stored.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return !this.DefaultLastContactBefore.Equals(this.dtLastContactBefore.SelectedDate) ||
                    !this.DefaultRecontactBy.Equals(this.dtRecontactBy.SelectedDate) ||
                    base.HasFilters ||
                    !this.txtIdentifiers.Text.IsBlank() ||
                    !this.txtPostCodeFrom.Text.IsBlank() ||
                    !this.txtPostCodeTo.Text.IsBlank() ||
                    (this.cmbFilterByCardType.SelectedIndex != 0 || this.DataViewModel.FilterProperties.CardSelectFilters != null);
            }
        }

        #endregion Overrides
        /// <summary>
        /// Combo entry holding a card type as int, or -2 for All, with its display text; ToString
        /// supplies what the combo shows.
        /// </summary>
        public class CardTypeFilterItem
        {
            public int Level;

            public string LevelString;

            public override string ToString()
            {
                return this.LevelString;
            }
        }
    }
}
