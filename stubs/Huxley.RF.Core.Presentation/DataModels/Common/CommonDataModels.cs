// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Common).
using System;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Common
{
    public class RFRecurringTransactionsDataModel : RFDataModel
    {
        public string AlertType { get; set; }
        public string CustomerName { get; set; }
        public string FrequencyText { get; set; }
        public DateTime? LastPosted { get; set; }
        public DateTime? NextDue { get; set; }
        public object RecurringSchedule { get; set; }
        public string Remaining { get; set; }
        public DateTime? StartDate { get; set; }
        public string SupplierName { get; set; }
        public TemplateType TemplateType { get; set; }
        public string TemplateTypeText { get; set; }
        public string TransactionName { get; set; }
    }

    public class RFCardHistoryDataModel : RFDataModel
    {
        public RFCardDataModel CardSummary { get; set; }
        public decimal[] Periods { get; set; }
    }

    public class RFCurrencyDataModel : RFDataModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal ExchangeRate { get; set; }
        public string Symbol { get; set; }
    }

    public class RFReferralSourceDataModel : RFDataModel
    {
        public string Description { get; set; }
    }

    public class RFShippingMethodDataModel : RFDataModel
    {
        public string Description { get; set; }
    }

    public class RFUserDataModel : RFDataModel
    {
        public string LastAccessShortDate { get; set; }
        public string UserName { get; set; }
    }

    public class RFCustomValuesDataModel : RFDataModel
    {
        public IRFCustomListDataModel CustomListDataModel { get; set; }
    }

    public class RFAddressDataModel : RFDataModel
    {
        public string Address { get; set; }
        public string ContactName { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string WebAddress { get; set; }
    }
}
