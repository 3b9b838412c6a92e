/*
 * Binds the tax information reconciliation ribbon to the view model's FilterPropertyProvider. The
 * account selection control and the zero-balance checkbox load their values from the provider and
 * write changes back, and changes to the period 13 combo are announced through
 * Period13OptionChanged. On Loaded, the stored "13OPTION" report parameter is put into that combo
 * while _notTriggerEvent is set, so the programmatic change raises no event. None of this is wired
 * when the view is built without a view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for TaxInformationReconciliationFilterRibbonView.xaml
    /// </summary>
    public partial class TaxInformationReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Held with its specific interface type so FilterPropertyProvider is reachable; it is null
        /// when the parameterless constructor is used, and the filter items are then not set up.
        /// </summary>
        private ITaxInformationReconciliationDataViewModel TaxInformationReconciliationDataViewModel { get; set; }
        public event EventHandler Period13OptionChanged;
        /// <summary>
        /// True only while OnFiltersViewLoaded sets the combo, so the selection change it causes is
        /// not reported as a user change.
        /// </summary>
        private bool _notTriggerEvent = false;

        public TaxInformationReconciliationFilterRibbonView(): this(null)
        {}
        
        public TaxInformationReconciliationFilterRibbonView(ITaxInformationReconciliationDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            // InitializeComponent runs first because InitialiseFilterItems uses the controls it
            // creates.
            InitializeComponent();
            TaxInformationReconciliationDataViewModel = dataViewModel;

            if (TaxInformationReconciliationDataViewModel != null)
            {
                InitialiseFilterItems();
                Loaded += OnFiltersViewLoaded;
            }
        }

        private void InitialiseFilterItems()
        {
            acctsSelControl.PreSelectedIds = TaxInformationReconciliationDataViewModel.FilterPropertyProvider.AccountFilters;
            chkIncludeZeroBal.IsChecked = TaxInformationReconciliationDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;

            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            _notTriggerEvent = true;
            // Read through the base DataViewModel; the flag is cleared right after, so later user
            // selections raise the event again.
            cmbFilterByTransaction.SelectedPeriod13Option = this.DataViewModel.GetReportParameter<Period13Options>("13OPTION");
            _notTriggerEvent = false;
        }

        public override void OnFiltersReset()
        {
            acctsSelControl.ResetControl();
            // The checkbox is reloaded from the provider rather than cleared, so a reset shows the
            // provider's current zero-balance setting.
            chkIncludeZeroBal.IsChecked = TaxInformationReconciliationDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
        }

        private IEnumerable<int> SelectedCardIds { get; set; }

        void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            TaxInformationReconciliationDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Refreshes the preselection from the provider when browse is pressed, so the control
            // starts from the stored account filters.
            acctsSelControl.PreSelectedIds = TaxInformationReconciliationDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // Checked for null because the event has no handler until a subscriber attaches one.
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked is stored as false.
            TaxInformationReconciliationDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false; ;
        }

        public Period13Options SelectedPeriod13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }
    }
}
