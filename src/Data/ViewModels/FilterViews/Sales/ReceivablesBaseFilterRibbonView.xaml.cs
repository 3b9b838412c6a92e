/*
 * Provides the ribbon filter panel shared by receivables reports. When a receivables view model is
 * given, it copies the FilterPropertyProvider values into the card selector, identifier box,
 * zero-balance checkbox, currency radio pair and ageing-method combo. It then wires handlers that
 * write each user change back. The currency panel is visible only under multicurrency. The ageing
 * method is kept as a flag: combo index 1 and its exact text both mean invoice terms.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using RFDataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public partial class ReceivablesBaseFilterRibbonView : ReportPrimaryFiltersView
    {
        public IReceivablesDataViewModel DataViewModel
        {
            // Hides the base property with a typed view; it is null when the base view model is
            // not an IReceivablesDataViewModel.
            get { return base.DataViewModel as IReceivablesDataViewModel; }
        }

        /// <summary>
        /// Only the ageing-method handler checks this flag.
        /// </summary>
        private bool _notTriggerEvent = false; // don't add into initialisation loose event queue

        #region Constructor

        public ReceivablesBaseFilterRibbonView()
            : this(null)
        {
        }

        public ReceivablesBaseFilterRibbonView(IReceivablesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            InitializeComponent();

            pnlCurrency.Visibility = RFDataModelsService.RFDataViewModelFactory.UseMultiCurrency
                                         ? Visibility.Visible
                                         : Visibility.Collapsed;
            // Without a view model, no presets, code-wired handlers or ageing items are set up.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }
        #endregion

        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;
            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
            cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVECARDS", true));
            txtIdentifier.Text = DataViewModel.FilterPropertyProvider.Identifier;
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            rdOriginatingCurrency.IsChecked = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            // If the originating value is null, the negation is null too, and neither radio is
            // checked.
            rdLocalCurrency.IsChecked = !rdOriginatingCurrency.IsChecked;
            // The handlers are attached after the presets, so loading values does not write them
            // back to the provider.
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            txtIdentifier.TextChanged += IdentifierChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            rdLocalCurrency.Checked += rdLocalCurrency_Checked;
            rdOriginatingCurrency.Checked += rdOriginatingCurrency_Checked;

            // The item order matters: index 1 must be the invoice-terms text. That text must also
            // match the string compared in cmbFilterByAgeingMethod_SelectionChanged.
            cmbFilterByAgeingMethod.Items.Add("Number of Days Since Invoice Date");
            cmbFilterByAgeingMethod.Items.Add("Days Overdue Using Invoice Terms");

            // The guard is still up here, so the ageing handler ignores this preset.
            cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseInvoiceTerms ? 1 : 0;

            _notTriggerEvent = false;
        }

        private void rdOriginatingCurrency_Checked(object sender, RoutedEventArgs e)
        {
            // Each radio handler unchecks the other and sets the flag. Unchecking does not raise
            // Checked, so the two handlers do not loop.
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
            if (DataViewModel != null)
            {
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
            if (DataViewModel != null)
            {
                // An indeterminate state is stored as false.
                DataViewModel.FilterPropertyProvider.IncludeZeroBalance = this.chkIncludeZeroBal.IsChecked.HasValue ? this.chkIncludeZeroBal.IsChecked.Value : false;
            }
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
            }
        }

        private void cmbFilterByAgeingMethod_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Also returns when the selection was only cleared and nothing was added.
            if (_notTriggerEvent || DataViewModel == null || e.AddedItems.Count == 0)
            {
                return;
            }
            var addItem = e.AddedItems[0] as string;
            if (addItem == null)
            {
                return;
            }
            // For example, selecting "Number of Days Since Invoice Date" stores false, and only
            // the invoice-terms text stores true.
            DataViewModel.FilterPropertyProvider.UseInvoiceTerms = addItem.Equals("Days Overdue Using Invoice Terms");
        }

        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            // The zero-balance and ageing controls are set again from the provider's current
            // values.
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            // Clearing the text fires IdentifierChanged, which stores an empty identifier in the
            // provider.
            txtIdentifier.Text = string.Empty;
            cmbFilterByAgeingMethod.SelectedIndex = DataViewModel.FilterPropertyProvider.UseInvoiceTerms ? 1 : 0;

            // Without multicurrency, the radios keep their current state.
            if (!RFDataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                return;
            }
            rdLocalCurrency.IsChecked = false;
            // Checking this radio fires rdOriginatingCurrency_Checked, which stores
            // IsUsingOriginalCurrency = true.
            rdOriginatingCurrency.IsChecked = true;
        }
    }
}
