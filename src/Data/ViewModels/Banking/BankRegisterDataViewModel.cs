/*
 * Drives the bank register report by building its date range, pre-filter, account filter and
 * ribbon objects on first use, loading register rows for a date range through the factory and
 * filling in a running balance for each account. Dates start in the report parameters and seed
 * DateRangeFilter. GetDataParameters writes them back from the filter, and GetDataModels calls
 * GetDataParameters when its own parameters lack either date. The account restriction lives in
 * FilterProperties. It is seeded from the SELECTEDACCOUNTS report parameter and replaced by any
 * ACCOUNTID data parameter. Sorting keeps account type and account number ahead of a user's sort
 * so each account's rows stay together.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Misc.Const;
    using VALNEVIK.Huxley.RF.Data.Misc.Utilities.CodeFirst;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Banking;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Resources.Extensions;
    using VALNEVIK.Huxley.Utilities;
    using ComponentModel = System.ComponentModel;

    public sealed class BankRegisterDataViewModel
        : ReportDataViewModel<RFBankRegisterDataModel>
    {
        #region Properties

        private ReportDateRangeFilter _DateRangeFilter;
        private ReportDateRangeWithAccountCombo _preFilters;
        private BankRegisterlFilterProperties _filterProperties;
        private BankRegisterFilterRibbonView _filterRibbon;

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once on first read, so later changes to the FROMDATE/TODATE report
                // parameters reach the report through the filter's own From/To, not by rebuilding
                // it.
                if (_DateRangeFilter == null)
                {
                    // Setup the restriction types
                    var restrictionTypes = new List<DateRestrictionType>
                    {
                        DateRestrictionType.PreConversionPurgeFinancialYear
                    };

                    // When the report has no stored range, the defaults are the first day of the
                    // current month through today in client time, so a report opened mid-month
                    // covers the month so far.
                    var fromDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this)
                    {
                        DateRestrictions = restrictionTypes
                    };

                    // PresumeReportIsSampling is passed in so the filter's initial range can
                    // depend on whether this is a sampling run.
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }

                return _DateRangeFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        /// <summary>
        /// True if the date range has hit the pre-conversion purge financial year restriction.
        /// </summary>
        public bool IsRunningBalancePreConversionPurgeFinancialYear
        {
            get
            {
                // Validate runs on every read so LastDateRestrictionHitted reflects the current
                // From/To rather than an earlier check.
                DateRangeFilter.Validate();

                return DateRangeFilter.LastDateRestrictionHitted == DateRestrictionType.PreConversionPurgeFinancialYear;
            }
        }
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // Built once: the pre-filter's account combo is limited to bank and card
                // sub-accounts through the AccountTypeFilterIn parameter, and it uses the same
                // purge-year restriction as DateRangeFilter.
                if (_preFilters == null)
                {
                    var accountTypes = new List<SubAccountType>() {
                        SubAccountType.Bank,
                        SubAccountType.Card,
                    };
                    var accountParam = new RFDataParameterCollection() {
                        {"AccountTypeFilterIn", accountTypes}
                    };

                    var restrictionType = new List<DateRestrictionType>
                    {
                        DateRestrictionType.PreConversionPurgeFinancialYear
                    };

                    _preFilters = new ReportDateRangeWithAccountCombo(this)
                    {
                        DateRestrictions = restrictionType,
                        AccountsFilterParameters = accountParam
                    };
                }

                return _preFilters;
            }
        }

        /// <summary>
        /// Bank Register Filter properties.
        /// </summary>
        public BankRegisterlFilterProperties FilterProperties
        {
            get
            {
                // Created on first read with the account ids stored under SELECTEDACCOUNTS; with
                // no stored value AccountFilters stays null, which means no account restriction.
                return _filterProperties ??
                       (_filterProperties = new BankRegisterlFilterProperties()
                       {
                           AccountFilters = GetReportParameter("SELECTEDACCOUNTS", (IEnumerable<int>)null)
                       });
            }
        }

        public override ReportFilterProperties<RFBankRegisterDataModel> BaseFilterProperties => FilterProperties;

        /// <summary>
        /// The ribbon view is created once and reused on later reads.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView => _filterRibbon ??
                   (_filterRibbon = new BankRegisterFilterRibbonView(this));

        #endregion Properties

        public BankRegisterDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // to make sampling report works.
            var dummy = PresumeReportIsSampling;

        }

        protected override System.Collections.ObjectModel.ObservableCollection<RFBankRegisterDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // when dataParameters lacks the dates, use the report's own parameters.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                // GetDataParameters also copies the filter's current From/To into the report
                // parameters, so the report-parameter fallbacks below see the filter's range.
                dataParameters = this.GetDataParameters();
            }

            // The dates used for the query come from dataParameters when present, otherwise from
            // the report parameters, so an ACCOUNTID-only call still uses the stored range.
            var fromDate = (dataParameters.ContainsKey("FROMDATE") ? dataParameters["FROMDATE"] as DateTime? : null)
                           ?? GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var toDate = (dataParameters.ContainsKey("TODATE") ? dataParameters["TODATE"] as DateTime? : null)
                         ?? GetReportParameter("TODATE", DateUtility.TodayForClient());

            // An ACCOUNTID entry replaces the account filter, which is kept on the view model and
            // so also applies to later loads; a value that is not an IEnumerable<int> becomes null
            // and clears the restriction.
            if (dataParameters.ContainsKey("ACCOUNTID"))
            {
                FilterProperties.AccountFilters = dataParameters["ACCOUNTID"] as IEnumerable<int>;
            }

            // The factory query is given only the date range.
            var rslt = RFDataViewModelFactory.GetBankRegisterDataModelList(fromDate, toDate);

            // Balances are accumulated in the order the factory returns rows, not in the order the
            // grid later sorts them.
            CalculateBalance(rslt);

            return new System.Collections.ObjectModel.ObservableCollection<RFBankRegisterDataModel>(rslt);
        }

        /// <summary>
        /// Keeps one running total per account id, seeded from the account's Amount01 (negated for
        /// credit accounts) and moved by deposit minus withdrawal on each row; e.g. a debit account
        /// with Amount01 500 and rows (deposit 100) then (withdrawal 30) shows 600 then 570, while
        /// a credit account with Amount01 500 starts at -500. When the range hit the pre-conversion
        /// purge restriction, no row's Balance is assigned.
        /// </summary>
        private void CalculateBalance(IEnumerable<RFBankRegisterDataModel> rslt)
        {
            var accountBalanceDictionary = new Dictionary<int, decimal>();

            foreach (var item in rslt)
            {
                // This reads the property, so DateRangeFilter.Validate runs once per row.
                if (!IsRunningBalancePreConversionPurgeFinancialYear)
                {
                    if (!accountBalanceDictionary.ContainsKey(item.Account.Id))
                        accountBalanceDictionary.Add(item.Account.Id, !item.Account.IsCredit ? item.Account.Amount01 ?? 0 : -item.Account.Amount01 ?? 0);

                    // A null deposit or withdrawal counts as zero.
                    accountBalanceDictionary[item.Account.Id] += (item.Deposit ?? 0) - (item.Withdrawal ?? 0);
                    item.Balance = accountBalanceDictionary[item.Account.Id];
                }
            }
        }

        #region Sorting

        /// <summary>
        /// Account Type > Account No > P13 Last  > Date Journal Type > Cheque No.
        /// </summary>
        public override ComponentModel.SortDescriptionCollection GetDefaultSorting()
        {
            // Id comes last so rows equal on every other key still have a fixed order.
            return new ComponentModel.SortDescriptionCollection
            {
                new ComponentModel.SortDescription(AccountTypeField, ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription(AccountNumberField, ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("IsP13", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("Date", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("JournalType", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("IDNumber", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("Id", ComponentModel.ListSortDirection.Ascending)
            };
        }
        const string AccountTypeField = "Account.AccountType";
        const string AccountNumberField = "Account.FormattedAccountNumber";
        /// <summary>
        /// If the user's first sort key is not account type, account type and then account number
        /// are put in front, e.g. a sort on Date becomes AccountType, AccountNumber, Date; if
        /// account type already leads, the user's keys are left unchanged. With no keys the base
        /// default sorting is applied.
        /// </summary>
        protected override void OnSorting()
        {

            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions[0].PropertyName != AccountTypeField)
                {
                    DataCollectionView.SortDescriptions.Insert(0, new ComponentModel.SortDescription(AccountTypeField, ComponentModel.ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Insert(1, new ComponentModel.SortDescription(AccountNumberField, ComponentModel.ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
        #endregion

        /// <summary>
        /// Writes the filter's From/To into the report parameters and returns DataParameters;
        /// reading DateRangeFilter here creates the filter if it does not yet exist.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }
    }
}
