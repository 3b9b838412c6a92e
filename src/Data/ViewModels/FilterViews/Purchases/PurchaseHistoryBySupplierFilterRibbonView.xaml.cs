/*
 * Keeps a card selection control in a purchase history filter ribbon in step with the CardFilters
 * of a card history view model. On construction the control is reset, given the current card
 * filters, and then subscribed to. After that, each selection change is written back to the
 * provider and each browse click reloads the preselection from it. Every handler does nothing when
 * the view model is absent or is not an ICardHistoryDataViewModel.
 */
using System;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public partial class PurchaseHistoryBySupplierFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PurchaseHistoryBySupplierFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Parameter based constructor that initialises the view and it's view model
        /// </summary>
        /// <param name="cardHistoryViewModel"></param>
        public PurchaseHistoryBySupplierFilterRibbonView(ICardHistoryDataViewModel cardHistoryViewModel)
            : base(cardHistoryViewModel)
        {
            InitializeComponent();
            // This runs after InitializeComponent because it uses cardsSelControl from the XAML.
            InitialiseFilterItems();
        }

        #endregion

        #region Properties

        private ICardHistoryDataViewModel CardHistoryDVM
        {
            // This is null when the view is built with no view model.
            get { return DataViewModel as ICardHistoryDataViewModel; }
        }

        #endregion

        #region Private Methods

        private void InitialiseFilterItems()
        {
            // The control is cleared first so the preselection set next starts from an empty
            // control.
            cardsSelControl.ResetControl();
            if (CardHistoryDVM != null)
            {
                cardsSelControl.PreSelectedIds = CardHistoryDVM.FilterPropertyProvider.CardFilters;
            }

            //register to the events
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
        }

        void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (CardHistoryDVM != null)
            {
                // The provider receives the control's selected ids as they stand after each
                // change.
                CardHistoryDVM.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (CardHistoryDVM != null)
            {
                // Reloads the preselection so browsing starts from the card filters the provider
                // currently holds.
                cardsSelControl.PreSelectedIds = CardHistoryDVM.FilterPropertyProvider.CardFilters;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Things to do OnFilterReset
        /// Reset the contorls look and feel
        /// </summary>
        public override void OnFiltersReset()
        {
            // Only the card control is reset; its preselection is not reloaded from the provider
            // here.
            cardsSelControl.ResetControl();
        }

        #endregion
    }
}
