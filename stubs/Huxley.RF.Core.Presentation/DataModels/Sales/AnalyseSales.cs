// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using IRptCurrency = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCurrency;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales
{
    public class RFCustomerAnalyseSalesDataModel : RFAnalyseSalesBaseDataModel
    {
        public string ABNNumber { get; set; }
        public string CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CustomerTerms { get; set; }
        public string SalePersonName { get; set; }
        public string TaxIdNumber { get; set; }
        public string ViewABNBranch { get; set; }
        public string ViewCreditLimit { get; set; }
        public string ViewCurrency { get; set; }
        public string ViewTotalSales { get; set; }
    }

    public class RFCustomerAnalyseSalesFYComparisonDataModel : RFAnalyseSalesBaseDataModel
    {
        public decimal AmountDifferent { get; set; }
        public string CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public decimal SelectedYearTotalSales { get; set; }
        public string ViewAmountDifferent { get; set; }
        public string ViewAverageDaysToPay { get; set; }
        public string ViewHighestBalance { get; set; }
        public string ViewHighestSalesAmount { get; set; }
        public string ViewLastPaymentDate { get; set; }
        public string ViewLastSalesDate { get; set; }
        public string ViewPercentDifferent { get; set; }
        public string ViewSelectedYearTotalSales { get; set; }
        public string ViewTotalSales { get; set; }
    }

    public class RFCustomerAnalyseSalesMultiPeriodDataModel : RFAnalyseSalesBaseDataModel
    {
        public IRptCurrency Currency { get; set; }
        public decimal[] Periods { get; set; }
    }

    public class RFSalesPersonAnalyseSalesDataModel : RFAnalyseSalesBaseDataModel
    {
        public string CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public string Notes { get; set; }
        public string ViewBillingRate { get; set; }
        public string ViewCostPerHour { get; set; }
        public string ViewTotalSales { get; set; }
    }

    public class RFSalesPersonAnalyseSalesFYComparisonDataModel : RFAnalyseSalesBaseDataModel
    {
        public decimal AmountDifferent { get; set; }
        public string CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public decimal SelectedYearTotalSales { get; set; }
        public string ViewAmountDifferent { get; set; }
        public string ViewPercentDifferent { get; set; }
        public string ViewSelectedYearTotalSales { get; set; }
        public string ViewTotalSales { get; set; }
    }

    public class RFSalesPersonAnalyseSalesMultiPeriodDataModel : RFAnalyseSalesBaseDataModel
    {
        public IRptCurrency Currency { get; set; }
        public decimal[] Periods { get; set; }
    }

    public class RFActivityAnalyseSalesDataModel : RFActivityAnalyseSalesBaseDataModel
    {
        public RFActivityDataModel ActivitySummary { get; set; }
        public decimal CostOfSales { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal UnitsBillded { get; set; }
        public string ViewActivityRate { get; set; }
        public string ViewPercentMargin { get; set; }
    }

    public class RFActivityAnalyseSalesFYComparisonDataModel : RFActivityAnalyseSalesBaseDataModel
    {
        public RFActivityDataModel ActivitySummary { get; set; }
        public decimal AmountDifferent { get; set; }
        public string BlankValue { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal GrossProfitDifferent { get; set; }
        public decimal SelectedYearGrossProfit { get; set; }
        public decimal SelectedYearTotalSales { get; set; }
        public decimal SelectedYearTotalUnits { get; set; }
        public decimal TotalUnits { get; set; }
        public decimal TotalUnitsDifferent { get; set; }
        public string ViewPercentMargin { get; set; }
        public string ViewPercentMarginDifferent { get; set; }
        public string ViewSelectedYearPercentMargin { get; set; }
    }

    public class RFActivityAnalyseSalesMultiPeriodDataModel : RFActivityAnalyseSalesBaseDataModel
    {
        public RFActivityDataModel ActivitySummary { get; set; }
        public decimal CostOfSalesPeriod1 { get; set; }
        public decimal CostOfSalesPeriod10 { get; set; }
        public decimal CostOfSalesPeriod11 { get; set; }
        public decimal CostOfSalesPeriod12 { get; set; }
        public decimal CostOfSalesPeriod2 { get; set; }
        public decimal CostOfSalesPeriod3 { get; set; }
        public decimal CostOfSalesPeriod4 { get; set; }
        public decimal CostOfSalesPeriod5 { get; set; }
        public decimal CostOfSalesPeriod6 { get; set; }
        public decimal CostOfSalesPeriod7 { get; set; }
        public decimal CostOfSalesPeriod8 { get; set; }
        public decimal CostOfSalesPeriod9 { get; set; }
        public decimal[] CostOfSalesPeriods { get; set; }
        public decimal SalesPeriod1 { get; set; }
        public decimal SalesPeriod10 { get; set; }
        public decimal SalesPeriod11 { get; set; }
        public decimal SalesPeriod12 { get; set; }
        public decimal SalesPeriod2 { get; set; }
        public decimal SalesPeriod3 { get; set; }
        public decimal SalesPeriod4 { get; set; }
        public decimal SalesPeriod5 { get; set; }
        public decimal SalesPeriod6 { get; set; }
        public decimal SalesPeriod7 { get; set; }
        public decimal SalesPeriod8 { get; set; }
        public decimal SalesPeriod9 { get; set; }
        public decimal[] SalesPeriods { get; set; }
        public decimal SoldUnitsPeriod1 { get; set; }
        public decimal SoldUnitsPeriod10 { get; set; }
        public decimal SoldUnitsPeriod11 { get; set; }
        public decimal SoldUnitsPeriod12 { get; set; }
        public decimal SoldUnitsPeriod2 { get; set; }
        public decimal SoldUnitsPeriod3 { get; set; }
        public decimal SoldUnitsPeriod4 { get; set; }
        public decimal SoldUnitsPeriod5 { get; set; }
        public decimal SoldUnitsPeriod6 { get; set; }
        public decimal SoldUnitsPeriod7 { get; set; }
        public decimal SoldUnitsPeriod8 { get; set; }
        public decimal SoldUnitsPeriod9 { get; set; }
        public decimal[] SoldUnitsPeriods { get; set; }
        public decimal TotalCostOfSales { get; set; }
        public decimal TotalSoldUnits { get; set; }
        public string ViewPeriod1 { get; set; }
        public string ViewPeriod10 { get; set; }
        public string ViewPeriod11 { get; set; }
        public string ViewPeriod12 { get; set; }
        public string ViewPeriod2 { get; set; }
        public string ViewPeriod3 { get; set; }
        public string ViewPeriod4 { get; set; }
        public string ViewPeriod5 { get; set; }
        public string ViewPeriod6 { get; set; }
        public string ViewPeriod7 { get; set; }
        public string ViewPeriod8 { get; set; }
        public string ViewPeriod9 { get; set; }
        public string ViewTotal { get; set; }
    }

    public class RFItemAnalyseSalesDataModel : RFItemAnalyseSalesBaseDataModel
    {
        public decimal CostOfSales { get; set; }
        public decimal GrossProfit { get; set; }
        public RFItemSummaryDataModel ItemDetail { get; set; }
        public RFItemSummaryDataModel ItemSummary { get; set; }
        public decimal TotalSales { get; set; }
        public string ViewBaseSellingPrice { get; set; }
        public string ViewPercentMargin { get; set; }
        public string ViewStandardCost { get; set; }
    }

    public class RFItemAnalyseSalesFYComparisonDataModel : RFItemAnalyseSalesBaseDataModel
    {
        public decimal AmountDifferent { get; set; }
        public string BlankValue { get; set; }
        public decimal CostOfSales { get; set; }
        public decimal CostOfSalesDifferent { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal GrossProfitDifferent { get; set; }
        public RFItemSummaryDataModel ItemSummary { get; set; }
        public decimal SelectedYearCostOfSales { get; set; }
        public decimal SelectedYearGrossProfit { get; set; }
        public decimal SelectedYearTotalSales { get; set; }
        public decimal SelectedYearTotalUnits { get; set; }
        public decimal TotalSales { get; set; }
        public decimal TotalUnits { get; set; }
        public decimal TotalUnitsDifferent { get; set; }
        public string ViewPercentMargin { get; set; }
        public string ViewPercentMarginDifferent { get; set; }
        public string ViewSelectedYearPercentMargin { get; set; }
    }

    public class RFItemAnalyseSalesMultiPeriodDataModel : RFItemAnalyseSalesBaseDataModel
    {
        public decimal CostOfSalesPeriod1 { get; set; }
        public decimal CostOfSalesPeriod10 { get; set; }
        public decimal CostOfSalesPeriod11 { get; set; }
        public decimal CostOfSalesPeriod12 { get; set; }
        public decimal CostOfSalesPeriod2 { get; set; }
        public decimal CostOfSalesPeriod3 { get; set; }
        public decimal CostOfSalesPeriod4 { get; set; }
        public decimal CostOfSalesPeriod5 { get; set; }
        public decimal CostOfSalesPeriod6 { get; set; }
        public decimal CostOfSalesPeriod7 { get; set; }
        public decimal CostOfSalesPeriod8 { get; set; }
        public decimal CostOfSalesPeriod9 { get; set; }
        public decimal[] CostOfSalesPeriods { get; set; }
        public RFItemSummaryDataModel ItemSummary { get; set; }
        public decimal SalesPeriod1 { get; set; }
        public decimal SalesPeriod10 { get; set; }
        public decimal SalesPeriod11 { get; set; }
        public decimal SalesPeriod12 { get; set; }
        public decimal SalesPeriod2 { get; set; }
        public decimal SalesPeriod3 { get; set; }
        public decimal SalesPeriod4 { get; set; }
        public decimal SalesPeriod5 { get; set; }
        public decimal SalesPeriod6 { get; set; }
        public decimal SalesPeriod7 { get; set; }
        public decimal SalesPeriod8 { get; set; }
        public decimal SalesPeriod9 { get; set; }
        public decimal[] SalesPeriods { get; set; }
        public decimal SoldUnitsPeriod1 { get; set; }
        public decimal SoldUnitsPeriod10 { get; set; }
        public decimal SoldUnitsPeriod11 { get; set; }
        public decimal SoldUnitsPeriod12 { get; set; }
        public decimal SoldUnitsPeriod2 { get; set; }
        public decimal SoldUnitsPeriod3 { get; set; }
        public decimal SoldUnitsPeriod4 { get; set; }
        public decimal SoldUnitsPeriod5 { get; set; }
        public decimal SoldUnitsPeriod6 { get; set; }
        public decimal SoldUnitsPeriod7 { get; set; }
        public decimal SoldUnitsPeriod8 { get; set; }
        public decimal SoldUnitsPeriod9 { get; set; }
        public decimal[] SoldUnitsPeriods { get; set; }
        public decimal TotalCostOfSales { get; set; }
        public decimal TotalSales { get; set; }
        public decimal TotalSoldUnits { get; set; }
        public string ViewPeriod1 { get; set; }
        public string ViewPeriod10 { get; set; }
        public string ViewPeriod11 { get; set; }
        public string ViewPeriod12 { get; set; }
        public string ViewPeriod2 { get; set; }
        public string ViewPeriod3 { get; set; }
        public string ViewPeriod4 { get; set; }
        public string ViewPeriod5 { get; set; }
        public string ViewPeriod6 { get; set; }
        public string ViewPeriod7 { get; set; }
        public string ViewPeriod8 { get; set; }
        public string ViewPeriod9 { get; set; }
        public string ViewTotal { get; set; }
    }
}
