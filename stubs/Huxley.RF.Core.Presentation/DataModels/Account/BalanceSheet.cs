// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet).

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet
{
    public class RFBalanceSheetBaseDataModel : RFAccountBaseDataModel
    {
        public BalanceSheetType BalanceSheetType { get; set; }
        public bool HasBalance { get; set; }
        public string Identifier { get; set; }
        public string PaddedAccountName { get; set; }
        public int ParentId { get; set; }
        public bool ShowReportSubTotal { get; set; }
    }

    public class RFBalanceSheetBudgetAnalysisDataModel : RFBalanceSheetBaseDataModel
    {
        public decimal AmountDifference { get; set; }
        public decimal Balance { get; set; }
        public decimal Budgeted { get; set; }
        public string PercentageDifference { get; set; }
        public string ViewAmountDifference { get; set; }
        public string ViewBalance { get; set; }
        public string ViewBudgeted { get; set; }
        public string ViewPercentageDifference { get; set; }
    }

    public class RFBalanceSheetDataModel : RFBalanceSheetBaseDataModel
    {
        public decimal Balance { get; set; }
        public string Level1Balance { get; set; }
        public string Level2Balance { get; set; }
        public string Level3Balance { get; set; }
        public string Level4Balance { get; set; }
    }

    public class RFBalanceSheetLastYearAnalysisSummaryDataModel : RFBalanceSheetBaseDataModel
    {
        public decimal AmountDifference { get; set; }
        public decimal LastYearBalance { get; set; }
        public string PercentageDifference { get; set; }
        public decimal ThisYearBalance { get; set; }
        public string ViewAmountDifference { get; set; }
        public string ViewLastYearBalance { get; set; }
        public string ViewPercentageDifference { get; set; }
        public string ViewThisYearBalance { get; set; }
    }

    public class RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel : RFBalanceSheetMultiPeriodSpreadsheetDataModel
    {
        public decimal OpeningBalance { get; set; }
    }

    public class RFBalanceSheetMultiPeriodSpreadsheetDataModel : RFBalanceSheetBaseDataModel
    {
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

        public void Reset()
        {
            Period1 = Period2 = Period3 = Period4 = Period5 = Period6 = Period7 = Period8 = Period9 = Period10 = Period11 = Period12 = Period13 = null;
        }
    }

    public class RFBalanceSheetBudgetAnalysisSubTotalDataModel : RFBalanceSheetBudgetAnalysisDataModel, ISubTotal
    {
        public RFBalanceSheetBudgetAnalysisSubTotalDataModel(RFBalanceSheetBudgetAnalysisDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
        }
    }

    public class RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel : RFBalanceSheetLastYearAnalysisSummaryDataModel, ISubTotal
    {
        public RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel(RFBalanceSheetLastYearAnalysisSummaryDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
        }
    }

    public class RFBalanceSheetMultiPeriodBudgetSpreadsheetSubTotalModel : RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel, ISubTotal
    {
        public RFBalanceSheetMultiPeriodBudgetSpreadsheetSubTotalModel(RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
        }
    }

    public class RFBalanceSheetMultiPeriodSpreadsheetSubTotalModel : RFBalanceSheetMultiPeriodSpreadsheetDataModel, ISubTotal
    {
        public RFBalanceSheetMultiPeriodSpreadsheetSubTotalModel(RFBalanceSheetMultiPeriodSpreadsheetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
        }
    }

    public class RFBalanceSheetSubTotalModel : RFBalanceSheetDataModel, ISubTotal
    {
        public RFBalanceSheetSubTotalModel(RFBalanceSheetDataModel parent, string identifier, int level)
        {
            CopyFrom(parent);
            Identifier = identifier;
            Level = level;
        }
    }
}
