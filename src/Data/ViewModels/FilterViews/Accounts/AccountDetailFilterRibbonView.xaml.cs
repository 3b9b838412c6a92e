/*
 * Binds the account detail report's primary filter ribbon to an AccountDetailDataViewModel. When
 * one is supplied, the constructor copies the stored filters into the account and tax code
 * selectors, the level combo and three check boxes. It then wires handlers that write each user
 * change back to FilterPropertyProvider or DataViewProperties. Every programmatic assignment here
 * runs with _notTriggerEvent raised, so the flag-checking handlers ignore it. The period 13 option
 * is held by no view-model property: it is filled from a report parameter on Loaded, read through
 * Period13Option, and user changes raise Period13OptionChanged.
 */
using System;

using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class AccountDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        #region fields

        /// <summary>
        /// While true, the level, transaction and check box handlers return at once, so values set
        /// by code neither write back nor raise Period13OptionChanged; the entity selection
        /// handlers do not check it.
        /// </summary>
        private bool _notTriggerEvent;

        #endregion fields

        #region properties

        /// <summary>
        /// Null for the parameterless constructor or a view model of another type, because as
        /// yields null instead of throwing.
        /// </summary>
        private AccountDetailDataViewModel AccDetDataViewModel
        {
            get
            {
                return DataViewModel as AccountDetailDataViewModel;
            }
        }

        /// <summary>
        /// Read straight from the combo, since no view-model property holds this choice.
        /// </summary>
        public Period13Options Period13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }

        #endregion properties

        #region events

        public event EventHandler Period13OptionChanged;
        #endregion events

        #region constructors

        public AccountDetailFilterRibbonView() : this(null)
        {
        }

        /// <summary>
        /// With a null or differently typed view model only the markup is built; no values are
        /// copied and no handlers or Loaded hook are attached.
        /// </summary>
        public AccountDetailFilterRibbonView(AccountDetailDataViewModel accountDataViewModel) :
            base(accountDataViewModel)
        {
            InitializeComponent();
            if (AccDetDataViewModel != null)
            {
                InitialiseFilterItems();
                Loaded += OnFiltersViewLoaded;
            }
        }

        #endregion constructors

        #region overrides

        /// <summary>
        /// Runs on each Loaded event, reselecting the option from the "13OPTION" report parameter
        /// under the flag so loading does not raise Period13OptionChanged.
        /// </summary>
        void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            _notTriggerEvent = true;

            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.GetReportParameter<Period13Options>("13OPTION");

            _notTriggerEvent = false;
        }

        /// <summary>
        /// Stored values go into the controls before any handler is subscribed, which together with
        /// the flag keeps them from echoing back into the provider.
        /// </summary>
        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;
            
            acctsSelControl.PreSelectedIds = AccDetDataViewModel.FilterPropertyProvider.AccountFilters;
            taxCodeSelControl.PreSelectedIds = AccDetDataViewModel.FilterPropertyProvider.TaxCodeFilters;
            cmbFilterByLevel.SelectedValue = AccDetDataViewModel.FilterPropertyProvider.LevelFilter;
            chkDetailAcct.IsChecked = AccDetDataViewModel.FilterPropertyProvider.DetailOnly;
            chkIncludeZeroBal.IsChecked = AccDetDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkIncludeSubtotals.IsChecked = AccDetDataViewModel.DataViewProperties.ShowSubTotals;

            _notTriggerEvent = false;

            taxCodeSelControl.EntitySelectionChanged        += taxCodeSelControl_EntitySelectionChanged;
            taxCodeSelControl.EntitySelectionBrowseButtonClicked += taxCodeSelControl_EntitySelectionBrowseButtonClicked;

            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged             += acctsSelControl_EntitySelectionChanged;

            cmbFilterByLevel.SelectionChanged        += cmbFilterByLevel_SelectionChanged;
            cmbFilterByTransaction.SelectionChanged  += cmbFilterByTransaction_SelectionChanged;
            
            chkIncludeSubtotals.Checked              += chkIncludeSubtotals_Changed;
            chkIncludeSubtotals.Unchecked            += chkIncludeSubtotals_Changed;

            chkIncludeZeroBal.Checked                += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked              += chkIncludeZeroBal_Changed;

            chkDetailAcct.Checked                    += chkDetailAcct_Changed;
            chkDetailAcct.Unchecked                  += chkDetailAcct_Changed;
        }

        /// <summary>
        /// The flag makes the level and check box handlers skip these assignments; the selectors
        /// are cleared with ResetControl rather than loaded from the provider.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;
            acctsSelControl.ResetControl();
            taxCodeSelControl.ResetControl();
            cmbFilterByLevel.SelectedValue = AccDetDataViewModel.FilterPropertyProvider.LevelFilter;
            chkIncludeSubtotals.IsChecked = AccDetDataViewModel.DataViewProperties.ShowSubTotals;
            chkDetailAcct.IsChecked = AccDetDataViewModel.FilterPropertyProvider.DetailOnly;
            chkIncludeZeroBal.IsChecked = AccDetDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            _notTriggerEvent = false;
        }

        #endregion overrides

        #region event handlers

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            AccDetDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Refreshes the preselection from the provider before browsing, so the browse starts from
        /// the ids currently stored.
        /// </summary>
        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            acctsSelControl.PreSelectedIds = AccDetDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        void taxCodeSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            AccDetDataViewModel.FilterPropertyProvider.TaxCodeFilters = args.EntitySelection.SelectedEntityIds;
        }
        
        private void taxCodeSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            taxCodeSelControl.PreSelectedIds = AccDetDataViewModel.FilterPropertyProvider.TaxCodeFilters;
        }

        void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent) return;
            
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent) return;
            
            // No selected level item gives null, and the stored LevelFilter is then left
            // unchanged.
            if (cmbFilterByLevel.SelectedValue != null)
            {
                AccDetDataViewModel.FilterPropertyProvider.LevelFilter = cmbFilterByLevel.SelectedValue.Value;
            }
        }

        private void chkIncludeSubtotals_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent) return;
            // An indeterminate (null) state counts as showing subtotals here, whereas the zero
            // balance and detail boxes below treat null as unchecked.
            AccDetDataViewModel.DataViewProperties.ShowSubTotals = chkIncludeSubtotals.IsChecked == null || chkIncludeSubtotals.IsChecked.Value;
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent) return;
            AccDetDataViewModel.FilterPropertyProvider.IncludeZeroBalance =
              chkIncludeZeroBal.IsChecked != null && chkIncludeZeroBal.IsChecked.Value;
        }

        private void chkDetailAcct_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent) return;
            AccDetDataViewModel.FilterPropertyProvider.DetailOnly =
              chkDetailAcct.IsChecked != null && chkDetailAcct.IsChecked.Value;
        }
        #endregion event handlers
    }
}
