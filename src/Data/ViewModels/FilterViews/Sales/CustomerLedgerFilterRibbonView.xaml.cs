/*
 * Links a card selection control and an identifier text box to the filter properties of a customer
 * ledger data view model. After the controls are created, stored card ids and identifier text are
 * loaded into them and the inactive-card option is set from a report parameter; handlers are
 * attached afterwards so loading does not trigger write-backs. Selection and text changes are then
 * copied into FilterPropertyProvider, and a reset clears both controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for CustomerLedgerFilterRibbonView.xaml
    /// </summary>
    public partial class CustomerLedgerFilterRibbonView
    {
        /// <summary>
        /// With a null view model no stored values are loaded, though handlers are still attached.
        /// </summary>
        public CustomerLedgerFilterRibbonView():this(null)
        {
        }

        public CustomerLedgerFilterRibbonView(CustomerLedgerDataViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
        }

        private CustomerLedgerDataViewModel CustomerLedgerDVM
        {
            // Null when the base view model is absent or not a customer ledger model.
            get { return DataViewModel as CustomerLedgerDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            if (CustomerLedgerDVM != null)
            {
                cardsSelControl.PreSelectedIds = CustomerLedgerDVM.FilterPropertyProvider.CardFilters;
                // The SHOWINACTIVECARDS report parameter decides whether the card picker lists
                // inactive cards.
                cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVECARDS", true));

                // Assigned before TextChanged is subscribed, so this load does not write back to
                // the provider.
                txtIdentifier.Text = CustomerLedgerDVM.FilterPropertyProvider.Identifier;
            }

            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            txtIdentifier.TextChanged += IdentifierChanged;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (CustomerLedgerDVM != null)
            {
                CustomerLedgerDVM.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (CustomerLedgerDVM != null)
            {
                // Re-seeds the picker with the stored card ids before it opens.
                cardsSelControl.PreSelectedIds = CustomerLedgerDVM.FilterPropertyProvider.CardFilters;
            }
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke, so the provider always holds the box's current text.
            CustomerLedgerDVM.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }

        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            // Setting a non-empty box to empty raises TextChanged, which also clears the stored
            // identifier.
            txtIdentifier.Text = String.Empty;
        }
    }
}
