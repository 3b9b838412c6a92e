/*
 * Loads the detail rows of the tax information reconciliation report and works out per-account
 * balances from them. GetDataModels fetches rows for the chosen dates and period-13 option and
 * keeps them in a field. GetExpectedAccountBalance and GetActualAccountBalance then scan that
 * field for rows of one account type and identifier. Each balance method also stores its result in
 * a property, and OutOfBalance subtracts the two stored values, so both methods must run for the
 * same account before it is read. Sorting keeps rows grouped by account type, account number and
 * tax code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class
        TaxInformationReconciliationDetailDataViewModel : TaxInformationReconciliationBaseDataViewModel
            <RFTaxInformationReconciliationDetailDataModel>
    {
        public decimal ExpectedAccountBalance { get; set; }

        public decimal ActualAccountBalance { get; set; }

        /// <summary>
        /// Expected 110 and actual 100 give 10; both inputs are whatever the last balance calls for
        /// any account left behind.
        /// </summary>
        public decimal OutOfBalance
        {
            get { return ExpectedAccountBalance - ActualAccountBalance; }
        }

        /// <summary>
        /// Set by GetDataModels and null until then, so both balance methods need a load first.
        /// </summary>
        private IEnumerable<RFTaxInformationReconciliationDetailDataModel>
            taxInformationReconciliationSummaryCollection;

        public TaxInformationReconciliationDetailDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection taxInformationParams)
            : base(context, taxInformationParams)
        {
        }

        protected override ObservableCollection<RFTaxInformationReconciliationDetailDataModel>
            GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The 13OPTION key is required here too; when any key is missing, the parameters are
            // rebuilt from the ribbon controls by the base class.
            if (dataParameters == null
                || !dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.FROMDATE)
                || !dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.TODATE)
                || !dataParameters.ContainsKey("13OPTION"))
            {
                dataParameters = GetDataParameters();
            }
            var startDate = GetReportParameter(
                RFDataParameterCollection.TableKeyName.FROMDATE,
                Huxley.Utilities.DateUtility
                    .GetFirstDayOfThisMonth(Huxley.Utilities.DateUtility.TodayForClient()));
            var endDate = GetReportParameter(RFDataParameterCollection.TableKeyName.TODATE, Huxley.Utilities.DateUtility.TodayForClient());
            // Unboxed straight from the collection, so the stored value must be a Period13Options.
            // The dates, by contrast, come through GetReportParameter with month-to-today
            // defaults.
            var period13Option = (Period13Options)dataParameters["13OPTION"];
            taxInformationReconciliationSummaryCollection =
                RFDataViewModelFactory.GetTaxInformationReconciliationDetailViewModels(startDate, endDate,
                                                                                       period13Option);
            return new ObservableCollection<RFTaxInformationReconciliationDetailDataModel>(
                taxInformationReconciliationSummaryCollection);
        }

        /// <summary>
        /// Sums TaxCollected and TaxPaid over the rows matching both type and identifier, giving
        /// zero when none match, then orients the difference by account type. With 150 collected
        /// and 40 paid, an Asset gives 40 - 150 = -110 and an Income account gives 150 - 40 = 110.
        /// Any other account type leaves ExpectedAccountBalance at its previous value and returns
        /// that.
        /// </summary>
        public decimal GetExpectedAccountBalance(AccountType acctType, string accountIdentifier)
        {
            var balOperand1 = taxInformationReconciliationSummaryCollection.Where(
                acct =>
                    acct.AccountType == acctType &&
                    acct.AccountIdentifier == accountIdentifier).Sum(acct => acct.TaxCollected);
            var balOperand2 = taxInformationReconciliationSummaryCollection.Where(
                acct =>
                    acct.AccountType == acctType &&
                    acct.AccountIdentifier == accountIdentifier).Sum(acct => acct.TaxPaid);
            switch (acctType)
            {
                case AccountType.Asset:
                case AccountType.Bank:
                case AccountType.CostOfSales:
                case AccountType.Other:
                    ExpectedAccountBalance = balOperand2 - balOperand1;
                    break;
                case AccountType.Expense:
                case AccountType.Income:
                case AccountType.Liability:
                case AccountType.OtherIncome:
                    ExpectedAccountBalance = balOperand1 - balOperand2;
                    break;
            }
            return ExpectedAccountBalance;
        }

        public decimal GetActualAccountBalance(AccountType acctType, string accountIdentifier)
        {
            // Takes the balance from the first matching row, so at least one row of that type and
            // identifier must exist; with none, the member read on the null result throws.
            ActualAccountBalance = taxInformationReconciliationSummaryCollection.Where(
                acct =>
                    acct.AccountType == acctType &&
                    acct.AccountIdentifier == accountIdentifier).FirstOrDefault().ActualAccountBalance;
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
                new SortDescription("Code", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("TransactionReferenceCode", ListSortDirection.Ascending) 
            };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // When the first sort key is not AccountType, AccountType, AccountNumber and Code
                // are put in front, so sorting by DateOccurred gives AccountType, AccountNumber,
                // Code, then DateOccurred.
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()) && DataCollectionView.SortDescriptions[0].PropertyName != "AccountType")
                {
                    DataCollectionView.SortDescriptions.Insert(0,
                                                               new SortDescription("AccountType",
                                                                                   ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Insert(1,
                                                               new SortDescription("AccountNumber",
                                                                                   ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Insert(2,
                                                               new SortDescription("Code", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
    }
}
