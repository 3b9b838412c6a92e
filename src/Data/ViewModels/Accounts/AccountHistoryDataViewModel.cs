/*
 * Serves the account history report by loading account history rows from RFDataViewModelFactory
 * and exposing a ribbon filter view, a pre-filter view, a default sort and an
 * AccountHistoryFilterProperties object to the ReportDataViewModel base. Views, the sort
 * collection and the filter object are each created on first access and then reused, so their
 * setup runs once per view model. The filter object is seeded from the SELECTEDACCOUNTS report
 * parameter, and the base reaches it through BaseFilterProperties.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.API;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class AccountHistoryDataViewModel : ReportDataViewModel<RFAccountHistoryDataModel>
    {
        #region Data
        // ReSharper disable InconsistentNaming
        private IRibbonControl _primaryFilterView;
        // ReSharper restore InconsistentNaming

        #endregion

        private SortDescriptionCollection DefaultSorting;

        #region Constructor

        public AccountHistoryDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            bool presumSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Data

        protected override ObservableCollection<RFAccountHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The data parameters are not passed to the factory, so a SELECTEDACCOUNTS choice
            // narrows rows only through AccountFilters in FilterPropertyProvider.
            return new ObservableCollection<RFAccountHistoryDataModel>(RFDataViewModelFactory.GetAccountHistoryViewModels());
        }

        #endregion

        #region Filter Views
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new AccountHistoryFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }
        #endregion

        #region Sorting

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // The collection is cached, so every call returns the same instance and any change a
            // caller makes to it carries over to later calls.
            if (DefaultSorting == null)
            {
                DefaultSorting = new SortDescriptionCollection();
                // Rows are ordered by account type, then account number, then account name, all
                // ascending.
                DefaultSorting.Add(new SortDescription("AccountType", ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription("AccountNumber", ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription("AccountName", ListSortDirection.Ascending));
            }

            return DefaultSorting;
        }


        #endregion
        #region Other

        public override void ResetFilters()
        {
            // Clears this view model's own filter object before the base reset runs; this also
            // sets AccountFilters to null, and since the instance already exists, SELECTEDACCOUNTS
            // is not read again afterwards.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFAccountHistoryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        private AccountHistoryFilterProperties _accountHistoryFilterProperties;
        public AccountHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_accountHistoryFilterProperties == null)
                {
                    // The null default means that when SELECTEDACCOUNTS is absent, AccountFilters
                    // stays null and no account restriction is built.
                    _accountHistoryFilterProperties = new AccountHistoryFilterProperties()
                    {
                        AccountFilters = GetReportParameter<IEnumerable<int>>("SELECTEDACCOUNTS", null)
                    };
                }
                return _accountHistoryFilterProperties;
            }
        }

        public int FiscalYear
        {
            // Read from the factory on every access rather than stored.
            get { return RFDataViewModelFactory.CurrentFinancialYear; }
        }

        private ReportAccountPreFilter _preFilters;
        /// <summary>
        /// Returns the Pre-Filter View for Displaying on Report Display Dialog
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                if (_preFilters == null)
                {
                    _preFilters = new ReportAccountPreFilter(this);
                    // The accounts filter is added only when the view is first built, so repeated
                    // access does not add it again.
                    _preFilters.AddAccountsFilter("ExcludeCurrentYearEarningAccount", true);
                }
                return _preFilters;
            }
        }
        #endregion
    }


}
