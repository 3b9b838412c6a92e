/*
 * Connects the sales-person sales-analysis filter ribbon, a ReportPrimaryFiltersView, to the
 * FilterPropertyProvider of an IAnalyseSalesDataViewModel. Construction copies the stored card
 * filters, zero-balance flag and identifier into the controls, then attaches handlers so later
 * edits are written back one property at a time. The card control's browse button reloads its
 * preselection from the provider, and OnFiltersReset resets the card control, re-reads the flag
 * and clears the identifier.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for SalesPersonAnalyseSalesBaseFilterRibbonView.xaml
    /// </summary>
    public partial class SalesPersonAnalyseSalesBaseFilterRibbonView: ReportPrimaryFiltersView
    {
        /// <summary>
        /// Passes a null view model, so InitialiseFilterItems leaves the controls at their defaults.
        /// </summary>
        public SalesPersonAnalyseSalesBaseFilterRibbonView() : this(null) {}
        
        public SalesPersonAnalyseSalesBaseFilterRibbonView(IAnalyseSalesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            // The named controls exist only after InitializeComponent, so it runs before
            // InitialiseFilterItems.
            InitializeComponent();
            InitialiseFilterItems();
        }

        public IAnalyseSalesDataViewModel DataViewModel
        {
            // Typed view over base.DataViewModel that is null when no view model was given or it
            // is not an IAnalyseSalesDataViewModel.
            get { return base.DataViewModel as IAnalyseSalesDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            if (DataViewModel != null)
            {
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
                chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
                txtIdentifier.Text = DataViewModel.FilterPropertyProvider.Identifier;
            }
            // Attaching handlers after the values are set keeps the initial load from writing back
            // to the provider.
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            txtIdentifier.TextChanged += IdentifierChanged;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // Stores the control's current SelectedEntityIds as the provider's CardFilters,
                // replacing the previous selection.
                DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable: null maps to false, so the provider always receives a plain
            // true or false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue
                ? chkIncludeZeroBal.IsChecked.Value
                : false;
        }

        private void IdentifierChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }

        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            // For a non-empty box this raises TextChanged, and IdentifierChanged then sets the
            // provider's Identifier to an empty string.
            txtIdentifier.Text = String.Empty;                        
        }
    }
}
