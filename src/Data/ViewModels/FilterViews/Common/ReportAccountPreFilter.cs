/*
 * Turns the choices made in one account selection control into the SELECTEDACCOUNTS and
 * SHOWINACTIVEACCOUNTS report parameters. The control's selection-changed event caches the chosen
 * ids and the inactive flag in two fields, and the browse button hands the cached ids back to the
 * control as its preselection. GetReportParams copies that cache into the data view model's
 * parameters and returns the collection. Until the user changes the selection, the cache holds no
 * ids and shows inactive accounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Account filter panel without dates: one account selection control. It writes
    /// SELECTEDACCOUNTS and SHOWINACTIVEACCOUNTS.
    /// </summary>
    public class ReportAccountPreFilter : Base.ReportPrimaryFiltersView, IReportPreFiltersView, IReportFilterViewLayoutDetails
    {
        private readonly AccountSelectionControl _accountsSelection;
        private IEnumerable<int> _selectedAccounts = Enumerable.Empty<int>();
        private bool _showInactiveAccounts = true;

        public ReportAccountPreFilter(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            _accountsSelection = new AccountSelectionControl
            {
                IsSelectedValueNullable = false,
                Width = DefaultFilterProperties.DefaultWideComboWidth,
                Height = DefaultFilterProperties.DefaultContolHeight,
                Margin = DefaultFilterProperties.DefaultMargin,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            Content = _accountsSelection;

            // In the designer no handlers are wired, so the fields keep their starting values: no
            // ids, and inactive accounts shown.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            _accountsSelection.EntitySelectionChanged += delegate(object sender, EntitySelectionChangedEventArgs args)
            {
                // A selection of type None is stored as an empty sequence rather than the
                // control's ids, so GetReportParams later sends null for it.
                _selectedAccounts = args.EntitySelection.SelectionType ==
                                    EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
                // A null inactive flag counts as true, the same as the field's starting value.
                _showInactiveAccounts = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
            };

            _accountsSelection.EntitySelectionBrowseButtonClicked += delegate(object sender, EventArgs args)
            {
                // The browse dialog opens with the ids last reported by the selection event.
                _accountsSelection.PreSelectedIds = SelectedAccounts;
            };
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
        /// Adds or replaces one key in the account control's filter, keeping the entries already
        /// there.
        /// </summary>
        public void AddAccountsFilter(string key, object value)
        {
            // When the control has no filter yet, a new collection is made, so the first call
            // leaves only this key in it.
            RFDataParameterCollection filter = _accountsSelection.FilterParameters ?? new RFDataParameterCollection();
            filter[key] = value;
            _accountsSelection.FilterParameters = filter;
        }

        /// <summary>
        /// There is nothing to validate, so both parameters are written every time; an empty
        /// selection is sent as null, which means all accounts.
        /// </summary>
        public RFDataParameterCollection GetReportParams()
        {
            DataViewModel.SetReportParameter("SELECTEDACCOUNTS", SelectedAccounts != null && SelectedAccounts.Any() ? SelectedAccounts : null);
            DataViewModel.SetReportParameter("SHOWINACTIVEACCOUNTS", ShowInactiveAccounts);
            return DataViewModel.DataParameters;
        }

        /// <summary>
        /// Always false, because this panel has no input that can fail.
        /// </summary>
        public bool HasError
        {
            get { return false; }
        }

        public void ShowErrorMessage()
        {
        }

        public int NumberFilterRows
        {
            get { return 1; }
        }
    }
}
