// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases
{
    public interface IRFPurchasesBaseDataModel : IRFDataModel
    {
        int? CategoryId { get; set; }
        IRptCurrency Currency { get; set; }
        DateTime? DatePromised { get; set; }
        decimal PurchaseAmount { get; set; }
        string PurchaseNo { get; set; }
        int? ShippingMethodId { get; set; }
        RFCardDataModel Supplier { get; set; }
        int? SupplierId { get; set; }
        string SupplierInvNo { get; set; }
    }

    public class RFPayablesBaseDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string Identifiers { get; set; }
        public decimal TotalAmountDue { get; set; }
    }

    public class RFPayablesReconciliationBaseDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string Identifiers { get; set; }
        public decimal TotalAmountDue { get; set; }
    }

    public class RFAnalysePurchasesBaseDataModel : RFDataModel
    {
        public RFCardDataModel Card { get; set; }
        public IRptCurrency Currency { get; set; }
    }
}
