// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales).
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales
{
    public interface IRFSalesBaseDataModel : IRFDataModel
    {
        int? CategoryId { get; set; }
        DateTime? DatePromised { get; set; }
        string EventId { get; set; }
        int? ForeignCurrencyId { get; set; }
        string ReferenceForCard { get; set; }
        int? ReferralSourceId { get; set; }
        decimal SaleAmount { get; set; }
        int? ShippingMethodId { get; set; }
    }

    public class RFAnalyseSalesBaseDataModel : RFDataModel
    {
        public RFCardDataModel Card { get; set; }
        public int CurrencyId { get; set; }
        public decimal PercentTotalSales { get; set; }
        public decimal TotalSales { get; set; }
        public string ViewPercentTotalSales { get; set; }
    }

    public class RFActivityAnalyseSalesBaseDataModel : RFDataModel
    {
        public decimal TotalSales { get; set; }
    }

    public class RFItemAnalyseSalesBaseDataModel : RFDataModel
    {
    }

    public class RFReceivablesBaseDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string Identifiers { get; set; }
        public decimal TotalAmountDue { get; set; }
    }

    public class RFReceivablesReconciliationBaseDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string Identifiers { get; set; }
    }
}
