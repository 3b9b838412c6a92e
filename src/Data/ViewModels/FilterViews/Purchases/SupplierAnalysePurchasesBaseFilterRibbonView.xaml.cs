/*
 * Shows the main ribbon filters shared by the supplier purchase analysis reports: card selection,
 * an include-zero-balance check box and an identifier text box. The filter values live in the
 * FilterPropertyProvider of an IAnalysePurchasesDataViewModel. InitialiseFilterItems copies those
 * values into the controls and then subscribes handlers that write each change back to the
 * provider. With no view model, nothing is preset and no handlers are attached.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierAnalysePurchasesBaseFilterRibbonView.xaml
    /// </summary>
    public partial class SupplierAnalysePurchasesBaseFilterRibbonView : ReportPrimaryFiltersView
    {
        public SupplierAnalysePurchasesBaseFilterRibbonView()
            : this(null)
        {
        }

        public SupplierAnalysePurchasesBaseFilterRibbonView(IAnalysePurchasesDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
        }

        #region Model

        /// <summary>
        /// The result is null when the base model is missing or does not implement
        /// IAnalysePurchasesDataViewModel.
        /// </summary>
        public IAnalysePurchasesDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IAnalysePurchasesDataViewModel; }
        }

        #endregion

        private void InitialiseFilterItems()
        {
            if (DataViewModel == null)
            {
                return;
            }

            //Preset
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            // The provider's bool is assigned to the check box's bool? IsChecked.
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            txtIdentifier.Text = DataViewModel.FilterPropertyProvider.Identifier;

            //Subscription
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            // Checked and Unchecked share one handler because both changes must reach the
            // provider.
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            txtIdentifier.TextChanged += IdentifierChanged;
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
                cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
            // An indeterminate (null) check state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
        }

        private void IdentifierChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Runs on every text change, so the provider follows each keystroke.
            DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }

        #region Filters _Reset

        /// <summary>
        /// The card selection and identifier are cleared. The check box is set from the provider's
        /// current value rather than from a fixed default. Clearing the text raises TextChanged,
        /// which stores an empty identifier when the handler is attached.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            txtIdentifier.Text = string.Empty;
        }

        #endregion
    }
}
