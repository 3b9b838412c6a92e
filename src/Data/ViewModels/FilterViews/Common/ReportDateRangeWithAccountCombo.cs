/*
 * Adds one account combo to the date-range panel built by the base class, and adds the account
 * choice to the report parameters. Selection events clear HasError and cache the chosen ids and
 * the inactive flag. The browse button feeds the cached ids back to the combo as its preselection.
 * GetReportParams lets the base write its parameters first and adds the account parameters only
 * when HasError is still false afterwards. ResetFilters clears the cache after the base has reset
 * its own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Date-range filter panel with one account combo. It adds SELECTEDACCOUNTS and
    /// SHOWINACTIVEACCOUNTS to the date parameters.
    /// </summary>
    public class ReportDateRangeWithAccountCombo : ReportDateRangeWithComboPreFilterBase
    {
        private IEnumerable<int> _selectedAccounts = Enumerable.Empty<int>();
        private bool _showInactiveAccounts = true;
        private readonly ISelectionControl _cmbAccounts;

        public ReportDateRangeWithAccountCombo(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            _cmbAccounts = new AccountSelectionControl { IsSelectedValueNullable = false };
            AddComboSet("Accounts:", _cmbAccounts, DefaultFilterProperties.DefaultWideComboWidth);
            _cmbAccounts.EntitySelectionBrowseButtonClicked += OnCmbAccountsBrowseButtonClicked;
            _cmbAccounts.EntitySelectionChanged += OnCmbAccountsEntitySelectionChanged;
        }

        /// <summary>
        /// Gets or sets the combo account filter parameters
        /// </summary>
        public RFDataParameterCollection AccountsFilterParameters
        {
            // This reads and writes the combo's whole collection, while AddAccountsFilter changes
            // a single key in it.
            get { return _cmbAccounts.FilterParameters; }
            set { _cmbAccounts.FilterParameters = value; }
        }

        public IEnumerable<int> SelectedAccounts
        {
            get { return _selectedAccounts; }
        }

        public bool ShowInactiveAccounts
        {
            get { return _showInactiveAccounts; }
        }

        /// <summary>
        /// Adds or replaces one key in the combo's filter, keeping the entries already there.
        /// </summary>
        public void AddAccountsFilter(string key, object value)
        {
            // Null on the combo means no filter yet, so the first call starts a new collection
            // that holds only this key.
            RFDataParameterCollection filter = _cmbAccounts.FilterParameters ?? new RFDataParameterCollection();
            filter[key] = value;
            _cmbAccounts.FilterParameters = filter;
        }

        public override bool ResetFilters()
        {
            // The base is reset before the account cache is cleared, and the method returns true
            // whatever the base call returned.
            base.ResetFilters();
            _selectedAccounts = Enumerable.Empty<int>();
            _showInactiveAccounts = true;
            return true;
        }

        public override RFDataParameterCollection GetReportParams()
        {
            // HasError is read only after the base call has run, so the account parameters are
            // skipped when it is true at that point.
            base.GetReportParams();
            if (!HasError)
            {
                // An empty account selection is sent as null, which means all accounts.
                DataViewModel.SetReportParameter("SELECTEDACCOUNTS", SelectedAccounts != null && SelectedAccounts.Any() ? SelectedAccounts : null);
                DataViewModel.SetReportParameter("SHOWINACTIVEACCOUNTS", ShowInactiveAccounts);
            }

            // The same collection is returned whether or not the account parameters were written.
            return DataViewModel.DataParameters;
        }

        private void OnCmbAccountsBrowseButtonClicked(object sender, EventArgs e)
        {
            // The browse dialog opens with the ids last reported by the selection event.
            _cmbAccounts.PreSelectedIds = SelectedAccounts;
        }

        private void OnCmbAccountsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Any new account choice clears HasError before the selection is stored.
            HasError = false;
            // A selection of type None is stored as an empty sequence, so GetReportParams sends
            // null for it.
            _selectedAccounts = args.EntitySelection.SelectionType ==
                                EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
            // A null inactive flag counts as true, the same as the reset value.
            _showInactiveAccounts = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
        }
    }
}
