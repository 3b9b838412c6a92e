/*
 * Ribbon filter panel for the card transactions report. It fills a source journal combo and wires
 * a card selector and a category selector, storing each user choice in the card transactions view
 * model's filter properties. The browse handlers copy the stored IDs back into the selectors as
 * preselection before browsing, and a reset clears both selectors. The AccountRightBasic product
 * code hides the Purchases entry and collapses the AccountRightBasicsNoVisibility element.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    /// <summary>
    /// Interaction logic for CardTransactionsFilterRibbonView.xaml
    /// </summary>
    public partial class CardTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {

        public CardTransactionsFilterRibbonView()
            : this(null)
        {
        }

        public CardTransactionsFilterRibbonView(IReportDataViewModel transactionsViewModel)
            : base(transactionsViewModel)
        {
            // Starts visible; OnInitialized collapses it for the AccountRightBasic product.
            this.AccountRightBasicsNoVisibility = Visibility.Visible;
            InitializeComponent();
            InitialiseFilterItems();
        }

        /// <summary>
        /// Source number of the selected journal entry, or -1 when nothing is selected.
        /// </summary>
        public int SelectedSourceJournal
        {
            get
            {
                var selectedItem = this.cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();
                if (selectedItem != null)
                    return selectedItem.Source;
                return -1;
            }

        }

        public CardTransactionsDataViewModel DataViewModel
        {
            get { return (CardTransactionsDataViewModel)base.DataViewModel; }
        }

        /// <summary>
        /// Runs even without a view model; only the inactive-cards and preselection steps check for
        /// null.
        /// </summary>
        private void InitialiseFilterItems()
        {
            SourceJournalFilterItem defaultSelectedSource = null;
            // Indices 0 to 4 give Sales, Purchases, Disbursements, Receipts and All, and each item
            // keeps its index as Source. For AccountRightBasic, index 1 is skipped, so Source then
            // differs from the combo position: Receipts is Source 3 at position 2.
            for (int index = 0; index < 5; index++)
            {
                string filterSourceJournal = string.Empty;
                switch (index)
                {
                    case 0:
                        filterSourceJournal = "Sales";
                        break;
                    case 1:
                        if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasic)
                            continue;
                        filterSourceJournal = "Purchases";
                        break;
                    case 2:
                        filterSourceJournal = "Disbursements";
                        break;
                    case 3:
                        filterSourceJournal = "Receipts";
                        break;
                    case 4:
                        filterSourceJournal = "All";
                        break;
                }
                this.cmbFilterSourceJournal.SelectedValuePath = "Content";
                var transactionSource = new SourceJournalFilterItem()
                { Source = index, SourceName = filterSourceJournal };

                this.cmbFilterSourceJournal.Items.Add(transactionSource);
                // All, with Source 4, is the default selection.
                if (index == 4)
                    defaultSelectedSource = transactionSource;
            }

            this.cmbFilterSourceJournal.SelectedItem = defaultSelectedSource;
            // Attached after the default is set, so the initial selection is not written to the
            // view model.
            this.cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            this.cardsSelControl.ResetControl();
            // Inactive cards are shown when there is no view model, or when the SHOWINACTIVECARDS
            // report parameter, read with true passed as the default, is true.
            cardsSelControl.SetIsShowInactiveItems(DataViewModel == null || DataViewModel.GetReportParameter<bool>("SHOWINACTIVECARDS", true));
            if (DataViewModel != null)
                this.cardsSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCards;
            //Card
            this.cardsSelControl.EntitySelectionBrowseButtonClicked +=
                cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            //Category
            this.categoriesSelControl.ResetControl();
            this.categoriesSelControl.EntitySelectionBrowseButtonClicked +=
                categoriesSelControl_EntitySelectionBrowseButtonClicked;
            this.categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbFilterSourceJournal control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores events with no added item or with an item of another type. Otherwise it
            // stores the item's Source, not its combo position.
            if (e.AddedItems.Count == 0)
                return;
            var selectedItem = e.AddedItems[0] as SourceJournalFilterItem;
            if (selectedItem == null)
                return;
            DataViewModel.FilterProperties.SourceJournal = selectedItem.Source;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stores the selector's IDs as the card filter; the browse handler reads them back as
            // preselection.
            DataViewModel.FilterProperties.SelectedCards = args.EntitySelection.SelectedEntityIds;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            cardsSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCards;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Same round trip as for cards: the stored category IDs become the preselection before
            // browsing.
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCategory;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterProperties.SelectedCategory = args.EntitySelection.SelectedEntityIds;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialisation and overrides the visible value set in the
            // constructor.
            if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasic)
                this.AccountRightBasicsNoVisibility = Visibility.Collapsed;
        }

        public override void OnFiltersReset()
        {
            // Clears both selectors after the base reset; the source journal combo keeps its
            // selection.
            base.OnFiltersReset();
            this.cardsSelControl.ResetControl();
            this.categoriesSelControl.ResetControl();
        }


    }
}
