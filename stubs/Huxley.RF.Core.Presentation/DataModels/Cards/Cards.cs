// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards).
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using CardType = VALNEVIK.Huxley.API.Entities.CardType;
using IRptCurrency = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCurrency;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards
{
    public class RFCardDataModel : RFDataModel
    {
        public string CardID { get; set; }
        public int CardId { get; set; }
        public string CardIdentifier { get; set; }
        public string CardName { get; set; }
        public CardType CrdType { get; set; }
        public string CrdTypeActualValue { get; set; }
        public decimal CurrentBalance { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomListValue1 { get; set; }
        public string CustomListValue2 { get; set; }
        public string CustomListValue3 { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string Identifier { get; set; }
        public string Notes { get; set; }
        public string Phone { get; set; }
        public string Postcode { get; set; }
        public string StatusText { get; set; }
        public CardType Type { get; set; }

        /// <summary>Every card type but None (no card type) with its display text; the stand-in uses the value's name.</summary>
        public static Dictionary<CardType, string> GetLocalisedCardType()
        {
            return Enum.GetValues(typeof(CardType)).Cast<CardType>().Where(t => t != CardType.None).ToDictionary(t => t, t => t.ToString());
        }
    }

    public class RFCardFilterDataModel : RFDataModel
    {
        public string CardID { get; set; }
        public string CardName { get; set; }
        public decimal CurrentBalance { get; set; }
        public string Identifier { get; set; }
        public string TypeName { get; set; }
    }

    public class RFCardIdentifierDataModel : RFDataModel
    {
        public string Description { get; set; }
        public string Identifier { get; set; }
    }

    public class RFCardDetailDataModel : RFCardDataModel
    {
        public string CustomFieldCaption1 { get; set; }
        public string CustomFieldCaption2 { get; set; }
        public string CustomFieldCaption3 { get; set; }
        public string CustomValueCaption1 { get; set; }
        public string CustomValueCaption2 { get; set; }
        public string CustomValueCaption3 { get; set; }
    }

    public class RFCardAddressesDataModel : RFDataModel
    {
        public RFAddressDataModel Address1 { get; set; }
        public RFAddressDataModel Address2 { get; set; }
        public RFAddressDataModel Address3 { get; set; }
        public RFAddressDataModel Address4 { get; set; }
        public RFAddressDataModel Address5 { get; set; }
        public string CardIdentifier { get; set; }
        public string CardName { get; set; }
        public CardType CrdType { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int? ForeignCurrencyId { get; set; }
    }

    public class RFCardContactLogDataModel : RFDataModel
    {
        public string AccountHeaderOtherSortField { get; set; }
        public string AccountHeaderPrimarySortField { get; set; }
        public string AccountHeaderSecondarySortField { get; set; }
        public RFCardDataModel Card { get; set; }
        public int CardRecID { get; set; }
        public string Contact { get; set; }
        public DateTime ContactDate { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string Identifier { get; set; }
        public string Notes { get; set; }
        public string Phone1 { get; set; }
        public DateTime? RecontactDate { get; set; }
        public string Time { get; set; }
        public int Times { get; set; }
    }

    public class RFCardTransactionsDataModel : RFDataModel
    {
        public RFAddressDataModel Address1 { get; set; }
        public RFAddressDataModel Address2 { get; set; }
        public RFAddressDataModel Address3 { get; set; }
        public RFAddressDataModel Address4 { get; set; }
        public RFAddressDataModel Address5 { get; set; }
        public string AmountPaidString { get; set; }
        public decimal AmountValue { get; set; }
        public string BalanceString { get; set; }
        public int BusEventId { get; set; }
        public IRptCurrency CardCurrency { get; set; }
        public int CardRecId { get; set; }
        public RFCardTransactionsGroupDataModel CardTransactionsHeaderGroup { get; set; }
        public int CategoryId { get; set; }
        public decimal? Credit { get; set; }
        public string CreditLimitString { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal? Debit { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string FormattedAccountNumber { get; set; }
        public string Identifier { get; set; }
        public bool Is13Period { get; set; }
        public int JournalType { get; set; }
        public int LineNumber { get; set; }
        public string Memo { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string SalespersonName { get; set; }
        public DateTime SessionDate { get; set; }
        public string Source { get; set; }
        public string Terms { get; set; }
        public string TheirInvPONo { get; set; }
    }

    public class RFCardTransactionsGroupDataModel : RFDataModel
    {
        public string CardName { get; set; }
    }

    public class RFGISCardDataModel : RFCardDataModel
    {
    }

    public class RFToDoListOverdueContactsDataModel : RFDataModel
    {
        public string Address1Email { get; set; }
        public string Address1Fax { get; set; }
        public string Address1Phone1 { get; set; }
        public string Address1Phone2 { get; set; }
        public string Address1Phone3 { get; set; }
        public string Address2Email { get; set; }
        public string Address2Fax { get; set; }
        public string Address2Phone1 { get; set; }
        public string Address2Phone2 { get; set; }
        public string Address2Phone3 { get; set; }
        public string Address3Email { get; set; }
        public string Address3Fax { get; set; }
        public string Address3Phone1 { get; set; }
        public string Address3Phone2 { get; set; }
        public string Address3Phone3 { get; set; }
        public string Address4Email { get; set; }
        public string Address4Fax { get; set; }
        public string Address4Phone1 { get; set; }
        public string Address4Phone2 { get; set; }
        public string Address4Phone3 { get; set; }
        public string Address5Email { get; set; }
        public string Address5Fax { get; set; }
        public string Address5Phone1 { get; set; }
        public string Address5Phone2 { get; set; }
        public string Address5Phone3 { get; set; }
        public string CardName { get; set; }
        public int CardRecID { get; set; }
        public string CardType { get; set; }
        public string Contact { get; set; }
        public DateTime? ContactDate { get; set; }
        public DateTime? RecontactDate { get; set; }
    }

    public class RFToDoListNotesFooter : RFDataModel
    {
        public int CardRecID { get; set; }
    }
}
