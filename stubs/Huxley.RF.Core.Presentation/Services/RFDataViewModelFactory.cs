// Stand-in for the host's data service front end (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory):
// company settings, custom labels, window launching and the report data queries. Queries return empty
// collections, settings describe a company whose financial year is the calendar year, and calls that
// would open host windows do nothing; a saved custom report is written to a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.DTO;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounting;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.CompanyDataAuditor;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details.Summary;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModelsService
{
    public static class RFDataViewModelFactory
    {
        private const int StandInLastFiscalMonth = 12;

        // Company settings

        public static bool UseMultiCurrency
        {
            get { return false; }
        }

        public static bool IsMulticurrencyEnabled
        {
            get { return false; }
        }

        public static bool IsMultipleLocations
        {
            get { return false; }
        }

        public static bool HasPayrollModule
        {
            get { return false; }
        }

        public static ProductProfile ProductProfile
        {
            get { return new ProductProfile(); }
        }

        /// <summary>The company's currency; the stand-in's is the currency of the current region.</summary>
        public static ICurrencyFormat LocalCurrencyFormat
        {
            get { return new StandInCurrencyFormat(); }
        }

        public static DayOfWeek FirstDayOfWeek
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek; }
        }

        public static int DefaultCurrentEarningAccountId
        {
            get { return 0; }
        }

        public static int DefaultHistoricalBalancingId
        {
            get { return 0; }
        }

        public static RFDataViewModelRepository RfDataViewModelRepository
        {
            get { return new RFDataViewModelRepository(); }
        }

        // Financial and payroll years (a financial year ending in December; payroll years end in June)

        /// <summary>The last month (1 to 12) of the financial year.</summary>
        public static int LastFiscalMonth
        {
            get { return StandInLastFiscalMonth; }
        }

        public static int CurrentFinancialYear
        {
            get { return GetFiscalYear(DateUtility.TodayForClient()); }
        }

        public static DateTime CurrentFinancialYearEndDate
        {
            get { return DateUtility.GetMonthEndDay(CurrentFinancialYear, LastFiscalMonth); }
        }

        public static DateTime CurrentFinancialYearStartDate
        {
            get { return CurrentFinancialYearEndDate.AddDays(1).AddYears(-1); }
        }

        public static DateTime LastFinancialYearStartDate
        {
            get { return CurrentFinancialYearStartDate.AddYears(-1); }
        }

        public static DateTime NextFinancialYearEndDate
        {
            get { return DateUtility.GetMonthEndDay(CurrentFinancialYear + 1, LastFiscalMonth); }
        }

        public static int CurrentPayrollYear
        {
            get { return DateUtility.TodayForClient().GetPayrollYear(); }
        }

        public static DateTime CurrentPayrollYearStartDate
        {
            get { return DateUtility.PayrollYearStartDate(CurrentPayrollYear); }
        }

        public static DateTime CurrentPayrollYearEndDate
        {
            get { return DateUtility.PayrollYearEndDate(CurrentPayrollYear); }
        }

        /// <summary>The date the company file was converted; none in the stand-in.</summary>
        public static DateTime? ConversionDate
        {
            get { return null; }
        }

        /// <summary>The date up to which transactions were purged; none in the stand-in.</summary>
        public static DateTime? PurgeDate
        {
            get { return null; }
        }

        public static DateTime? LastConvertOrPurgeDate
        {
            get { return null; }
        }

        /// <summary>The financial year (named after the year it ends in) that contains the date.</summary>
        public static int GetFiscalYear(DateTime date)
        {
            return date.Month > LastFiscalMonth ? date.Year + 1 : date.Year;
        }

        // Custom lists and fields

        /// <summary>The label of a custom list; the stand-in has no custom lists, so the label is empty.</summary>
        public static CustomListLabel GetCustomLabel(int target, int index)
        {
            return new CustomListLabel();
        }

        public static CustomListLabel GetCustomLabel(System.Enum target, int index)
        {
            return new CustomListLabel();
        }

        public static CustomListLabel GetCustomLabel(System.Enum target, System.Enum index)
        {
            return new CustomListLabel();
        }

        /// <summary>The label of a custom field; empty in the stand-in.</summary>
        public static string GetCustomFieldLabel(int target, int index)
        {
            return string.Empty;
        }

        public static string GetCustomFieldLabel(System.Enum target, int index)
        {
            return string.Empty;
        }

        public static string GetCustomFieldLabel(System.Enum target, System.Enum index)
        {
            return string.Empty;
        }

        public static RFCustomValuesDataModel GetCustomValues(params CustomListType[] listTypes)
        {
            return null;
        }

        public static IEnumerable<ICustomListValueLookup> GetCustomListValue(IEnumerable<int> customListIds)
        {
            return Enumerable.Empty<ICustomListValueLookup>();
        }

        public static UserPreferences GetCurrentUserPreferences()
        {
            return new UserPreferences();
        }

        // Custom reports

        public static ICustomReport GetCustomReportByName(string reportName)
        {
            return null;
        }

        /// <summary>
        /// Stores a custom report. The host keeps it with the company; the stand-in writes the
        /// report's XML to name.xml in the local custom-reports folder, where the start can load it.
        /// </summary>
        public static void SaveCustomReport(string name, string description, int reportType, Stream content)
        {
            content.Position = 0;
            using (var file = File.Create(Path.Combine(RFApplicationService.LocalMachineCustomReportsPath ?? string.Empty, name + ".xml")))
            {
                content.CopyTo(file);
            }
        }

        // Currency

        /// <summary>The amount as currency text. The stand-in formats every amount in the local currency.</summary>
        public static string GetForeignCurrencyAmount(IRptCurrency currency, decimal amount)
        {
            return amount.FormatCurrency();
        }

        public static string GetNewForeignCurrencyAmount(IRptCurrency currency, decimal amount)
        {
            return amount.FormatCurrency();
        }

        /// <summary>The local currency format: the code and name of the current region's currency.</summary>
        private class StandInCurrencyFormat : ICurrencyFormat
        {
            public string CurrencyCode
            {
                get { return RegionInfo.CurrentRegion.ISOCurrencySymbol; }
            }

            public string CurrencyName
            {
                get { return RegionInfo.CurrentRegion.CurrencyEnglishName; }
            }
        }

        // Record checks (no records exist in the stand-in)

        public static BusinessEventInfo CheckAvailableBusinessEvent(int businessEventId)
        {
            return null;
        }

        public static bool IsValidPurchaseOrder(int purchaseId)
        {
            return false;
        }

        public static bool IsValidPurchaseQuote(int purchaseId)
        {
            return false;
        }

        public static bool IsValidSaleOrder(int saleId)
        {
            return false;
        }

        public static bool IsValidTimesheetEntry(int entryId, bool isWithoutActivity)
        {
            return false;
        }

        public static bool RecurringScheduleExists(int recurringTransactionId)
        {
            return false;
        }

        public static IEnumerable<DateTime> GetTransactionDate(int accountId)
        {
            return Enumerable.Empty<DateTime>();
        }

        public static void RefreshCache(SetType setType)
        {
        }

        // Host windows (the stand-in opens none)

        public static void ShowUIWindow(UIViewType viewType, Type dataType, object dataId, EditMode editMode = default(EditMode), params object[] parameters)
        {
        }

        public static void ShowUIWindow(UIViewType viewType, Type dataType, object dataId, params object[] args)
        {
            ShowUIWindow(viewType, dataType, dataId, default(EditMode), args);
        }

        /// <summary>Shows a host dialog and returns its result; no dialog exists, so the result is null.</summary>
        public static object ShowUIViewDialog(UIViewType viewType, EntityInfo entityInfo)
        {
            return null;
        }

        public static void ShowCardDetailUIView(int cardId, CardType cardType, CardDetailType detailType = default(CardDetailType), CardDetailPayrollSubType payrollSubType = default(CardDetailPayrollSubType))
        {
        }

        public static void ShowInventoryItemDetailUIView(int itemId, InventoryItemDetailType detailType)
        {
        }

        public static void ShowAccountDetailUIView(int accountId, AccountDetailType detailType)
        {
        }

        // Report data queries

        // Accounts

        public static IEnumerable<RFAccountSummaryDataModel> GetAccountSummaryViewModels()
        {
            return Enumerable.Empty<RFAccountSummaryDataModel>();
        }

        public static IEnumerable<RFAccountSummaryDataModel> GetAccountDetailViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFAccountSummaryDataModel>();
        }

        public static IEnumerable<RFAccountHistoryDataModel> GetAccountHistoryViewModels()
        {
            return Enumerable.Empty<RFAccountHistoryDataModel>();
        }

        public static IEnumerable<RFAccountFilterDataModel> GetAccountFlterViewModels()
        {
            return Enumerable.Empty<RFAccountFilterDataModel>();
        }

        public static IEnumerable<RFAccountTransactionsAccrualDataModel> GetAccountTransactionsAccrualViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option, RfAccountTransactionsAccrualFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFAccountTransactionsAccrualDataModel>();
        }

        public static IEnumerable<RFAccountTransactionsCash> GetAccountTransactionsCash(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFAccountTransactionsCash>();
        }

        public static IEnumerable<RFNewCompanyAccountListDataModel> GetNewCompanyAccountListViewModels(IEnumerable<IAccount> accounts)
        {
            return Enumerable.Empty<RFNewCompanyAccountListDataModel>();
        }

        public static IEnumerable<RFDefaultAccountsListDataModel> GetDefaultAccountsListViewModels()
        {
            return Enumerable.Empty<RFDefaultAccountsListDataModel>();
        }

        public static IEnumerable<RFCategoryListDataModel> GetCategoryListViewModels()
        {
            return Enumerable.Empty<RFCategoryListDataModel>();
        }

        public static IEnumerable<RFCategoryTransactionsDataModel> GetCategoryTransactionsViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option, int? sourceJournal, bool isConsolidated, IEnumerable<int> categoryIds)
        {
            return Enumerable.Empty<RFCategoryTransactionsDataModel>();
        }

        public static IEnumerable<RFCategoriesHistoryDataModel> GetCategoriesHistoryViewModels()
        {
            return Enumerable.Empty<RFCategoriesHistoryDataModel>();
        }

        public static IEnumerable<RFCategoryLookupDataModel> GetCategoryLookupListViewModels()
        {
            return Enumerable.Empty<RFCategoryLookupDataModel>();
        }

        public static IEnumerable<RFCurrencyDataModel> GetCurrencyList()
        {
            return Enumerable.Empty<RFCurrencyDataModel>();
        }

        public static IEnumerable<RFGeneralLedgerSummaryDataModel> GetGeneralLedgerSummaryViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFGeneralLedgerSummaryDataModel>();
        }

        public static IEnumerable<RFGeneralLedgerDetailDataModel> GetGeneralLedgerDetailViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option, RfGeneralLedgerDetailFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFGeneralLedgerDetailDataModel>();
        }

        public static IEnumerable<RFSessionDataModel> GetSessionViewModels(int sessionType)
        {
            return Enumerable.Empty<RFSessionDataModel>();
        }

        public static IEnumerable<RFTrialBalanceDataModel> GetTrialBalanceViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFTrialBalanceDataModel>();
        }

        public static IEnumerable<RFUserAuditSummaryDataModel> GetUserAuditSummaryViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFUserAuditSummaryDataModel>();
        }

        public static IEnumerable<RFUserDataModel> GetUserViewModels()
        {
            return Enumerable.Empty<RFUserDataModel>();
        }

        public static IEnumerable<RFTaxLinkedAccountDataModel> GetTaxLinkedAccountViewModels()
        {
            return Enumerable.Empty<RFTaxLinkedAccountDataModel>();
        }

        public static IEnumerable<RFJobsHistoryDataModel> GetJobsHistoryViewModels()
        {
            return Enumerable.Empty<RFJobsHistoryDataModel>();
        }

        public static IEnumerable<RFJobsBudgetHistoryDataModel> GetJobsBudgetHistoryViewModels(string jobIds)
        {
            return Enumerable.Empty<RFJobsBudgetHistoryDataModel>();
        }


        // Balance sheet and profit and loss

        public static IEnumerable<RFBalanceSheetDataModel> GetBalanceSheetViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFBalanceSheetDataModel>();
        }

        public static IEnumerable<RFBalanceSheetBudgetAnalysisDataModel> GetBalanceSheetBudgetAnalysisViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFBalanceSheetBudgetAnalysisDataModel>();
        }

        public static IEnumerable<RFBalanceSheetLastYearAnalysisSummaryDataModel> GetBalanceSheetLastYearAnalysisSummaryViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFBalanceSheetLastYearAnalysisSummaryDataModel>();
        }

        public static IEnumerable<RFBalanceSheetMultiPeriodSpreadsheetDataModel> GetBalanceSheetMultiPeriodSpreadsheetViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFBalanceSheetMultiPeriodSpreadsheetDataModel>();
        }

        public static IEnumerable<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel> GetBalanceSheetMultiPeriodBudgetSpreadsheetViewModels(DateTime fromDate)
        {
            return Enumerable.Empty<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel>();
        }

        public static RFProfitAndLossAccrualCompositeDataModel GetProfitAndLossAccrualViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return new RFProfitAndLossAccrualCompositeDataModel();
        }

        public static IEnumerable<RFProfitAndLossAccrualDataModel> GetProfitAndLossCash(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFProfitAndLossAccrualDataModel>();
        }

        public static IEnumerable<RFProfitAndLossBudgetDataModel> GetProfitAndLossBudgetViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFProfitAndLossBudgetDataModel>();
        }

        public static IEnumerable<RFProfitAndLossLastYearDataModel> GetProfitAndLossLastYearViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFProfitAndLossLastYearDataModel>();
        }

        public static IEnumerable<RFProfitAndLossLastYearAnalysisDataModel> GetProfitAndLossLastYearAnalysisViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFProfitAndLossLastYearAnalysisDataModel>();
        }

        public static IEnumerable<RFProfitAndLossPercentSalesAnalysisDataModel> GetProfitAndLossPercentSalesAnalysisViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFProfitAndLossPercentSalesAnalysisDataModel>();
        }

        public static IEnumerable<RFProfitAndLossYearToDateDataModel> GetProfitAndLossYearToDateViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFProfitAndLossYearToDateDataModel>();
        }

        public static IEnumerable<RFProfitAndLossMultiPeriodSpreadsheetDataModel> GetProfitAndLossMultiPeriodSpreadsheetViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFProfitAndLossMultiPeriodSpreadsheetDataModel>();
        }

        public static IEnumerable<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel> GetProfitAndLossMultiPeriodBudgetSpreadsheetViewModels(DateTime fromDate)
        {
            return Enumerable.Empty<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel>();
        }

        public static IEnumerable<RFStatementOfCashFlowDataModel> GetStatementOfCashFlow(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFStatementOfCashFlowDataModel>();
        }


        // Exceptions

        public static IEnumerable<RFExceptionsTaxCodeReconciliationDataModel> GetExceptionsTaxCodeReconciliationViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsTaxCodeReconciliationDataModel>();
        }

        public static IEnumerable<RFExceptionsFutureDatedTransactionsDataModel> GetFutureDatedTransactionsViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsFutureDatedTransactionsDataModel>();
        }

        public static IEnumerable<RFExceptionsPayrollLiabilitiesReconciliationDataModel> GetExceptionsPayrollLiabilitiesReconciliationDataModel(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsPayrollLiabilitiesReconciliationDataModel>();
        }

        public static IEnumerable<RFExceptionsDepositTransactionsDataModel> GetDepositTransactionsViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFExceptionsDepositTransactionsDataModel>();
        }

        public static IEnumerable<RFExceptionsReceivablesReconciliationDataModel> GetExceptionsReceivablesReconciliationViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsReceivablesReconciliationDataModel>();
        }

        public static IEnumerable<RFExceptionsPayablesReconciliationDataModel> GetExceptionsPayablesReconciliationViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsPayablesReconciliationDataModel>();
        }

        public static IEnumerable<RFExceptionsInventoryValueReconciliationDataModel> GetExceptionsInventoryValueReconciliationViewModels(DateTime asOfDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFExceptionsInventoryValueReconciliationDataModel>();
        }

        public static IEnumerable<RFExceptionsPrepaidTransactionsDataModel> GetPrepaidTransactionsViewModels(DateTime fromDate, DateTime toDate, int transactionType)
        {
            return Enumerable.Empty<RFExceptionsPrepaidTransactionsDataModel>();
        }


        // Banking

        public static IEnumerable<RFBankRegisterDataModel> GetBankRegisterDataModelList(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFBankRegisterDataModel>();
        }

        public static IEnumerable<RFBankDepositSlipDataModel> GetBankDepositSlipViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFBankDepositSlipDataModel>();
        }

        public static IEnumerable<RFElectronicPaymentsDataModel> GetElectronicPayments(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFElectronicPaymentsDataModel>();
        }

        public static IEnumerable<RFUnprocessedElectronicPaymentsDataModel> GetUnprocessElectronicPayment(DateTime asOfDate)
        {
            return Enumerable.Empty<RFUnprocessedElectronicPaymentsDataModel>();
        }

        public static IEnumerable<RFReconciliationDataModel> GetReconciliation(IEnumerable<int> accountIds, DateTime asAtDate, bool showReconciledTransactions)
        {
            return Enumerable.Empty<RFReconciliationDataModel>();
        }

        public static IEnumerable<RFUndepositedFundsDataModel> GetUndepositedFundsViewModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFUndepositedFundsDataModel>();
        }

        public static IEnumerable<RFMPowerAccountBalancesDataModel> GetMPowerAccountBalances(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFMPowerAccountBalancesDataModel>();
        }

        public static IEnumerable<RFMPowerBankAccountDataModel> GetMPowerBankAccount()
        {
            return Enumerable.Empty<RFMPowerBankAccountDataModel>();
        }

        public static IEnumerable<RFMPowerBankStatementsDataModel> GetMPowerBankStatements(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFMPowerBankStatementsDataModel>();
        }

        public static IEnumerable<RFMPowerTransactionEnquiryDataModel> GetMPowerTransactionEnquiry(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFMPowerTransactionEnquiryDataModel>();
        }


        // Cards

        public static IEnumerable<RFCardDataModel> GetCardDataModels(CardType cardType)
        {
            return Enumerable.Empty<RFCardDataModel>();
        }

        public static IEnumerable<RFCardAddressesDataModel> GetCardAddressesViewModels()
        {
            return Enumerable.Empty<RFCardAddressesDataModel>();
        }

        public static IEnumerable<RFCardContactLogDataModel> GetCardContactLogViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFCardContactLogDataModel>();
        }

        public static IEnumerable<RFCardHistoryDataModel> GetCardHistoryViewModels(CardType cardType)
        {
            return Enumerable.Empty<RFCardHistoryDataModel>();
        }

        public static IEnumerable<RFCardIdentifierDataModel> GetCardIdentifierRptViewModels()
        {
            return Enumerable.Empty<RFCardIdentifierDataModel>();
        }

        public static IEnumerable<RFCardDetailDataModel> GetCardListDetailViewModels(CardType? cardType, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFCardDetailDataModel>();
        }

        public static RFCompositeDataModel<RFCardDataModel> GetCardListSummaryViewModels(IEnumerable<int> cardIds, DateTime? recentDate, DateTime? currencyDate, CardType cardType)
        {
            return new RFCompositeDataModel<RFCardDataModel>();
        }

        public static IEnumerable<RFCardFilterDataModel> GetCardLookups(CardType cardType, bool searchById)
        {
            return Enumerable.Empty<RFCardFilterDataModel>();
        }

        public static IEnumerable<RFCardTransactionsDataModel> GetCardTransactionsViewModels(DateTime fromDate, DateTime toDate, int? cardJournalType)
        {
            return Enumerable.Empty<RFCardTransactionsDataModel>();
        }

        public static IEnumerable<RFGISCardDataModel> GetGISCardListViewModels(IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFGISCardDataModel>();
        }

        public static IEnumerable<RFCardDataModel> GetReportCardFilters(string identifiers, string postcodeFrom, string postcodeTo, DateTime? lastContactBefore, DateTime? recontactBy, CardType? cardType)
        {
            return Enumerable.Empty<RFCardDataModel>();
        }

        public static IEnumerable<RFCardDataModel> GetEmployeesSummaryViewModels(bool searchById)
        {
            return Enumerable.Empty<RFCardDataModel>();
        }

        public static IEnumerable<RFToDoListOverdueContactsDataModel> GetToDoListOverdueContactsDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFToDoListOverdueContactsDataModel>();
        }


        // Categories

        public static IEnumerable<RFCategoriesActivityDetailDataModel> GetCategoriesActivityDetail(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFCategoriesActivityDetailDataModel>();
        }

        public static IEnumerable<RFCategoriesActivitySummaryDataModel> GetCategoriesActivitySummary(DateTime fromDate, DateTime toDate, Period13Options period13Option, int transactionMode, IEnumerable<int> jobIds, IEnumerable<int> accountIds, IEnumerable<int> cardIds, int? sourceJournal, decimal? amountFrom, decimal? amountTo, string idFrom, string idTo, string memoPayee, DateTime? sessionFrom, DateTime? sessionTo, IEnumerable<int> taxCodeIds)
        {
            return Enumerable.Empty<RFCategoriesActivitySummaryDataModel>();
        }

        public static IEnumerable<RFCategoriesBalanceSheetDataModel> GetCategoriesBalanceSheet(DateTime asOfDate, int financialYearType, IEnumerable<int> categoryIds, bool isConsolidated, Period13Options period13Option)
        {
            return Enumerable.Empty<RFCategoriesBalanceSheetDataModel>();
        }

        public static IEnumerable<RFCategoriesGeneralLedgerDetailDataModel> GetCategoriesGeneralLedgerDetail(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> cardIds, IEnumerable<int> categoryIds)
        {
            return Enumerable.Empty<RFCategoriesGeneralLedgerDetailDataModel>();
        }

        public static IEnumerable<RFCategoriesGeneralLedgerSummaryDataModel> GetCategoriesGeneralLedgerSummary(DateTime fromDate, DateTime toDate, Period13Options period13Option, int transactionType, IEnumerable<int> categoryIds, IEnumerable<int> accountIds, IEnumerable<int> cardIds, int? sourceJournal, decimal? amountFrom, decimal? amountTo, string idFrom, string idTo, string memoPayee, DateTime? sessionFrom, DateTime? sessionTo, IEnumerable<int> jobIds)
        {
            return Enumerable.Empty<RFCategoriesGeneralLedgerSummaryDataModel>();
        }

        public static IEnumerable<RFCategoriesProfitAndLossDataModel> GetCategoriesProfitAndLoss(DateTime fromDate, DateTime toDate, int period, IEnumerable<int> categoryIds, bool isConsolidated, Period13Options period13Option)
        {
            return Enumerable.Empty<RFCategoriesProfitAndLossDataModel>();
        }


        // Company data auditor

        public static IEnumerable<RFCompanyDataAuditorSummaryDataModel> GetCompanyDataAuditorSummaryViewModels(DateTime fromDate, DateTime toDate, RFDataParameterCollection dataParameters)
        {
            return Enumerable.Empty<RFCompanyDataAuditorSummaryDataModel>();
        }


        // Common

        public static IEnumerable<RFRecurringTransactionsDataModel> GetRecurringTransactionsDataModels(int transactionType, int statusType)
        {
            return Enumerable.Empty<RFRecurringTransactionsDataModel>();
        }

        public static IEnumerable<RFRecurringTransactionsDataModel> GetRecurringSalesPurchasesDataModels(int transactionType, int statusType)
        {
            return Enumerable.Empty<RFRecurringTransactionsDataModel>();
        }

        public static IEnumerable<RFRecurringTransactionsDataModel> GetToDoListRecurringTransactionsDataModels(int transactionType, DateTime asOfDate)
        {
            return Enumerable.Empty<RFRecurringTransactionsDataModel>();
        }

        public static IEnumerable<RFReportablePaymentsDataModel> GetReportablePaymentsViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFReportablePaymentsDataModel>();
        }


        // GST

        public static IEnumerable<RFGstAdjustmentDataModel> GetGstAdjustmentList(DateTime fromDate, DateTime toDate, Period13Options period13Option, bool isPaid)
        {
            return Enumerable.Empty<RFGstAdjustmentDataModel>();
        }

        public static IEnumerable<RFGstDetailDataModel> GetGstDetailAccrualList(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> taxCodeIds)
        {
            return Enumerable.Empty<RFGstDetailDataModel>();
        }

        public static IEnumerable<RFGstDetailDataModel> GetGstDetailCashList(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> taxCodeIds)
        {
            return Enumerable.Empty<RFGstDetailDataModel>();
        }

        public static IEnumerable<RFGstDetailDebitNotesAndCreditNotesDataModel> GetGstDetailDebitNotesAndCreditNotesList(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFGstDetailDebitNotesAndCreditNotesDataModel>();
        }

        public static IEnumerable<RFGstSummaryDataModel> GetGstSummaryAccrualList(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> taxCodeIds)
        {
            return Enumerable.Empty<RFGstSummaryDataModel>();
        }

        public static IEnumerable<RFGstSummaryDataModel> GetGstSummaryCashList(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> taxCodeIds)
        {
            return Enumerable.Empty<RFGstSummaryDataModel>();
        }

        public static IEnumerable<RFTaxAmountVarianceDataModel> GetTaxAmountVarianceViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFTaxAmountVarianceDataModel>();
        }

        public static IEnumerable<RFTaxCodeExceptionsDataModel> GetTaxCodeExceptionsCashViewModels(DateTime fromDate, DateTime toDate, int transactionType, Period13Options period13Option)
        {
            return Enumerable.Empty<RFTaxCodeExceptionsDataModel>();
        }

        public static IEnumerable<RFTaxCodeExceptionsInvoiceDataModel> GetTaxCodeExceptionsInvoiceViewModels(DateTime fromDate, DateTime toDate, int transactionType, SalePurchaseReportStatus status, int defaultCodeType)
        {
            return Enumerable.Empty<RFTaxCodeExceptionsInvoiceDataModel>();
        }

        public static IEnumerable<int> GetTaxCodeIdsByType(TaxCodeType taxCodeType)
        {
            return Enumerable.Empty<int>();
        }

        public static IEnumerable<RFTaxCodeDataModel> GetTaxCodeListViewModels()
        {
            return Enumerable.Empty<RFTaxCodeDataModel>();
        }

        public static IEnumerable<RFTaxCodeSummaryDataModel> GetTaxCodeSummaryDataModels()
        {
            return Enumerable.Empty<RFTaxCodeSummaryDataModel>();
        }

        public static IEnumerable<RFTaxInformationReconciliationDetailDataModel> GetTaxInformationReconciliationDetailViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFTaxInformationReconciliationDetailDataModel>();
        }

        public static IEnumerable<RFTaxInformationReconciliationSummaryDataModel> GetTaxInformationReconciliationSummaryViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option)
        {
            return Enumerable.Empty<RFTaxInformationReconciliationSummaryDataModel>();
        }

        public static IEnumerable<RFTransactionTaxCodesDataModel> GetTransactionTaxCodesViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option, int? sourceJournal)
        {
            return Enumerable.Empty<RFTransactionTaxCodesDataModel>();
        }


        // Inventory

        public static List<RFAnalyseInventoryDetailDataModel> GetAnalyseInventoryDetailViewModels()
        {
            return new List<RFAnalyseInventoryDetailDataModel>();
        }

        public static RFAnalyseInventorySummaryCompositeDataModel GetAnalyseInventorySummaryViewModels(RfAnalyseInventorySummaryFilterProperties filterProperties)
        {
            return new RFAnalyseInventorySummaryCompositeDataModel();
        }

        public static IEnumerable<RFAutoBuildItemDataModel> GetAutoBuildItemDataModels()
        {
            return Enumerable.Empty<RFAutoBuildItemDataModel>();
        }

        public static IEnumerable<RFInventoryCountSheetDataModel> GetInventoryCountSheetDataModels(RfInventoryCountSheetFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFInventoryCountSheetDataModel>();
        }

        public static IEnumerable<RFInventoryValueReconciliationDataModel> GetInventoryValueReconciliationDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFInventoryValueReconciliationDataModel>();
        }

        public static IEnumerable<RFItemLookupDataModel> GetItemLookupDataModels(ItemType itemType)
        {
            return Enumerable.Empty<RFItemLookupDataModel>();
        }

        public static IEnumerable<RFItemsListDetailDataModel> GetItemsListDetailViewModels()
        {
            return Enumerable.Empty<RFItemsListDetailDataModel>();
        }

        public static RFCompositeDataModel<RFItemsListSummaryDataModel> GetItemsListSummaryViewModels(RfItemListSummaryFilterProperties filterProperties)
        {
            return new RFCompositeDataModel<RFItemsListSummaryDataModel>();
        }

        public static IEnumerable<RFItemsLocationSummaryDataModel> GetItemsLocationSummaryDataModels()
        {
            return Enumerable.Empty<RFItemsLocationSummaryDataModel>();
        }

        public static IEnumerable<RFItemsRegisterDetailDataModel> GetItemsRegisterDetailViewModels(RfItemRegisterDetailsFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemsRegisterDetailDataModel>();
        }

        public static IEnumerable<RFItemsRegisterSummaryDataModel> GetItemsRegisterSummaryViewModels(RfItemRegisterSummaryFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemsRegisterSummaryDataModel>();
        }

        public static IEnumerable<RFItemsSalesHistoryDataModel> GetItemsSalesHistoryViewModels(RfItemSalesHistoryFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemsSalesHistoryDataModel>();
        }

        public static IEnumerable<RFItemTransactionsDataModel> GetItemTransactionsViewModels(DateTime fromDate, DateTime toDate, int journalType, Period13Options period13Option, RfItemFilterGroup filterGroup)
        {
            return Enumerable.Empty<RFItemTransactionsDataModel>();
        }

        public static IEnumerable<RFLocationsListDataModel> GetLocationsListDataModels()
        {
            return Enumerable.Empty<RFLocationsListDataModel>();
        }

        public static IEnumerable<RFPriceAnalysisDataModel> GetPriceAnalysisDataModels(RfPriceAnalysisFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFPriceAnalysisDataModel>();
        }

        public static IEnumerable<RFPriceListDetailDataModel> GetPriceListDetailViewModels()
        {
            return Enumerable.Empty<RFPriceListDetailDataModel>();
        }

        public static IEnumerable<RFPriceListSummaryDataModel> GetPriceListSummaryViewModels()
        {
            return Enumerable.Empty<RFPriceListSummaryDataModel>();
        }

        public static RFCompositeDataModel<RFToDoListStockAlertDataModel> GetToDoListStockAlertDataModels()
        {
            return new RFCompositeDataModel<RFToDoListStockAlertDataModel>();
        }


        // Jobs

        public static IEnumerable<RFJobActivityDetailDataModel> GetJobActivityDetail(DateTime fromDate, DateTime toDate, Period13Options period13Option, bool includeBalanceSheetAccounts, IEnumerable<int> jobIds, IEnumerable<int> accountIds, int sourceJournal, decimal? amountFrom, decimal? amountTo, string idFrom, string idTo, string memo, DateTime? sessionFrom, DateTime? sessionTo, IEnumerable<int> categoryIds, IEnumerable<int> cardIds, IEnumerable<int> linkedCustomerIds, IEnumerable<int> currencyIds, IEnumerable<int> userIds)
        {
            return Enumerable.Empty<RFJobActivityDetailDataModel>();
        }

        public static IEnumerable<RFJobActivitySummaryDataModel> GetJobActivitySummary(DateTime fromDate, DateTime toDate, Period13Options period13Option, bool includeBalanceSheetAccounts, IEnumerable<int> jobIds, IEnumerable<int> accountIds, int sourceJournal, decimal? amountFrom, decimal? amountTo, string idFrom, string idTo, string memo, DateTime? sessionFrom, DateTime? sessionTo, IEnumerable<int> categoryIds, IEnumerable<int> cardIds, IEnumerable<int> linkedCustomerIds, IEnumerable<int> currencyIds, IEnumerable<int> userIds)
        {
            return Enumerable.Empty<RFJobActivitySummaryDataModel>();
        }

        public static IEnumerable<RFJobBudgetAnalysisDataModel> GetJobBudgetAnalysis(IEnumerable<int> jobIds, bool isConsolidated)
        {
            return Enumerable.Empty<RFJobBudgetAnalysisDataModel>();
        }

        public static IEnumerable<RFJobExceptionsCashDataModel> GetJobExceptionsCashViewModels(DateTime fromDate, DateTime toDate, int sourceJournal, Period13Options period13Option)
        {
            return Enumerable.Empty<RFJobExceptionsCashDataModel>();
        }

        public static IEnumerable<RFJobExceptionsInvoiceDataModel> GetJobExceptionsInvoiceViewModels(DateTime fromDate, DateTime toDate, int sourceJournal, SalePurchaseReportStatus status)
        {
            return Enumerable.Empty<RFJobExceptionsInvoiceDataModel>();
        }

        public static IEnumerable<RFJobFilterDataModel> GetJobFilterDataModels()
        {
            return Enumerable.Empty<RFJobFilterDataModel>();
        }

        public static IEnumerable<RFJobDataModel> GetJobListViewModels()
        {
            return Enumerable.Empty<RFJobDataModel>();
        }

        public static IEnumerable<RFJobProfitAndLossDataModel> GetJobProfitAndLoss(DateTime fromDate, DateTime toDate, int period, IEnumerable<int> jobIds, bool isConsolidated, Period13Options period13Option)
        {
            return Enumerable.Empty<RFJobProfitAndLossDataModel>();
        }

        public static IEnumerable<RFJobReimbursableExpensesDataModel> GetJobReimbursableExpenses()
        {
            return Enumerable.Empty<RFJobReimbursableExpensesDataModel>();
        }

        public static IEnumerable<RFJobTransactionsDataModel> GetJobTransactionsViewModels(DateTime fromDate, DateTime toDate, Period13Options period13Option, bool includeBalanceSheetAccounts)
        {
            return Enumerable.Empty<RFJobTransactionsDataModel>();
        }


        // Payroll

        public static IEnumerable<RFDeductionCategoryDataModel> GetPayrollDeductionCategoryViewModels()
        {
            return Enumerable.Empty<RFDeductionCategoryDataModel>();
        }

        public static IEnumerable<RFEmployeeRegisterDataModelBase> GetEmployeeRegisterDetailModels(DateTime fromDate, DateTime toDate, ReportingPeriod reportingPeriod)
        {
            return Enumerable.Empty<RFEmployeeRegisterDataModelBase>();
        }

        public static IEnumerable<RFEmployeeRegisterDataModelBase> GetEmployeeRegisterSummaryModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEmployeeRegisterDataModelBase>();
        }

        public static IEnumerable<RFEmployeesActivityDetailDataModel> GetEmployeesActivityDetailViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEmployeesActivityDetailDataModel>();
        }

        public static IEnumerable<RFEmployeesActivitySummaryDataModel> GetEmployeesActivitySummaryViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEmployeesActivitySummaryDataModel>();
        }

        public static IEnumerable<RFEmployeesPayrollAdviceDataModel> GetEmployeesPayrollAdviceViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEmployeesPayrollAdviceDataModel>();
        }

        public static IEnumerable<RFEmployeeSuperannuationAdviceSummaryDataModel> GetEmployeesSuperannuationAdviceSummaryViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEmployeeSuperannuationAdviceSummaryDataModel>();
        }

        public static IEnumerable<RFEmploymentDetailsDataModel> GetEmploymentDetailsDataModel()
        {
            return Enumerable.Empty<RFEmploymentDetailsDataModel>();
        }

        public static IEnumerable<RFEntitlementBalanceDataModelBase> GetEntitlementBalanceDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEntitlementBalanceDataModelBase>();
        }

        public static IEnumerable<RFEntitlementBalanceDataModelBase> GetEntitlementBalanceDetailDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFEntitlementBalanceDataModelBase>();
        }

        public static IEnumerable<RFLiabilitiesPayRegisterDetailDataModel> GetRFPayLiabilitiesPayRegisterDetail(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFLiabilitiesPayRegisterDetailDataModel>();
        }

        public static IEnumerable<RFPaymentSummariesVerificationDataModel> GetPaymentSummariesVerificationDataModels(int payrollYear, int paymentSummarySessionId, IEnumerable<int> employeeIds)
        {
            return Enumerable.Empty<RFPaymentSummariesVerificationDataModel>();
        }

        public static IEnumerable<RFPayrollAmountByCategoryDataModel> GetPayrollAmountByCategoryDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollAmountByCategoryDataModel>();
        }

        public static IEnumerable<RFPayrollCategoryLookupDataModel> GetPayrollCategoryLookupListDataModels()
        {
            return Enumerable.Empty<RFPayrollCategoryLookupDataModel>();
        }

        public static IEnumerable<RFPayrollCategorySummaryDataModel> GetPayrollCategorySummaryModels(DateTime fromDate, DateTime toDate, ReportingPeriod reportingPeriod)
        {
            return Enumerable.Empty<RFPayrollCategorySummaryDataModel>();
        }

        public static IEnumerable<RFPayrollCategoryTransactionDataModel> GetPayrollCategoryTransactionDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollCategoryTransactionDataModel>();
        }

        public static IEnumerable<RFPayrollJournalDataModel> GetPayrollJournalDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollJournalDataModel>();
        }

        public static IEnumerable<RFPayrollLiabilityByCategoryDataModel> GetPayrollLiablityByCategoryDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollLiabilityByCategoryDataModel>();
        }

        public static IEnumerable<RFPayrollSummaryDataModel> GetPayrollSummaryViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollSummaryDataModel>();
        }

        public static IEnumerable<RFPayrollTimesheetDataModel> GetPayrollTimesheetsDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFPayrollTimesheetDataModel>();
        }

        public static IEnumerable<RFPayrollTimesheetUnprocessedDataModel> GetPayrollTimesheetsUnprocessedDataModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPayrollTimesheetUnprocessedDataModel>();
        }

        public static IEnumerable<RFPayVerificationDataModel> GetPayRunVerificationViewModels(int payRunId, DateTime fromDate, DateTime toDate, string employeeName)
        {
            return Enumerable.Empty<RFPayVerificationDataModel>();
        }

        public static IEnumerable<RFPayVerificationDataModel> GetPayRunVerificationViewModelsARLive(IPayRun payRun, IDictionary<int, ICardLookup> cardLookups, IDictionary<int, IEmploymentClassificationLookup> employmentClassificationLookups, IDictionary<int, IJobLookup> jobLookups, IDictionary<int, IPayrollCategoryProjection> payrollCategories, IDictionary<int, IEmployeePayrollDetailProjection> employeePayrollDetails, IList<IEmployeePaymentTemplate> employeePaymentTemplates)
        {
            return Enumerable.Empty<RFPayVerificationDataModel>();
        }

        public static IEnumerable<RFStandardPayDetailsDataModel> GetStandardPayDetailsViewModels()
        {
            return Enumerable.Empty<RFStandardPayDetailsDataModel>();
        }

        public static IEnumerable<RFStatePayrollTaxDataModel> GetStatePayrollTaxViewModels(DateTime fromDate, DateTime toDate, decimal fringeBenefits, decimal contractorPayments, decimal otherFees)
        {
            return Enumerable.Empty<RFStatePayrollTaxDataModel>();
        }

        public static IEnumerable<RFSuperannuationAccrualByFundDetailDataModel> GetSuperannuationAccrualByFundDetailViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSuperannuationAccrualByFundDetailDataModel>();
        }

        public static IEnumerable<RFSuperannuationAccrualByFundSummaryDataModel> GetSuperannuationAccrualByFundSummaryViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSuperannuationAccrualByFundSummaryDataModel>();
        }

        public static IEnumerable<RFSuperannuationEmployeeAdviceDetailDataModel> GetSuperannuationEmployeeAdviceDetailViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSuperannuationEmployeeAdviceDetailDataModel>();
        }

        public static IEnumerable<RFSuperannuationFundsDataModel> GetSuperannuationFundsViewModels()
        {
            return Enumerable.Empty<RFSuperannuationFundsDataModel>();
        }

        public static IEnumerable<RFSuperannuationPaymentsByFundDataModel> GetRFSuperannuationPaymentsByFundViewModels(DateTime fromDate, DateTime toDate, SuperannuationPaymentsType paymentType)
        {
            return Enumerable.Empty<RFSuperannuationPaymentsByFundDataModel>();
        }

        public static IEnumerable<RFSuperannuationPayrollCategoryListDataModel> GetSuperannuationPayrollCategoryListDataModels()
        {
            return Enumerable.Empty<RFSuperannuationPayrollCategoryListDataModel>();
        }


        // Purchases

        public static IEnumerable<RFItemAnalysePurchasesMultiPeriodDataModel> GetItemAnalysePurchasesMultiPeriodViewModels(RfItemAnalysePurchasesMultiPeriodFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemAnalysePurchasesMultiPeriodDataModel>();
        }

        public static IEnumerable<RFItemPurchasesDetailDataModel> GetItemPurchaseDetailViewModels(RfItemPurchasesFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemPurchasesDetailDataModel>();
        }

        public static IEnumerable<RFItemPurchasesSummaryDataModel> GetItemPurchaseSummaryViewModels(RfItemPurchasesFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemPurchasesSummaryDataModel>();
        }

        public static IEnumerable<RFPayablesAgeingDetailDataModel> GetPayablesAgeingDetailDataModels(DateTime asOfDate, bool useBillTerms, bool includeOnlyDateFence)
        {
            return Enumerable.Empty<RFPayablesAgeingDetailDataModel>();
        }

        public static IEnumerable<RFPayablesAgeingSummaryDataModel> GetPayablesAgeingRecSummaryDataModels(DateTime asOfDate, bool useBillTerms, bool includeZeroBalance)
        {
            return Enumerable.Empty<RFPayablesAgeingSummaryDataModel>();
        }

        public static IEnumerable<RFPayablesAgeingSummaryDataModel> GetPayablesAgeingSummaryDataModels(DateTime asOfDate, bool useBillTerms, bool includeZeroBalance)
        {
            return Enumerable.Empty<RFPayablesAgeingSummaryDataModel>();
        }

        public static IEnumerable<RFPayablesReconciliationDetailDataModel> GetPayablesReconciliationDetailDataModels(DateTime asOfDate, bool useBillTerms, bool includeZeroBalance)
        {
            return Enumerable.Empty<RFPayablesReconciliationDetailDataModel>();
        }

        public static IEnumerable<RFPayablesSummaryWithTaxDataModel> GetPayablesSummaryWithTaxDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFPayablesSummaryWithTaxDataModel>();
        }

        public static IEnumerable<RFPurchaseBillTransactionsDataModel> GetPurchaseBillListViewModels()
        {
            return Enumerable.Empty<RFPurchaseBillTransactionsDataModel>();
        }

        public static IEnumerable<RFPurchaseBillTransactionsDataModel> GetPurchaseBillTransactionsViewModels(DateTime fromDate, DateTime toDate, int sourceJournal, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFPurchaseBillTransactionsDataModel>();
        }

        public static RFCompositeDataModel<RFPurchaseRegisterDetailDataModel> GetPurchaseRegisterDetailViewModels(DateTime fromDate, DateTime toDate)
        {
            return new RFCompositeDataModel<RFPurchaseRegisterDetailDataModel>();
        }

        public static IEnumerable<RFPurchaseRegisterOpenItemReceiptsDataModel> GetPurchaseRegisterOpenItemReceiptsViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFPurchaseRegisterOpenItemReceiptsDataModel>();
        }

        public static RFCompositeDataModel<RFSupplierAnalysePurchasesDataModel> GetSupplierAnalysePurchasesViewModels(DateTime fromDate, DateTime toDate)
        {
            return new RFCompositeDataModel<RFSupplierAnalysePurchasesDataModel>();
        }

        public static IEnumerable<RFSupplierAnalysePurchasesFYComparisonDataModel> GetSupplierAnalysePurchasesFYComparisonViewModels(DateTime thisYearFromDate, DateTime thisYearToDate, DateTime selectedYearFromDate, DateTime selectedYearToDate)
        {
            return Enumerable.Empty<RFSupplierAnalysePurchasesFYComparisonDataModel>();
        }

        public static IEnumerable<RFSupplierAnalysePurchasesMultiPeriodDataModel> GetSupplierAnalysePurchasesMultiPeriodViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSupplierAnalysePurchasesMultiPeriodDataModel>();
        }

        public static IEnumerable<RFSupplierLedgerDataModel> GetSupplierLedgerViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSupplierLedgerDataModel>();
        }

        public static IEnumerable<RFSupplierPaymentHistoryDataModel> GetSupplierPaymentHistoryViewModels(DateTime fromDate, DateTime toDate, RFSupplierPaymentHistoryFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFSupplierPaymentHistoryDataModel>();
        }

        public static IEnumerable<RFSupplierPaymentsDataModel> GetSupplierPaymentsViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSupplierPaymentsDataModel>();
        }

        public static RFCompositeDataModel<RFSupplierPurchasesDetailDataModel> GetSupplierPurchaseDetailViewModels(DateTime fromDate, DateTime toDate, PurchaseReportStatus status)
        {
            return new RFCompositeDataModel<RFSupplierPurchasesDetailDataModel>();
        }

        public static IEnumerable<RFSupplierPurchasesSummaryDataModel> GetSupplierPurchaseSummaryViewModels(DateTime fromDate, DateTime toDate, PurchaseReportStatus status, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFSupplierPurchasesSummaryDataModel>();
        }

        public static IEnumerable<RFToDoListExpiringDiscountsDataModel> GetToDoListExpiringDiscountsDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFToDoListExpiringDiscountsDataModel>();
        }

        public static IEnumerable<RFToDoListPayablesDataModel> GetToDoListPayablesDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFToDoListPayablesDataModel>();
        }


        // Sales

        public static IEnumerable<RFActivityAnalyseSalesDataModel> GetActivityAnalyseSalesViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFActivityAnalyseSalesDataModel>();
        }

        public static IEnumerable<RFActivityAnalyseSalesFYComparisonDataModel> GetActivityAnalyseSalesFYComparisonViewModels(DateTime thisYearFromDate, DateTime thisYearToDate, DateTime selectedYearFromDate, DateTime selectedYearToDate)
        {
            return Enumerable.Empty<RFActivityAnalyseSalesFYComparisonDataModel>();
        }

        public static IEnumerable<RFActivityAnalyseSalesMultiPeriodDataModel> GetActivityAnalyseSalesMultiPeriodViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFActivityAnalyseSalesMultiPeriodDataModel>();
        }

        public static IEnumerable<RFActivityFilterDataModel> GetActivityFilterDataModels()
        {
            return Enumerable.Empty<RFActivityFilterDataModel>();
        }

        public static IEnumerable<RFActivitySaleDetailDataModel> GetActivitySaleDetailViewModels(DateTime fromDate, DateTime toDate, SaleReportStatus status, IEnumerable<int> activityIds, IEnumerable<int> salesPersonIds, IEnumerable<int> referralSourceIds, IEnumerable<int> categoryIds, IEnumerable<int> shippingMethodIds)
        {
            return Enumerable.Empty<RFActivitySaleDetailDataModel>();
        }

        public static IEnumerable<RFActivitySaleSummaryDataModel> GetActivitySaleSummaryViewModels(DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            return Enumerable.Empty<RFActivitySaleSummaryDataModel>();
        }

        public static IEnumerable<RFCustomerAnalyseSalesDataModel> GetCustomerAnalyseSalesViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFCustomerAnalyseSalesDataModel>();
        }

        public static IEnumerable<RFCustomerAnalyseSalesFYComparisonDataModel> GetCustomerAnalyseSalesFYComparisonViewModels(DateTime thisYearFromDate, DateTime thisYearToDate, DateTime selectedYearFromDate, DateTime selectedYearToDate)
        {
            return Enumerable.Empty<RFCustomerAnalyseSalesFYComparisonDataModel>();
        }

        public static IEnumerable<RFCustomerAnalyseSalesMultiPeriodDataModel> GetCustomerAnalyseSalesMultiPeriodViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFCustomerAnalyseSalesMultiPeriodDataModel>();
        }

        public static IEnumerable<RFCustomerLedgerDataModel> GetCustomerLedgerViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFCustomerLedgerDataModel>();
        }

        public static RFCompositeDataModel<RFCustomerPaymentClosedInvoicesDataModel> GetCustomerPaymentClosedInvoicesViewModels(DateTime fromDate, DateTime toDate)
        {
            return new RFCompositeDataModel<RFCustomerPaymentClosedInvoicesDataModel>();
        }

        public static IEnumerable<RFCustomerReimbursableExpensesDataModel> GetCustomerReimbursableExpenses()
        {
            return Enumerable.Empty<RFCustomerReimbursableExpensesDataModel>();
        }

        public static IEnumerable<RFCustomerSaleDetailDataModel> GetCustomerSaleDetailViewModels(DateTime fromDate, DateTime toDate, global::VALNEVIK.Huxley.Report.API.Entities.SaleReportStatus status, IEnumerable<int> cardIds, IEnumerable<int> salesPersonIds)
        {
            return Enumerable.Empty<RFCustomerSaleDetailDataModel>();
        }

        public static IEnumerable<RFCustomerSaleSummaryDataModel> GetCustomerSaleSummaryViewModels(DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            return Enumerable.Empty<RFCustomerSaleSummaryDataModel>();
        }

        public static IEnumerable<RFGISCustomerDataModel> GetGISCustomerViewModels(DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            return Enumerable.Empty<RFGISCustomerDataModel>();
        }

        public static IEnumerable<RFGISSaleDataModel> GetGISSaleViewModels(DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            return Enumerable.Empty<RFGISSaleDataModel>();
        }

        public static RFCompositeDataModel<RFItemAnalyseSalesDataModel> GetItemAnalyseSalesViewModels(DateTime fromDate, DateTime toDate, RfItemAnalyseSalesFilterProperties filterProperties)
        {
            return new RFCompositeDataModel<RFItemAnalyseSalesDataModel>();
        }

        public static IEnumerable<RFItemAnalyseSalesFYComparisonDataModel> GetItemAnalyseSalesFYComparisonViewModels(DateTime thisYearFromDate, DateTime thisYearToDate, DateTime selectedYearFromDate, DateTime selectedYearToDate)
        {
            return Enumerable.Empty<RFItemAnalyseSalesFYComparisonDataModel>();
        }

        public static IEnumerable<RFItemAnalyseSalesMultiPeriodDataModel> GetItemAnalyseSalesMultiPeriodViewModels(RfItemAnalyseSalesMultiPeriodFilterProperties filterProperties)
        {
            return Enumerable.Empty<RFItemAnalyseSalesMultiPeriodDataModel>();
        }

        public static IEnumerable<RFItemSaleDetailDataModel> GetItemSaleDetailViewModels(DateTime fromDate, DateTime toDate, global::VALNEVIK.Huxley.Report.API.Entities.SaleReportStatus status)
        {
            return Enumerable.Empty<RFItemSaleDetailDataModel>();
        }

        public static RFCompositeDataModel<NewRFItemSaleSummaryDataModel> GetItemSaleSummaryViewModels(DateTime fromDate, DateTime toDate, global::VALNEVIK.Huxley.Report.API.Entities.SaleReportStatus status, RfItemSaleSummaryFilterProperties filterProperties)
        {
            return new RFCompositeDataModel<NewRFItemSaleSummaryDataModel>();
        }

        public static IEnumerable<RFPaymentMethodDataModel> GetPaymentMethodViewModels()
        {
            return Enumerable.Empty<RFPaymentMethodDataModel>();
        }

        public static IEnumerable<RFReceivablesAgeingDetailDataModel> GetReceivablesAgeingDetailDataModels(DateTime asOfDate, bool useInvoiceTerms, bool includeZeroBalance, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFReceivablesAgeingDetailDataModel>();
        }

        public static IEnumerable<RFReceivablesAgeingSummaryDataModel> GetReceivablesAgeingSummaryDataModels(DateTime asOfDate, bool useInvoiceTerms, bool includeZeroBalance, IEnumerable<int> cardIds)
        {
            return Enumerable.Empty<RFReceivablesAgeingSummaryDataModel>();
        }

        public static IEnumerable<RFReceivablesReconciliationDetailDataModel> GetReceivablesReconciliationDetailDataModels(DateTime asOfDate, bool useInvoiceTerms, bool includeZeroBalance)
        {
            return Enumerable.Empty<RFReceivablesReconciliationDetailDataModel>();
        }

        public static IEnumerable<RFReceivablesReconciliationSummaryDataModel> GetReceivablesReconciliationSummaryDataModels(DateTime asOfDate, bool useInvoiceTerms, bool includeZeroBalance)
        {
            return Enumerable.Empty<RFReceivablesReconciliationSummaryDataModel>();
        }

        public static IEnumerable<RFReceivablesSummaryWithTaxDataModel> GetReceivablesSummaryWithTaxDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFReceivablesSummaryWithTaxDataModel>();
        }

        public static IEnumerable<RFReferralSourceDataModel> GetReferralSourceList()
        {
            return Enumerable.Empty<RFReferralSourceDataModel>();
        }

        public static IEnumerable<RFReferralSourceSummaryDataModel> GetReferralSourceSummary(DateTime fromDate, DateTime toDate, IEnumerable<int> referralSourceIds, SaleReportStatus status, decimal? amountFrom, decimal? amountTo, string idFrom, string idTo, string referenceFrom, string referenceTo, DateTime? promisedFrom, DateTime? promisedTo, IEnumerable<int> categoryIds, IEnumerable<int> employeeIds, IEnumerable<int> shippingMethodIds)
        {
            return Enumerable.Empty<RFReferralSourceSummaryDataModel>();
        }

        public static IEnumerable<RFSalesCustomerPaymentDataModel> GetSalesCustomerPaymentViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSalesCustomerPaymentDataModel>();
        }

        public static IEnumerable<RFSalesInvoiceTransactionsDataModel> GetSalesInvoiceListViewModels()
        {
            return Enumerable.Empty<RFSalesInvoiceTransactionsDataModel>();
        }

        public static IEnumerable<RFSalesInvoiceTransactionsDataModel> GetSalesInvoiceTransactionsViewModels(DateTime fromDate, DateTime toDate, int? sourceJournal)
        {
            return Enumerable.Empty<RFSalesInvoiceTransactionsDataModel>();
        }

        public static IEnumerable<RFSalesPersonAnalyseSalesDataModel> GetSalesPersonAnalyseSalesViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSalesPersonAnalyseSalesDataModel>();
        }

        public static IEnumerable<RFSalesPersonAnalyseSalesFYComparisonDataModel> GetSalesPersonAnalyseSalesFYComparisonViewModels(DateTime thisYearFromDate, DateTime thisYearToDate, DateTime selectedYearFromDate, DateTime selectedYearToDate)
        {
            return Enumerable.Empty<RFSalesPersonAnalyseSalesFYComparisonDataModel>();
        }

        public static IEnumerable<RFSalesPersonAnalyseSalesMultiPeriodDataModel> GetSalesPersonAnalyseSalesMultiPeriodViewModels(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFSalesPersonAnalyseSalesMultiPeriodDataModel>();
        }

        public static RFCompositeDataModel<RFSalesRegisterDetailDataModel> GetSalesRegisterDetailViewModels(DateTime fromDate, DateTime toDate)
        {
            return new RFCompositeDataModel<RFSalesRegisterDetailDataModel>();
        }

        public static IEnumerable<RFShippingMethodDataModel> GetShippingMethodList()
        {
            return Enumerable.Empty<RFShippingMethodDataModel>();
        }

        public static IEnumerable<RFToDoListOrdersDataModel> GetToDoListOrdersDataModels(DateTime asOfDate, BusinessEventOfType eventType)
        {
            return Enumerable.Empty<RFToDoListOrdersDataModel>();
        }

        public static IEnumerable<RFToDoListReceivablesDataModel> GetToDoListReceivablesDataModels(DateTime asOfDate)
        {
            return Enumerable.Empty<RFToDoListReceivablesDataModel>();
        }


        // Time billing

        public static IEnumerable<RFActivityLogBaseDataModel> GetActivityLogDetails(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetCustomerDetails(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetCustomerSummary(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetEmployeeDetails(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetEmployeeSummary(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetJobDetail(DateTime fromDate, DateTime toDate, IEnumerable<int> jobIds, SlipStatus slipStatus, ActivityType activityType)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetJobSummary(DateTime fromDate, DateTime toDate, IEnumerable<int> jobIds, SlipStatus slipStatus, ActivityType activityType, SubtotalBy subtotalBy)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetOtherTimeBillingReportsActivitiesList(ActivityType activityType)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetOtherTimeBillingReportsUnprocessedActivitySlips(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetProductivityDetails(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetProductivitySummary(RptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetRateExceptions(IRptTimeBillingFilters filters)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }

        public static IEnumerable<RFActivityLogBaseDataModel> GetTimeBillingSummary(DateTime fromDate, DateTime toDate)
        {
            return Enumerable.Empty<RFActivityLogBaseDataModel>();
        }


        // Transaction journals

        public static IEnumerable<RFTransactionJournalDataModel> GetTransactionJournalFilteredViewModels()
        {
            return Enumerable.Empty<RFTransactionJournalDataModel>();
        }

        public static IEnumerable<RFTransactionJournalDataModel> GetTransactionJournalViewModels(DateTime fromDate, DateTime toDate, int? sourceJournal, Period13Options period13Option, bool? disbursementOrPaymentStatus)
        {
            return Enumerable.Empty<RFTransactionJournalDataModel>();
        }

        public static IEnumerable<RFTransactionJournalSecurityAuditDataModel> GetTransactionJournalSecurityAuditViewModels(DateTime sessionFromDate, DateTime sessionToDate, DateTime transactionFromDate, DateTime transactionToDate, int? initialSource, SecurityAuditJournalTransactionOperationType operationType)
        {
            return Enumerable.Empty<RFTransactionJournalSecurityAuditDataModel>();
        }
    }
}
