/*
 * Shows the primary filters for payables reconciliation reports and keeps each control in step
 * with the view model's FilterPropertyProvider. The constructor first decides whether the currency
 * controls are shown. When the view model is a reconciliation one, it then copies the provider's
 * values into the controls and attaches handlers, and each handler writes its control's new value
 * back. OnFiltersReset clears the selection controls and identifier and re-reads the checkbox and
 * ageing values from the provider. The _notTriggerEvent flag mutes the ageing combo handler while
 * initialisation sets its index.
 */
using System;
using VALNEVIK.Huxley.RF.Core.Base;
using Huxley.UI.Decorators;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    using API.Reports.ViewModels;
    using Common;    
    using Huxley.UI.Decorators;
    using Huxley.UI.Resources;
    using Huxley.UI.ViewModels;
    using Base;

    /// <summary>
    /// Interaction logic for PayablesReconciliationBaseFilterRibbonView.xaml
    /// </summary>
    public partial class PayablesReconciliationBaseFilterRibbonView: ReportPrimaryFiltersView
    {
        #region private member variables
        /// <summary>
        /// This is true only inside InitialiseFilterItems, so the ageing combo handler ignores the
        /// SelectedIndex set there.
        /// </summary>
        private bool _notTriggerEvent = false;
        #endregion

        #region Constructors
        /// <summary>
        /// With null there is no multi-currency display, so the currency controls collapse, and
        /// DataViewModel is null, so no filter is loaded and no handler is attached.
        /// </summary>
        public PayablesReconciliationBaseFilterRibbonView()
            : this(null)
        {
        }
        public PayablesReconciliationBaseFilterRibbonView(API.Reports.ViewModels.IReportDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {

            InitializeComponent();

            // When shown, the zero-balance checkbox moves to grid row 2, below the currency rows;
            // otherwise it sits in row 1.
            if (IsDisplayMulticurrencySettings(purchaseViewModel))
            {
                this.chkShowOriginatingCurrency.Visibility = Visibility.Visible;
                this.txtCurrencies.Visibility = Visibility.Visible;
                this.currenciesSelControl.Visibility = Visibility.Visible;
                this.chkIncludeZeroBal.SetValue(Grid.RowProperty, 2);
            }
            else
            {
                this.chkShowOriginatingCurrency.Visibility = Visibility.Collapsed;
                this.txtCurrencies.Visibility = Visibility.Collapsed;
                this.currenciesSelControl.Visibility = Visibility.Collapsed;
                this.chkIncludeZeroBal.SetValue(Grid.RowProperty, 1);
            }

            // DataViewModel is an as cast, so this is false when the view model is null or does
            // not implement the reconciliation interface.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }

        }

        /// <summary>
        /// This is an exact type match, so a subclass of the detail view model does not qualify,
        /// and a null view model gives null from ?. and so false.
        /// </summary>
        private bool IsDisplayMulticurrencySettings(IReportDataViewModel purchaseViewModel)
        {
            return RF.Data.Models.DataModelsService.RFDataViewModelFactory.IsMulticurrencyEnabled &&
                   purchaseViewModel?.GetType() == typeof (Data.ViewModels.Purchases.PayablesReconciliationDetailDataViewModel);
        }

        #endregion

        #region Properties
        public Data.ViewModels.Purchases.IPayablesReconciliationDataViewModel DataViewModel
        {
            // This is null when the base view model is null or of another type, and every handler
            // checks for that before use.
            get { return base.DataViewModel as Data.ViewModels.Purchases.IPayablesReconciliationDataViewModel; }
        }

        public Data.ViewModels.Purchases.IPayablesReconciliationBaseFilterProperties FilterProperties
        {
            // The base view model must be set here, and the result is null when the filter
            // properties don't implement the reconciliation interface.
            get { return base.DataViewModel.ReportFilterProperties as Data.ViewModels.Purchases.IPayablesReconciliationBaseFilterProperties; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Provider values are copied into the controls before any handler is attached, so these
        /// assignments don't write straight back into the provider.
        /// </summary>
        private void InitialiseFilterItems()
        {
            this._notTriggerEvent = true;
            this.cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            this.txtIdentifier.Text = DataViewModel.FilterPropertyProvider.Identifier;            
            this.chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            this.chkShowOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            this.currenciesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CurrencyFilters;

            // bind event
            this.cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

            this.currenciesSelControl.EntitySelectionBrowseButtonClicked += currenciesSelControl_EntitySelectionBrowseButtonClicked;
            this.currenciesSelControl.EntitySelectionChanged += currenciesSelControl_EntitySelectionChanged;

            this.txtIdentifier.TextChanged += IdentifierChanged;

            this.chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            this.chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;

            this.chkShowOriginatingCurrency.Checked += chkOriginatingCurrency_Changed;
            this.chkShowOriginatingCurrency.Unchecked += chkOriginatingCurrency_Changed;

            // Index 0 is the P.O. date method and index 1 the purchase terms method. The second
            // string must match, character for character, the text compared in the selection
            // handler.
            this.cmbFilterByAgeingMethod.Items.Add("Number of Days Since P.O. Date");
            this.cmbFilterByAgeingMethod.Items.Add("Days Overdue Using Purchase Terms");

            // For example, UseBillTerms true selects index 1, "Days Overdue Using Purchase Terms";
            // the flag set above stops the handler from reacting.
            this.cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseBillTerms ? 1 : 0;
            this._notTriggerEvent = false;
        }

        #region Events

        private void chkOriginatingCurrency_Changed(object sender, RoutedEventArgs e)
        {
            if (this.DataViewModel != null)
            {
                // An indeterminate (null) check state is stored as false.
                this.DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency = this.chkShowOriginatingCurrency.IsChecked.HasValue ? this.chkShowOriginatingCurrency.IsChecked.Value : false;
            }
        }

        void cardsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
            {
                // The provider's card filters are replaced with the control's whole current
                // selection, not merged with it.
                this.DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
            {                
                // The stored card filters are pushed back into the control before browsing, so it
                // starts from what the provider holds.
                this.cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }

        void currenciesSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
            {
                this.DataViewModel.FilterPropertyProvider.CurrencyFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        void currenciesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
            {
                // This mirrors the card browse handler, restoring the stored currency filters as
                // the control's preselection.
                this.currenciesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CurrencyFilters;
            }
        }

        void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            if (this.DataViewModel != null)
            {
                // An indeterminate (null) check state is stored as false.
                this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance = this.chkIncludeZeroBal.IsChecked.HasValue ? this.chkIncludeZeroBal.IsChecked.Value : false;
            }
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
            }
        }

        /// <summary>
        /// Each early return leaves UseBillTerms unchanged: while initialising, without a view
        /// model, with no added item, or with an item that is not a string.
        /// </summary>
        private void cmbFilterByAgeingMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._notTriggerEvent)
            {
                return;
            }
            if (this.DataViewModel == null || e.AddedItems.Count == 0)
            {
                return;
            }

            string selectedMethod = e.AddedItems[0] as string;

            if (selectedMethod == null)
            {
                return;
            }
            // Picking "Number of Days Since P.O. Date" sets false, and "Days Overdue Using
            // Purchase Terms" sets true.
            this.DataViewModel.FilterPropertyProvider.UseBillTerms = selectedMethod.Equals("Days Overdue Using Purchase Terms");
        }
        #endregion

        #endregion

        #region overrides
        /// <summary>
        /// DataViewModel must be non-null here. The guard flag is not set, so the SelectedIndex
        /// below reaches the ageing handler, which writes back the same UseBillTerms value.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.cardsSelControl.ResetControl();
            this.currenciesSelControl.ResetControl();

            this.chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            this.chkShowOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            // When the text was not already empty, TextChanged fires and IdentifierChanged clears
            // the provider's Identifier too.
            this.txtIdentifier.Text = string.Empty;            
            this.cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseBillTerms ? 1 : 0;
        }
        #endregion
    }
}
