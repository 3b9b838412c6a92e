/*
 * Ribbon panel for the general ledger summary report. It links the account picker, the
 * include-no-activity check box and the 13th-period combo to the view model's
 * FilterPropertyProvider and report parameters. The _notTriggerEvent flag is raised around every
 * value the code sets on the controls: at construction, on Loaded and on reset. Changes to the
 * period combo are not written to the view model here. They are announced through
 * Period13OptionChanged, and the current choice is read back through Period13Option.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    /// <summary>
    /// Interaction logic for GeneralLedgerSummaryFilterRibbonView.xaml
    /// </summary>
    public partial class GeneralLedgerSummaryFilterRibbonView: ReportPrimaryFiltersView
    {
        /// <summary>
        /// While this flag is true, the combo and check-box handlers return at once, so code-driven
        /// changes are not treated as user edits. The account picker handlers do not check it.
        /// </summary>
        private bool _notTriggerEvent;
        #region Constructors

        public GeneralLedgerSummaryFilterRibbonView()
            : this(null)
        {
            
        }

        /// <summary>
        /// Controls are loaded and handlers attached only when the view model is a
        /// GeneralLedgerSummaryDataViewModel. Otherwise the controls keep their XAML state and
        /// react to nothing.
        /// </summary>
        public GeneralLedgerSummaryFilterRibbonView(GeneralLedgerSummaryDataViewModel ledgerSummaryDataViewModel)
            : base(ledgerSummaryDataViewModel)
        {
            this.InitializeComponent();
            if (this.GLDataViewModel != null)
            {
                this.InitialiseFilterItems();
                this.Loaded += this.OnFiltersViewLoaded;
            }
        }

        /// <summary>
        /// The saved "13OPTION" value is applied with the flag raised, so loading it does not raise
        /// Period13OptionChanged.
        /// </summary>
        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            _notTriggerEvent = true;
            cmbFilterByTransaction.SelectedPeriod13Option = GLDataViewModel.GetReportParameter<Period13Options>("13OPTION");
            _notTriggerEvent = false;
        }

        #endregion
        /// <summary>
        /// Null when the view was built with the parameterless constructor or with another view
        /// model type; initialisation is then skipped.
        /// </summary>
        private GeneralLedgerSummaryDataViewModel GLDataViewModel { get { return DataViewModel as GeneralLedgerSummaryDataViewModel; } }
        #region Initialization


        /// <summary>
        /// Control values are set before any handler is attached. Inactive accounts are shown
        /// unless "SHOWINACTIVEACCOUNTS" is set to false.
        /// </summary>
        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;
            acctsSelControl.PreSelectedIds = GLDataViewModel.FilterPropertyProvider.AccountFilters;
            acctsSelControl.SetIsShowInactiveItems(
                GLDataViewModel.GetReportParameter("SHOWINACTIVEACCOUNTS",
                                                       true));
            chkIncludeNoActivity.IsChecked = GLDataViewModel.FilterPropertyProvider.IncludeNoActivity;
            _notTriggerEvent = false;
            // Events
            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
            cmbFilterByTransaction.SelectionChanged += this.cmbFilterByTransaction_SelectionChanged;
            chkIncludeNoActivity.Checked += this.chkIncludeNoActivity_Changed;
            chkIncludeNoActivity.Unchecked += this.chkIncludeNoActivity_Changed;
        }
        

        #endregion

        #region OnFilteredReset

        /// <summary>
        /// The account picker is cleared and the check box is reloaded from the provider. The
        /// period combo is left as it is.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;
            acctsSelControl.ResetControl();
            
            chkIncludeNoActivity.IsChecked = GLDataViewModel.FilterPropertyProvider.IncludeNoActivity;
            _notTriggerEvent = false;
        }

        #endregion

        #region Event Handlers

        private void acctsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
             // Every selection change overwrites the stored account ids. This handler does not
             // check the flag.
             GLDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // The picker is re-seeded before browsing, so the dialog opens with the ids currently
            // stored in the provider.
            acctsSelControl.PreSelectedIds = GLDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent) 
            {
                return;
            }
            // The event is raised only when something has subscribed.
            if(Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        public Period13Options Period13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        public event EventHandler Period13OptionChanged;

        private void chkIncludeNoActivity_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            // An indeterminate (null) check state is stored as false.
            GLDataViewModel.FilterPropertyProvider.IncludeNoActivity = chkIncludeNoActivity.IsChecked.GetValueOrDefault();
        }

        #endregion
    }
}
