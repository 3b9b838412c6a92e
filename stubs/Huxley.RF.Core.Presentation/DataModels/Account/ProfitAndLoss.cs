// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss).
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss
{
    public class RFProfitAndLossAccrualCompositeDataModel : RFDataModel
    {
        public IEnumerable<RFProfitAndLossAccrualDataModel> Accruals { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal NetProfit { get; set; }
        public decimal OperatingProfit { get; set; }
        public IEnumerable<RFProfitSplitAccountDataModel> ProfitSplitAccounts { get; set; }
    }

    public class RFProfitSplitAccountDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public int AccountRecordId { get; set; }
        public decimal CurrentBalance { get; set; }
        public string Identifier { get; set; }
        public int? ParentAccountRecordId { get; set; }
    }

    public class RFProfitAndLossBaseDataModel : RFAccountBaseDataModel
    {
        public static readonly IDictionary<AccountType, ProfitAndLossType> ProfitAndLossMap = new Dictionary<AccountType, ProfitAndLossType>();

        public int? ChildLevel { get; set; }
        public bool HasBalance { get; set; }
        public string Identifier { get; set; }
        public bool IsSubTotal { get; set; }
        public bool IsZeroBalance { get; set; }
        public int? ParentId { get; set; }
        public ProfitAndLossType ProfitAndLossType { get; set; }
        public bool ShowReportSubTotal { get; set; }
        public SubAccountType SubType { get; set; }
    }

    public class RFProfitAndLossAccrualDataModel : RFProfitAndLossBaseDataModel
    {
        public decimal Balance { get; set; }
        public bool IsRawMaterialAccount { get; set; }
        public string Level1Balance { get; set; }
        public string Level2Balance { get; set; }
        public string Level3Balance { get; set; }
        public string Level4Balance { get; set; }
        public string PaddedAccountName { get; set; }
        public string PaddedAccountNumber { get; set; }

        public RFProfitAndLossAccrualDataModel()
        {
        }

        public RFProfitAndLossAccrualDataModel(RptProfitAndLossAccrual accrual)
        {
            Id = accrual.Id;
            ParentId = accrual.ParentId;
            Identifier = accrual.Identifier;
            AccountName = accrual.AccountName;
            AccountType = accrual.AccountType;
            SubType = accrual.SubType;
            Level = accrual.Level;
            IsHeader = accrual.IsHeader;
            ShowReportSubTotal = accrual.ShowReportSubTotal;
            Balance = accrual.Balance.GetValueOrDefault();
        }
    }

    public class RFProfitAndLossBudgetDataModel : RFProfitAndLossBaseDataModel
    {
        public decimal AmountDifference { get; set; }
        public decimal Budgeted { get; set; }
        public string PaddedAccountName { get; set; }
        public string PercentageDifference { get; set; }
        public decimal SelectedPeriodBalance { get; set; }
        public string ViewAmountDifference { get; set; }
        public string ViewBudgeted { get; set; }
        public string ViewPercentageDifference { get; set; }
        public string ViewSelectedPeriodBalance { get; set; }
    }

    public class RFProfitAndLossLastYearAnalysisDataModel : RFProfitAndLossBaseDataModel
    {
        public decimal CurrentYearBalance { get; set; }
        public decimal DifferenceAmount { get; set; }
        public string DifferencePercentage { get; set; }
        public decimal LastYearBalance { get; set; }
        public string PaddedAccountName { get; set; }
        public string ViewCurrentYearBalance { get; set; }
        public string ViewDifferenceAmount { get; set; }
        public string ViewDifferencePercentage { get; set; }
        public string ViewLastYearBalance { get; set; }
    }

    public class RFProfitAndLossLastYearDataModel : RFProfitAndLossBaseDataModel
    {
        public decimal CurrentYearBalance { get; set; }
        public decimal LastYearBalance { get; set; }
        public string PaddedAccountName { get; set; }
        public string ViewCurrentYearBalance { get; set; }
        public string ViewCurrentYearPercentageOfSales { get; set; }
        public string ViewLastYearBalance { get; set; }
        public string ViewLastYearPercentageOfSales { get; set; }
    }

    public class RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel : RFProfitAndLossMultiPeriodSpreadsheetDataModel
    {
    }

    public class RFProfitAndLossMultiPeriodSpreadsheetDataModel : RFProfitAndLossBaseDataModel
    {
        public bool HasBalanceValue { get; set; }
        public string PaddedAccountName { get; set; }
        public string Period1 { get; set; }
        public string Period10 { get; set; }
        public string Period11 { get; set; }
        public string Period12 { get; set; }
        public string Period13 { get; set; }
        public string Period2 { get; set; }
        public string Period3 { get; set; }
        public string Period4 { get; set; }
        public string Period5 { get; set; }
        public string Period6 { get; set; }
        public string Period7 { get; set; }
        public string Period8 { get; set; }
        public string Period9 { get; set; }
        public decimal[] Periods { get; set; }
        public decimal Total { get; set; }
        public string TotalText { get; set; }

        public void Reset()
        {
            Period1 = Period2 = Period3 = Period4 = Period5 = Period6 = Period7 = Period8 = Period9 = Period10 = Period11 = Period12 = Period13 = TotalText = null;
        }
    }

    public class RFProfitAndLossPercentSalesAnalysisDataModel : RFProfitAndLossBaseDataModel
    {
        public decimal Budgeted { get; set; }
        public decimal LastYearBalance { get; set; }
        public string PaddedAccountName { get; set; }
        public decimal SelectedPeriodBalance { get; set; }
        public string ViewBudgetedPercentage { get; set; }
        public string ViewLastYearPercentage { get; set; }
        public string ViewLastYearYearDifferencePercentage { get; set; }
        public string ViewSelectedPeriodPercentage { get; set; }
        public string ViewThisYearDifferencePercentage { get; set; }
    }

    public class RFProfitAndLossYearToDateDataModel : RFProfitAndLossBaseDataModel
    {
        public string PaddedAccountName { get; set; }
        public decimal SelectedPeriodBalance { get; set; }
        public string ViewSelectedPeriodBalance { get; set; }
        public string ViewSelectedPeriodPercentageOfSales { get; set; }
        public string ViewYearToDateBalance { get; set; }
        public string ViewYearToDatePercentageOfSales { get; set; }
        public decimal YearToDateBalance { get; set; }
    }

    public class RFProfitAndLossAccrualSubTotalModel : RFProfitAndLossAccrualDataModel, ISubTotal
    {
        public RFProfitAndLossAccrualSubTotalModel(RFProfitAndLossAccrualDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossBudgetSubTotalModel : RFProfitAndLossBudgetDataModel, ISubTotal
    {
        public RFProfitAndLossBudgetSubTotalModel(RFProfitAndLossBudgetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossLastYearAnalysisSubTotalModel : RFProfitAndLossLastYearAnalysisDataModel, ISubTotal
    {
        public RFProfitAndLossLastYearAnalysisSubTotalModel(RFProfitAndLossLastYearAnalysisDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossLastYearSubTotalModel : RFProfitAndLossLastYearDataModel, ISubTotal
    {
        public RFProfitAndLossLastYearSubTotalModel(RFProfitAndLossLastYearDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossMultiPeriodBudgetSpreadsheetSubTotalModel : RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel, ISubTotal
    {
        public RFProfitAndLossMultiPeriodBudgetSpreadsheetSubTotalModel(RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossMultiPeriodSpreadsheetSubTotalModel : RFProfitAndLossMultiPeriodSpreadsheetDataModel, ISubTotal
    {
        public RFProfitAndLossMultiPeriodSpreadsheetSubTotalModel(RFProfitAndLossMultiPeriodSpreadsheetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossPercentSalesAnalysisSubTotalModel : RFProfitAndLossPercentSalesAnalysisDataModel, ISubTotal
    {
        public RFProfitAndLossPercentSalesAnalysisSubTotalModel(RFProfitAndLossPercentSalesAnalysisDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }

    public class RFProfitAndLossYearToDateSubTotalModel : RFProfitAndLossYearToDateDataModel, ISubTotal
    {
        public RFProfitAndLossYearToDateSubTotalModel(RFProfitAndLossYearToDateDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
            IsSubTotal = true;
        }
    }
}
