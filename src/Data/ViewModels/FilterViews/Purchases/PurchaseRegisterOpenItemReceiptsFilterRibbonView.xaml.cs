/*
 * A primary ribbon filter view for open item receipts that keeps the card selection and the
 * currency radios in step with the view model's FilterPropertyProvider. InitialiseFilterItems
 * first copies the provider's card filters and currency flag into the controls. Only after that
 * does it attach the handlers, which then write every later change back to the provider. Without
 * multi-currency the currency controls are collapsed and the provider is forced to local currency.
 * A null or wrongly typed view model leaves the controls unwired.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for PurchaseRegisterOpenItemReceiptsFilterRibbonView.xaml
    /// </summary>
    public partial class PurchaseRegisterOpenItemReceiptsFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// This hides the base property and returns null when the base view model is not a
        /// PurchaseRegisterOpenItemReceiptsDataViewModel.
        /// </summary>
        public PurchaseRegisterOpenItemReceiptsDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PurchaseRegisterOpenItemReceiptsDataViewModel; }
        }

        public PurchaseRegisterOpenItemReceiptsFilterRibbonView() : this(null) { }

        public PurchaseRegisterOpenItemReceiptsFilterRibbonView(PurchaseRegisterOpenItemReceiptsDataViewModel purchaseViewModel)
            : this(purchaseViewModel, false) { }
        
        public PurchaseRegisterOpenItemReceiptsFilterRibbonView(PurchaseRegisterOpenItemReceiptsDataViewModel purchaseViewModel, bool showPrintItemTotalsOption)
            : base(purchaseViewModel)
        {
            InitializeComponent();
            // Collapsed removes the border and panel from layout entirely, and both receive the
            // same value.
            bdrCurrency.Visibility = pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            InitialiseFilterItems();
        }

        #region Event handlers

        private void InitialiseFilterItems()
        {
            // With no view model no handlers are attached. That is why the radio handlers can
            // dereference DataViewModel without checking it for null.
            if (DataViewModel == null) return;
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            rdOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            // Local is set to the negation of originating, so when the flag is false local starts
            // checked and originating does not.
            rdLocalCurrency.IsChecked = !rdOriginatingCurrency.IsChecked;
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            // These are subscribed after the initial IsChecked assignments, so seeding the radios
            // does not write back to the provider.
            rdLocalCurrency.Checked += new RoutedEventHandler(rdLocalCurrency_Checked);
            rdOriginatingCurrency.Checked += new RoutedEventHandler(rdOriginatingCurrency_Checked);
            // The flag is written straight to the provider, not through the radios, so no Checked
            // handler runs here.
            if (!RFDataViewModelFactory.UseMultiCurrency)
            {
                DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
            }
        }

        /// <summary>
        /// Each radio handler unchecks the other radio and stores its own choice, so the pair and
        /// the provider flag stay in agreement.
        /// </summary>
        private void rdOriginatingCurrency_Checked(object sender, RoutedEventArgs e)
        {
            rdLocalCurrency.IsChecked = false;
            DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = true;
        }

        private void rdLocalCurrency_Checked(object sender, RoutedEventArgs e)
        {
            rdOriginatingCurrency.IsChecked = false;
            DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null) return;
            // The selection's id list replaces the provider's card filters as a whole.
            DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel == null) return;
            // The control's preselection is re-seeded from the provider before browsing, so the
            // selection shown matches the filters currently stored.
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
        }

        /// <summary>
        /// Reset clears the card selection. Under multi-currency it unchecks local and then checks
        /// originating, and that Checked handler sets IsUsingOriginalCurrency to true. Without
        /// multi-currency the currency state is left at the local setting made during
        /// initialisation.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                rdLocalCurrency.IsChecked = false;
                rdOriginatingCurrency.IsChecked = true;
            }
        }

        #endregion
    }
}
