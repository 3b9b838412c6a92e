/*
 * Ribbon filter view for a customer payment report. It copies the stored card selection, currency
 * mode and identifier from the view model's filter provider into its controls, then writes each
 * later user change back to that provider through event handlers. The currency controls are shown
 * only when multi-currency is enabled; otherwise the provider is set to local currency. Handlers
 * are attached after the controls are filled, so the restored values are not echoed back. When no
 * view model is supplied, no handler is wired.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    using System.Windows;

    using Huxley.RF.API.Reports.ViewModels;
    using Huxley.RF.Data.Models.DataModelsService;
    using Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using Huxley.RF.Reports.Data.ViewModels.Sales;

    /// <summary>
    /// Interaction logic for SalesCustomerPaymentFilterRibbonView.xaml
    /// </summary>
    public partial class SalesCustomerPaymentFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Chains with a null view model, so InitialiseFilterItems only sets currency visibility
        /// and returns before wiring any handler.
        /// </summary>
        public SalesCustomerPaymentFilterRibbonView()
            : this(null)
        {
        }

        public SalesCustomerPaymentFilterRibbonView(SalesCustomerPaymentDataViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();

            // Must follow InitializeComponent, because it reads and subscribes to the named
            // controls that call creates.
            this.InitialiseFilterItems();
        }

        /// <summary>
        /// Cast with as, so this is null when the base view model is absent or of a different type.
        /// </summary>
        public SalesCustomerPaymentDataViewModel DataViewModel => base.DataViewModel as SalesCustomerPaymentDataViewModel;

        private void InitialiseFilterItems()
        {
            this.bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            this.pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            if (this.DataViewModel == null)
            {
                return;
            }

            this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
            this.rdOriginatingCurrency.IsChecked = this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            // Local currency starts as the opposite of the originating-currency option loaded from
            // the provider.
            this.rdLocalCurrency.IsChecked = !this.rdOriginatingCurrency.IsChecked;
            this.txtIdentifier.Text = this.DataViewModel.FilterPropertyProvider.Identifier;

            this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;

            this.rdLocalCurrency.Checked += this.rdLocalCurrency_Checked;
            this.rdOriginatingCurrency.Checked += this.rdOriginatingCurrency_Checked;
            this.txtIdentifier.TextChanged += this.IdentifierChanged;

            // Without multi-currency the currency controls are hidden, so local currency is
            // forced. This changes only the provider, not the radio buttons.
            if (!RFDataViewModelFactory.UseMultiCurrency)
            {
                this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
            }
        }

        private void rdOriginatingCurrency_Checked(object sender, RoutedEventArgs e)
        {
            // Each currency handler unchecks the opposite button and stores the matching flag, so
            // the provider follows the last button checked.
            this.rdLocalCurrency.IsChecked = false;
            this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = true;
        }

        private void rdLocalCurrency_Checked(object sender, RoutedEventArgs e)
        {
            this.rdOriginatingCurrency.IsChecked = false;
            this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
            {
                this.DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (this.DataViewModel != null)
            {
                // Reloads the preselection from the provider, so a browse starts from the stored
                // card selection.
                this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        private void IdentifierChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.DataViewModel.FilterPropertyProvider.Identifier = this.txtIdentifier.Text;
        }

        /// <summary>
        /// With multi-currency, checking originating currency fires its Checked handler, which
        /// stores true in the provider when handlers are wired. The cleared identifier reaches the
        /// provider the same way, through IdentifierChanged.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.cardsSelControl.ResetControl();
            this.txtIdentifier.Text = string.Empty;

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                this.rdLocalCurrency.IsChecked = false;
                this.rdOriginatingCurrency.IsChecked = true;
            }
        }
    }
}
