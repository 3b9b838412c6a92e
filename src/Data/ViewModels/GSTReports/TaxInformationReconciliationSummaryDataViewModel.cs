/*
 * Loads the summary rows of the tax information reconciliation report and derives per-account
 * balances from them, as the detail report does but with its own grouping of account types.
 * GetDataModels caches the fetched rows in a field that the two balance methods scan. Each of
 * those methods stores its result in a property, and OutOfBalance is the difference of the two.
 * Sorting keeps rows grouped by account type and account number.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class TaxInformationReconciliationSummaryDataViewModel : TaxInformationReconciliationBaseDataViewModel<RFTaxInformationReconciliationSummaryDataModel>
    {
        public decimal ExpectedAccountBalance { get; set; }
        public decimal ActualAccountBalance { get; set; }
        public decimal OutOfBalance {
            get
            {
                return ExpectedAccountBalance - ActualAccountBalance;
            }
        }
        private IEnumerable<RFTaxInformationReconciliationSummaryDataModel> taxInformationReconciliationSummaryCollection;

        public TaxInformationReconciliationSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection taxInformationParams)
            : base(context, taxInformationParams)
        {
        }

        protected override ObservableCollection<RFTaxInformationReconciliationSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Checks the literal FROMDATE, TODATE and 13OPTION keys; if any is missing, the base
            // class rebuilds the parameters from the ribbon controls.
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") ||
                !dataParameters.ContainsKey("13OPTION"))
            {
                dataParameters = this.GetDataParameters();
            }
            
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            // Unboxed directly, so the stored value must be a Period13Options.
            var period13Option = (Period13Options)dataParameters["13OPTION"];

            // Kept for GetExpectedAccountBalance and GetActualAccountBalance, which fail if they
            // run before this load.
            taxInformationReconciliationSummaryCollection = RFDataViewModelFactory.GetTaxInformationReconciliationSummaryViewModels(fromDate, toDate, period13Option);

            return new ObservableCollection<RFTaxInformationReconciliationSummaryDataModel>(taxInformationReconciliationSummaryCollection);
        }

        /// <summary>
        /// Each tax column is summed over the rows of the given type and identifier, giving zero
        /// when none match. With 80 collected and 30 paid, a GST account gives 80 - 30 = 50 and an
        /// AccountsPayable account gives 30 - 80 = -50. Account types not listed in either group
        /// keep the previous ExpectedAccountBalance and return it.
        /// </summary>
        public decimal GetExpectedAccountBalance(AccountType acctType, string accountIdentifier)
        {
            decimal taxPaid = taxInformationReconciliationSummaryCollection.Where(acct => acct.AccountType == acctType && acct.AccountIdentifier == accountIdentifier).Sum(acct => acct.TaxPaid);
            decimal taxCollected = taxInformationReconciliationSummaryCollection.Where(acct => acct.AccountType == acctType && acct.AccountIdentifier == accountIdentifier).Sum(acct => acct.TaxCollected);

            switch (acctType)
            {
                case AccountType.Sales:
                case AccountType.AccountsReceivable:
                case AccountType.TaxObligation:
                case AccountType.GST:
                    {
                        ExpectedAccountBalance = taxCollected - taxPaid;
                    }
                    break;
                case AccountType.Purchases:
                case AccountType.OtherExpenses:
                case AccountType.AccountsPayable:
                case AccountType.Equity:
                    ExpectedAccountBalance = taxPaid - taxCollected;
                    break;
            }
            return ExpectedAccountBalance;
        }
        public decimal GetActualAccountBalance(AccountType acctType, string accountIdentifier)
        {
            // At least one row of that type and identifier must exist; with none, FirstOrDefault
            // gives null and the member read throws.
            ActualAccountBalance = taxInformationReconciliationSummaryCollection.Where(acct => acct.AccountType == acctType && acct.AccountIdentifier == accountIdentifier).FirstOrDefault().ActualAccountBalance;
            return ActualAccountBalance;
        }

        public override void ResetFilters()
        {
            // The row filters are cleared before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                                    {
                                        new SortDescription("AccountType", ListSortDirection.Ascending),
                                        new SortDescription("AccountNumber", ListSortDirection.Ascending),
                                        new SortDescription("Code", ListSortDirection.Ascending)
                                    };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()))
                {
                    // AccountType and AccountNumber are put in front, but Code is not, unlike the
                    // detail report; sorting by Code descending gives AccountType, AccountNumber,
                    // then Code descending.
                    if (DataCollectionView.SortDescriptions[0].PropertyName != "AccountType")
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountType", ListSortDirection.Ascending));
                        DataCollectionView.SortDescriptions.Insert(1, new SortDescription("AccountNumber", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                // With no sort at all, the base class's default-sorting hook runs.
                DefaultSortingWhenNoSorting();
            }
        }
    }
}
