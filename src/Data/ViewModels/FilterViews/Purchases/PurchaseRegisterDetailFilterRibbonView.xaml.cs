/*
 * Shows the main ribbon filters for the purchase register detail report: card selection, purchase
 * status, item receipt type and currency basis. When a view model is present,
 * InitialiseFilterItems copies the FilterPropertyProvider values into the controls and only then
 * subscribes the change handlers, so these first assignments are not written back. From then on,
 * each handler pushes its control's value into the provider. OnFiltersReset sets default values on
 * the controls, and the subscribed handlers then carry those values to the provider.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// One entry of the item receipt combo. Type is the code stored in the provider, and ToString
    /// supplies the text the combo shows.
    /// </summary>
    public class ItemReceiptTypeItem
    {
        public int Type;
        public string TypeName;

        public override string ToString()
        {
            return TypeName;
        }
    }

    /// <summary>
    /// Interaction logic for PurchaseRegisterDetailFilterRibbonView.xaml
    /// </summary>
    public partial class PurchaseRegisterDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        public PurchaseRegisterDetailFilterRibbonView()
            : this(null)
        {
        }

        public PurchaseRegisterDetailFilterRibbonView(IReportDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {
            InitializeComponent();
            // A default status used until InitialiseFilterItems, if it runs, replaces it with the
            // provider's value.
            cmbFilterByPurchaseStatus.SelectedValue = PurchaseReportStatus.All;
            // Collapsed removes the currency border and panel from the layout when multi-currency
            // is off.
            bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // This runs after InitializeComponent because it uses the named controls. It reads
            // DataViewModel without a null check, so it runs only when a view model is present.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        #region Model

        /// <summary>
        /// Casts the base view model to the concrete type. The result is null when there is no
        /// model or when the model has another type, which is why the handlers check for null.
        /// </summary>
        public PurchaseRegisterDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PurchaseRegisterDetailDataViewModel; }
        }

        public PurchaseReportStatus SelectedStatus
        {
            get { return cmbFilterByPurchaseStatus.SelectedValue; }
        }

        #endregion

        private void InitialiseFilterItems()
        {
            //Preset
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            cmbFilterByPurchaseStatus.SelectedValue = DataViewModel.FilterPropertyProvider.PurchaseStatusFilter;
            rdOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            // IsChecked is a bool?, so negating it keeps a null value as null.
            rdLocalCurrency.IsChecked = !rdOriginatingCurrency.IsChecked;

            //Subscription
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            cmbFilterByPurchaseStatus.SelectionChanged += cmbFilterByPurchaseStatus_SelectionChanged;
            rdLocalCurrency.Checked += rdLocalCurrency_Checked;
            rdOriginatingCurrency.Checked += rdOriginatingCurrency_Checked;

            // This runs after the currency handlers are attached and sets the provider directly,
            // so the radio buttons keep their preset state.
            if (!RFDataViewModelFactory.UseMultiCurrency)
                DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;

            // Codes 1 and 2 are the values stored in ItemReceiptStatusFilter. If the provider
            // holds a code that matches neither entry, FirstOrDefault returns null and nothing is
            // selected.
            cmbItemReceiptType.Items.Add(new ItemReceiptTypeItem() { Type = 1, TypeName = "All Purchases" });
            cmbItemReceiptType.Items.Add(new ItemReceiptTypeItem() { Type = 2, TypeName = "Only Purchases with Received/Unbilled Items" });
            cmbItemReceiptType.SelectedItem = cmbItemReceiptType.GetItems<ItemReceiptTypeItem>().FirstOrDefault(item => item.Type == DataViewModel.FilterPropertyProvider.ItemReceiptStatusFilter);
            cmbItemReceiptType.SelectionChanged += cmbItemReceiptType_SelectionChanged;
        }

        /// <summary>
        /// The two radio handlers each uncheck the other button and store the matching currency
        /// flag.
        /// </summary>
        private void rdOriginatingCurrency_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            rdLocalCurrency.IsChecked = false;
            DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = true;
        }

        private void rdLocalCurrency_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            rdOriginatingCurrency.IsChecked = false;
            DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
        }

        private void cmbFilterByPurchaseStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.DataViewModel != null)
                this.DataViewModel.FilterPropertyProvider.PurchaseStatusFilter = cmbFilterByPurchaseStatus.SelectedValue;
        }

        private void cmbItemReceiptType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.DataViewModel != null)
            {
                var selectedType = cmbItemReceiptType.SelectedItem as ItemReceiptTypeItem;
                // If no ItemReceiptTypeItem is selected, the index is stored instead, for example
                // -1 when nothing is selected.
                this.DataViewModel.FilterPropertyProvider.ItemReceiptStatusFilter = selectedType != null ? selectedType.Type : cmbItemReceiptType.SelectedIndex;
            }
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
            {
                this.DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        /// <summary>
        /// Reloads the preselection from the provider before browsing, so the browser shows the
        /// current card filter.
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
            {
                cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        #region Filters _Reset

        /// <summary>
        /// Each control change raises its handler, but only when InitialiseFilterItems has attached
        /// them. With a view model, this resets the provider to status All and receipt type 1. With
        /// multi-currency, checking the originating currency button sets IsUsingOriginalCurrency to
        /// true through its handler. Without multi-currency, the method returns before it touches
        /// the radios.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            cmbFilterByPurchaseStatus.SelectedValue = PurchaseReportStatus.All;
            cmbItemReceiptType.SelectedItem = cmbItemReceiptType.GetItems<ItemReceiptTypeItem>().FirstOrDefault(item => item.Type == 1);

            if (!RFDataViewModelFactory.UseMultiCurrency)
                return;

            rdLocalCurrency.IsChecked = false;
            rdOriginatingCurrency.IsChecked = true;
        }

        #endregion
    }
}
