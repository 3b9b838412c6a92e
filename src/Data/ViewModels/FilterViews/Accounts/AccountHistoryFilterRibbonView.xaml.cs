/*
 * Connects the account history report's filter ribbon to an AccountHistoryDataViewModel. When one
 * is supplied, the constructor loads the stored account selection, level and zero balance option
 * into the controls and sets inactive-account visibility from a report parameter. It attaches
 * handlers that write later user changes straight back to FilterPropertyProvider, and makes the
 * account selector exclude header and current year earning accounts. No guard flag is used; the
 * handlers are attached only after the initial values are set.
 */
using System;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class AccountHistoryFilterRibbonView : ReportPrimaryFiltersView
    {
        #region properties

        /// <summary>
        /// Null for the parameterless constructor or a view model of another type, because of the
        /// as cast.
        /// </summary>
        private AccountHistoryDataViewModel AccountHistoryDVM
        {
            get
            {
                return DataViewModel as AccountHistoryDataViewModel;
            }
        }

        #endregion properties
        
        #region ctors

        public AccountHistoryFilterRibbonView() : this(null)
        {
        }

        public AccountHistoryFilterRibbonView(AccountHistoryDataViewModel accountDataViewModel) :
            base(accountDataViewModel)
        {
            InitializeComponent();
            if (AccountHistoryDVM != null)
            {
                InitialiseFilterItems();
            }
        }

        #endregion ctors

        #region helpers
        
        private void InitialiseFilterItems()
        {
            accSelControl.ResetControl();
            accSelControl.PreSelectedIds = AccountHistoryDVM.FilterPropertyProvider.AccountFilters;
                        
            // Reads SHOWINACTIVEACCOUNTS with true as the second argument to decide whether
            // inactive accounts are listed.
            accSelControl.SetIsShowInactiveItems(AccountHistoryDVM.GetReportParameter("SHOWINACTIVEACCOUNTS", true));
            
            cmbFilterByLevel.SelectedValue = AccountHistoryDVM.FilterPropertyProvider.LevelFilter;
            
            chkIncludeZeroBalance.IsChecked = AccountHistoryDVM.FilterPropertyProvider.IncludeZeroBalances;

            // Subscribing after the controls hold the stored values keeps those assignments from
            // writing back to the provider.
            cmbFilterByLevel.SelectionChanged += cmbFilterByLevel_SelectionChanged;
            chkIncludeZeroBalance.Checked += chkIncludeZeroBalance_Changed;
            chkIncludeZeroBalance.Unchecked += chkIncludeZeroBalance_Changed;
            accSelControl.EntitySelectionBrowseButtonClicked += accSelControl_EntitySelectionBrowseButtonClicked;
            accSelControl.EntitySelectionChanged += accSelControl_EntitySelectionChanged;

            // Reuses any collection the selector already has, adds the two exclusion flags and
            // assigns it back so the selector gets the combined set.
            var parameters = accSelControl.FilterParameters ?? new RFDataParameterCollection();

            parameters["ExcludeHeaderAccounts"] = true;
            parameters["ExcludeCurrentYearEarningAccount"] = true;

            accSelControl.FilterParameters = parameters;
        }

        /// <summary>
        /// The handlers stay attached here, so a control whose value changes writes the provider's
        /// own value back to it.
        /// </summary>
        public override void OnFiltersReset()
        {
            cmbFilterByLevel.SelectedValue = AccountHistoryDVM.FilterPropertyProvider.LevelFilter;
            chkIncludeZeroBalance.IsChecked = AccountHistoryDVM.FilterPropertyProvider.IncludeZeroBalances;
            accSelControl.ResetControl();
        }

        #endregion helpers

        #region event handlers
        void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // No selection leaves LevelFilter unchanged.
            if (cmbFilterByLevel.SelectedValue != null)
            {
                AccountHistoryDVM.FilterPropertyProvider.LevelFilter =
                  cmbFilterByLevel.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Sets the zero balance option; null counts as unchecked.
        /// </summary>
        private void chkIncludeZeroBalance_Changed(object sender, EventArgs e)
        {
            AccountHistoryDVM.FilterPropertyProvider.IncludeZeroBalances =
              chkIncludeZeroBalance.IsChecked != null && chkIncludeZeroBalance.IsChecked.Value;
        }

        void accSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (AccountHistoryDVM != null)
            {
                AccountHistoryDVM.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        /// <summary>
        /// Reloads the stored account ids before browsing, so the browse starts from the provider's
        /// current filter.
        /// </summary>
        void accSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (AccountHistoryDVM != null)
            {
                accSelControl.PreSelectedIds = AccountHistoryDVM.FilterPropertyProvider.AccountFilters;
            }
        }
        #endregion event handlers
    }
}
