/*
 * Ribbon panel for the trial balance report. It offers a 13th-period combo, an
 * include-zero-balance check box and an optional round-to-whole-dollar check box. The check boxes
 * write to FilterPropertyProvider and DataViewProperties. A combo change is written to the
 * provider and announced through Period13OptionChanged. The _notTriggerEvent flag is raised while
 * the code sets control values, so the handlers skip those changes. HasFilters and ResetFilters
 * also count a ticked rounding check box.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    /// <summary>
    /// Interaction logic for TrialBalanceFilterRibbonView.xaml
    /// </summary>
    public partial class TrialBalanceFilterRibbonView: ReportPrimaryFiltersView
    {
        private bool _notTriggerEvent;
        #region Constructors

        public TrialBalanceFilterRibbonView()
            : this(null, true)
        {
            
        }

        /// <summary>
        /// showRoundToWholeDollar decides whether the rounding check box is visible and whether it
        /// is loaded from DataViewProperties.
        /// </summary>
        public TrialBalanceFilterRibbonView(TrialBalanceDataViewModel trialBalDataViewModel, bool showRoundToWholeDollar)
            : base(trialBalDataViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems(showRoundToWholeDollar);
                this.Loaded += this.OnFiltersViewLoaded;
            }
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            _notTriggerEvent = true;
            // The saved "13OPTION" value is applied with the flag raised, so it neither updates
            // the provider nor raises the event.
            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.GetReportParameter<Period13Options>("13OPTION");
            _notTriggerEvent = false;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// A hidden rounding check box is not loaded from DataViewProperties, but its handlers are
        /// still attached.
        /// </summary>
        private void InitialiseFilterItems(bool showRoundToWholeDollar)
        {
            chkRoundToWhole.Visibility = showRoundToWholeDollar? Visibility.Visible: Visibility.Collapsed;
            _notTriggerEvent = true;
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            if (showRoundToWholeDollar)
            {
                chkRoundToWhole.IsChecked = DataViewModel.DataViewProperties.RoundToWholeDollar;
            }
            _notTriggerEvent = false;
            // Events
            cmbFilterByTransaction.SelectionChanged += this.cmbFilterByTransaction_SelectionChanged;
            chkIncludeZeroBal.Checked += this.chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += this.chkIncludeZeroBal_Changed;
            chkRoundToWhole.Checked += this.chkRoundToWhole_Changed;
            chkRoundToWhole.Unchecked += this.chkRoundToWhole_Changed;
        }
        

        #endregion

        #region OnFilteredReset

        /// <summary>
        /// The combo goes back to Period13Options.Today, not to the saved "13OPTION" value. The
        /// rounding check box is reloaded only when it is visible.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;
            cmbFilterByTransaction.SelectedPeriod13Option = Period13Options.Today;
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            if (chkRoundToWhole.Visibility == Visibility.Visible)
            {
                chkRoundToWhole.IsChecked = DataViewModel.DataViewProperties.RoundToWholeDollar;
            }
            _notTriggerEvent = false;
        }

        #endregion

        #region Event Handlers

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent) return;

            // The provider write and the event both depend on a subscriber. With no subscriber,
            // FilterPropertyProvider.SelectedPeriod13Option keeps its old value.
            if (Period13OptionChanged != null) 
            {
                DataViewModel.FilterPropertyProvider.SelectedPeriod13Option = cmbFilterByTransaction.SelectedPeriod13Option;
                Period13OptionChanged(this, new EventArgs());
            }
        }

        public Period13Options SelectedPeriod13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
            // Setting this does not raise the flag, so the change goes through the selection
            // handler like a user edit.
            set { cmbFilterByTransaction.SelectedPeriod13Option = value; }
        }

        public event EventHandler Period13OptionChanged;

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent) return;
            // A null check state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue
                                                                          ? chkIncludeZeroBal.IsChecked.Value
                                                                          : false;
        }

        private void chkRoundToWhole_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent) return;
            // Here a null check state becomes true, unlike the zero-balance check box, which
            // stores false.
            DataViewModel.DataViewProperties.RoundToWholeDollar = chkRoundToWhole.IsChecked.GetValueOrDefault(true);
        }

        public TrialBalanceDataViewModel DataViewModel
        {
            get { return base.DataViewModel as TrialBalanceDataViewModel; }
        }

        public override bool HasFilters
        {
            get
            {
                // A ticked rounding check box counts as an active filter even when the base finds
                // none.
                return base.HasFilters || chkRoundToWhole.IsChecked.GetValueOrDefault();
            }
        }

        public override bool ResetFilters()
        {
            // The base reset always runs first. Its result is then OR-ed with the rounding check
            // box state.
            return base.ResetFilters() || chkRoundToWhole.IsChecked.GetValueOrDefault();
        }

        #endregion
    }
}
