/*
 * Filter ribbon for receivables reconciliation reports that binds card and currency selectors, an
 * identifier box, zero-balance and originating-currency checkboxes, and an ageing method combo to
 * the view model's FilterPropertyProvider. The constructor decides whether the currency controls
 * are shown and moves the zero-balance checkbox to match. Only when a view model is present does
 * it seed every control and attach the handlers. Each handler writes its control's value straight
 * back to the provider, so the provider holds the filter state and reset reloads from it.
 * _notTriggerEvent covers the seeding, and only the ageing method handler checks it.
 */
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using System;
using System.Windows;
using System.Windows.Controls;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Summary filter view to be used for Receivable Reconciliation Summary and Detail reports
    /// </summary>
    public partial class ReceivablesReconciliationBaseFilterRibbonView : ReportPrimaryFiltersView
    {

        /// <summary>
        /// True only while InitialiseFilterItems runs. Only
        /// cmbFilterByAgeingMethod_SelectionChanged reads it.
        /// </summary>
        private bool _notTriggerEvent;
        public ReceivablesReconciliationBaseFilterRibbonView() : this(null)
        {
        }

        public ReceivablesReconciliationBaseFilterRibbonView(IReceivablesReconciliationDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            InitializeComponent();

            // Setting the visibility and row of controls based on the value of MultiCurrency Setting
            if (IsDisplayMulticurrencySettings(saleViewModel))
            {
                // When the currency controls are shown they occupy row 1, so the zero-balance
                // checkbox sits in row 2. When they are hidden, the checkbox moves up into row 1.
                chkShowOriginatingCurrency.Visibility = Visibility.Visible;
                txtCurrencies.Visibility = Visibility.Visible;
                currenciesSelControl.Visibility = Visibility.Visible;
                chkIncludeZeroBal.SetValue(Grid.RowProperty, 2);
            }
            else
            {
                chkShowOriginatingCurrency.Visibility = Visibility.Collapsed;
                txtCurrencies.Visibility = Visibility.Collapsed;
                currenciesSelControl.Visibility = Visibility.Collapsed;
                chkIncludeZeroBal.SetValue(Grid.RowProperty, 1);
            }


            // With no view model the controls keep their markup defaults and get no handlers, so
            // edits are not stored anywhere.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        /// <summary>
        /// True only when multicurrency is enabled and the view model's runtime type is exactly the
        /// summary or detail type. Because GetType is compared by equality, a subclass or a null
        /// view model gives false.
        /// </summary>
        private bool IsDisplayMulticurrencySettings(IReceivablesReconciliationDataViewModel saleViewModel)
        {
            return (DataModelsService.RFDataViewModelFactory.IsMulticurrencyEnabled)
                   && (saleViewModel?.GetType() == typeof(ReceivablesReconciliationSummaryDataViewModel) || saleViewModel?.GetType() == typeof(ReceivablesReconciliationDetailDataViewModel));
        }

        /// <summary>
        /// Hides the base property with a narrower type. It is null when the base view model is of
        /// any other type.
        /// </summary>
        public IReceivablesReconciliationDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IReceivablesReconciliationDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter<bool>("SHOWINACTIVECARDS", true));
            txtIdentifier.Text = DataViewModel.FilterPropertyProvider.Identifier;
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkShowOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            currenciesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CurrencyFilters;
            // Handlers are attached after the values above are seeded, so the seeding does not
            // raise writes back to the provider.
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            currenciesSelControl.EntitySelectionBrowseButtonClicked += currenciesSelControl_EntitySelectionBrowseButtonClicked;
            currenciesSelControl.EntitySelectionChanged += currenciesSelControl_EntitySelectionChanged;

            txtIdentifier.TextChanged += IdentifierChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            chkShowOriginatingCurrency.Checked += chkOriginatingCurrency_Changed;
            chkShowOriginatingCurrency.Unchecked += chkOriginatingCurrency_Changed;
            // The selection handler compares the second item's text exactly, so these strings must
            // stay identical to the literal there.
            cmbFilterByAgeingMethod.Items.Add("Number of Days Since Invoice Date");
            cmbFilterByAgeingMethod.Items.Add("Days Overdue Using Invoice Terms");
            // Index 0 is days since invoice date and index 1 is invoice terms. Any value of
            // UseInvoiceTerms other than false selects index 1.
            cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseInvoiceTerms == false ? 0 : 1;
            _notTriggerEvent = false;
        }
        /// <summary>
        /// An indeterminate (null) check state is stored as false.
        /// </summary>
        private void chkOriginatingCurrency_Changed(object sender, RoutedEventArgs e)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency = chkShowOriginatingCurrency.IsChecked.HasValue ? chkShowOriginatingCurrency.IsChecked.Value : false;
            }
        }
        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        /// <summary>
        /// Reloads the stored card ids into the control before browsing, so the browse list starts
        /// from the provider's current selection.
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            }
        }
        private void currenciesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.CurrencyFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        /// <summary>
        /// Does the same for currencies, so the browse list starts from the provider's stored
        /// currency ids.
        /// </summary>
        private void currenciesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                currenciesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CurrencyFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            if (DataViewModel != null)
            {
                // An indeterminate (null) check state is stored as false.
                DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
            }
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            if (DataViewModel != null)
            {
                // Stores the raw text on every keystroke, so an empty box stores an empty
                // identifier.
                DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
            }
        }
        /// <summary>
        /// UseInvoiceTerms becomes true only when the added item equals "Days Overdue Using Invoice
        /// Terms"; any other string sets it to false. Empty or non-string selections leave it
        /// unchanged.
        /// </summary>
        private void cmbFilterByAgeingMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            if (DataViewModel == null || e.AddedItems.Count == 0)
            {
                return;
            }

            var selectedItem = e.AddedItems[0] as string;
            if (selectedItem == null)
            {
                return;
            }

            DataViewModel.FilterPropertyProvider.UseInvoiceTerms = selectedItem.Equals("Days Overdue Using Invoice Terms");
        }

        /// <summary>
        /// Clears the card and currency selections and the identifier. The checkboxes and ageing
        /// method are reloaded from the provider rather than set to defaults, so this reads
        /// FilterPropertyProvider and needs a view model.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            currenciesSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkShowOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            txtIdentifier.Text = string.Empty;
            cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseInvoiceTerms == false ? 0 : 1;
        }
    }
}
