/*
 * Keeps the customer sales-analysis filter ribbon and the view model's FilterPropertyProvider in
 * step. On construction the card selection, zero-balance checkbox and identifier text are loaded
 * from the provider. Change handlers are then attached so each later user edit is written straight
 * back to it. The browse-button handler refreshes the card control's preselection from the
 * provider, and OnFiltersReset pushes reset values back into the controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for CustomerAnalyseSalesBaseFilterRibbonView.xaml
    /// </summary>
    public partial class CustomerAnalyseSalesBaseFilterRibbonView
    {
        /// <summary>
        /// The parameterless constructor passes a null view model, so InitialiseFilterItems leaves
        /// the controls at their defaults instead of reading the filter provider.
        /// </summary>
        public CustomerAnalyseSalesBaseFilterRibbonView() : this(null) {}


        public CustomerAnalyseSalesBaseFilterRibbonView(IAnalyseSalesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            // InitializeComponent has to run first, because InitialiseFilterItems reads and
            // subscribes to the controls it creates from the XAML.
            InitializeComponent();
            InitialiseFilterItems();
        }


        private IAnalyseSalesDataViewModel CustAnalSalesDataViewModel
        {
            // Null when no view model was passed or the base view model does not implement
            // IAnalyseSalesDataViewModel.
            get { return DataViewModel as IAnalyseSalesDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            if (CustAnalSalesDataViewModel != null)
            {
                cardsSelControl.PreSelectedIds = CustAnalSalesDataViewModel.FilterPropertyProvider.CardFilters;
                chkIncludeZeroBal.IsChecked = CustAnalSalesDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
                txtIdentifier.Text = CustAnalSalesDataViewModel.FilterPropertyProvider.Identifier;
            }
            // Handlers are attached only after the initial values are set, so loading the controls
            // does not write the same values back into the provider.
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            txtIdentifier.TextChanged += IdentifierChanged;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (CustAnalSalesDataViewModel != null)
            {
                CustAnalSalesDataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (CustAnalSalesDataViewModel != null)
            {
                // Re-seeds the preselection from the stored CardFilters, so browsing starts from
                // the last selection the provider holds.
                cardsSelControl.PreSelectedIds = CustAnalSalesDataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked, the indeterminate state, is stored as false; true and false pass
            // through unchanged.
            CustAnalSalesDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue
                ? chkIncludeZeroBal.IsChecked.Value
                : false;
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            CustAnalSalesDataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }

        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = CustAnalSalesDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            // Assigning an empty string raises TextChanged when the box held text, so
            // IdentifierChanged also clears the provider's Identifier.
            txtIdentifier.Text = String.Empty;
        }
    }
}
