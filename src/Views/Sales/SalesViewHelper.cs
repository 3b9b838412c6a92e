/*
 * Decides which cells of the receivables ageing reports can be drilled into and, for such a cell,
 * opens the matching window. Both entry points first cut a dotted column path down to its last
 * segment and then match it against fixed column names. The check method uses the record's detail
 * or summary form to require a value before it enables a cell. The drilldown method sends each
 * column to a business event view, a receivable analysis command, a receive-money window, or a
 * customer card window opened on a chosen tab.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Holds only static methods and no state, so callers use it without an instance.
    /// </summary>
    public class SalesViewHelper
    {
        /// <summary>
        /// Returns true when the named cell on this record should act as a drilldown link. The name
        /// is checked in three passes: first columns valid on any receivables record, then
        /// detail-only columns when the record is an ageing detail row, then summary columns. A
        /// name found in none of them yields false.
        /// </summary>
        public static bool CheckReceivablesCellDrilldownEnable(string columnName, RFReceivablesBaseDataModel dataModel)
        {
            // Each cast yields null when dataModel is not of that type, and the blocks below test
            // these results for null.
            var reportDetailRecord = dataModel as RFReceivablesAgeingDetailDataModel;
            var summaryRecord = dataModel as RFReceivablesAgeingSummaryDataModel;
            // Keeps only the part after the last dot, so "Summary.CustomerSince" becomes
            // "CustomerSince". A name with no dots comes back whole, and a trailing dot gives an
            // empty segment, which leaves the original name in place.
            var columnFieldName = columnName.Split('.').LastOrDefault();
            if (string.IsNullOrEmpty(columnFieldName) == false)
            {
                columnName = columnFieldName;
            }

            // These columns apply to every receivables record: the listed ones are always enabled,
            // and the custom lists only when they hold text.
            switch (columnName)
            {
                case "Invoice":
                case "Date":
                case "BalanceDueDetailString":
                case "BalanceDueString":
                case "PaidToDateString":
                case "OriginalAmountString":
                case "TotalAmountDueString":
                case "Period1String":
                case "Period2String":
                case "Period3String":
                case "Period4String":
                case "CardName":
                case "VolumeDiscount":
                case "AvgDaysToPay":
                    return true;
                case "CustomList1":
                    return string.IsNullOrEmpty(dataModel.CustomList1) == false;
                case "CustomList2":
                    return string.IsNullOrEmpty(dataModel.CustomList2) == false;
                case "CustomList3":
                    return string.IsNullOrEmpty(dataModel.CustomList3) == false;
            }

            // A detail-row name not matched here falls through to the summary switch rather than
            // returning.
            if (reportDetailRecord != null)
            {
                // Replaces the summary cast with the detail row's own Summary, so summary columns
                // shown on a detail row are judged by that summary's values. If Summary is null,
                // the summary switch is skipped and the method returns false.
                summaryRecord = reportDetailRecord.Summary;
                switch (columnName)
                {
                    case "Period1DetailString":
                        return reportDetailRecord.Period1Detail != 0;
                    case "Period2DetailString":
                        return reportDetailRecord.Period2Detail != 0;
                    case "Period3DetailString":
                        return reportDetailRecord.Period3Detail != 0;
                    case "Period4DetailString":
                        return reportDetailRecord.Period4Detail != 0;
                    case "PromisedDate":
                        return reportDetailRecord.PromisedDate.HasValue;
                    case "ReferenceForCard":
                        return string.IsNullOrEmpty(reportDetailRecord.ReferenceForCard) == false;
                    case "FormattedDueDate":
                        return string.IsNullOrEmpty(reportDetailRecord.FormattedDueDate) == false;
                    case "InvoiceTerms":
                        return string.IsNullOrEmpty(reportDetailRecord.InvoiceTerms) == false;
                    case "Category":
                        return string.IsNullOrEmpty(reportDetailRecord.Category) == false;
                    case "Salesperson":
                        return string.IsNullOrEmpty(reportDetailRecord.Salesperson) == false;
                }
            }

            // Summary columns are enabled only when their date or text holds a value, and any name
            // still unmatched returns false through the default case.
            if (summaryRecord != null)
            {
                switch (columnName)
                {
                    case "CustomerSince":
                        return summaryRecord.CustomerSince.HasValue;
                    case "LastSaleDate":
                        return summaryRecord.LastSaleDate.HasValue;
                    case "LastPaymentDate":
                        return summaryRecord.LastPaymentDate.HasValue;
                    case "CardIdentifier":
                        return String.IsNullOrEmpty(summaryRecord.CardIdentifier) == false;
                    case "CustomField1":
                        return String.IsNullOrEmpty(summaryRecord.CustomField1) == false;
                    case "CustomField2":
                        return String.IsNullOrEmpty(summaryRecord.CustomField2) == false;
                    case "CustomField3":
                        return String.IsNullOrEmpty(summaryRecord.CustomField3) == false;
                    case "Address1Contact":
                        return String.IsNullOrEmpty(summaryRecord.Address1Contact) == false;
                    case "Address1Phone1":
                        return String.IsNullOrEmpty(summaryRecord.Address1Phone1) == false;
                    case "Address1Address":
                        return String.IsNullOrEmpty(summaryRecord.Address1Address) == false;
                    case "Address1Email":
                        return String.IsNullOrEmpty(summaryRecord.Address1Email) == false;
                    case "Address2Contact":
                        return String.IsNullOrEmpty(summaryRecord.Address2Contact) == false;
                    case "Address2Phone1":
                        return String.IsNullOrEmpty(summaryRecord.Address2Phone1) == false;
                    case "Address2Address":
                        return String.IsNullOrEmpty(summaryRecord.Address2Address) == false;
                    case "Address2Email":
                        return String.IsNullOrEmpty(summaryRecord.Address2Email) == false;
                    case "TaxIdNumber":
                        return String.IsNullOrEmpty(summaryRecord.TaxIdNumber) == false;
                    case "HighestInvoiceAmountString":
                        return String.IsNullOrEmpty(summaryRecord.HighestInvoiceAmountString) == false;
                    case "HighestReceivablesBalanceString":
                        return String.IsNullOrEmpty(summaryRecord.HighestReceivablesBalanceString) == false;
                    case "LastSaleIdentifier":
                        return String.IsNullOrEmpty(summaryRecord.LastSaleIdentifier) == false;
                    case "LastPaymentIdentifier":
                        return String.IsNullOrEmpty(summaryRecord.LastPaymentIdentifier) == false;
                    default:
                        return false;
                }
            }

            // Reached only when neither a summary nor a detail row's summary is available.
            return false;
        }

        /// <summary>
        /// Behaves as the overload below with asOfDate passed as null.
        /// </summary>
        public static void OnReceivablesReportDrilldown(string columnName, RFReceivablesBaseDataModel dataRecord)
        {
            OnReceivablesReportDrilldown(columnName, dataRecord, null);
        }

        /// <summary>
        /// Opens the view for the clicked cell. The starting defaults target the customer card form
        /// on its Profile tab for the record's CardId. Each case either keeps these defaults,
        /// replaces the tab, or goes to a different view. Column names are reduced the same way as
        /// in CheckReceivablesCellDrilldownEnable, so callers can pass dotted paths.
        /// </summary>
        public static void OnReceivablesReportDrilldown(string columnName, RFReceivablesBaseDataModel dataRecord, DateTime? asOfDate)
        {
            var reportDetailRecord = dataRecord as RFReceivablesAgeingDetailDataModel;
            // For a detail row the summary comes from its Summary property; dataRecord itself is
            // tried as a summary only if that is null or the record is not a detail row.
            var summaryRecord = reportDetailRecord?.Summary ?? dataRecord as RFReceivablesAgeingSummaryDataModel;
            var uiViewType = Huxley.UI.API.Base.UIViewType.ContactCustomForm;
            object[] filterValues = new object[] { Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.Profile };
            // Every ShowUIWindow call below passes the record's runtime type as the card type.
            var cardType = dataRecord.GetType();
            var cardId = dataRecord.CardId;
            var searchFilter = new global::VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter();
            var columnFieldName = columnName.Split('.').LastOrDefault();
            if (string.IsNullOrEmpty(columnFieldName) == false)
            {
                columnName = columnFieldName;
            }
            switch (columnName)
            {
                // Last sale and last payment open the business event stored on the summary. With
                // no summary or no event id, nothing opens.
                case "LastSaleIdentifier":
                    if (summaryRecord != null && summaryRecord.LastSaleEventId.HasValue)
                    {
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(summaryRecord.LastSaleEventId.Value);
                    }
                    break;
                case "LastPaymentIdentifier":
                    if (summaryRecord != null && summaryRecord.LastPaymentEventId.HasValue)
                    {
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(summaryRecord.LastPaymentEventId.Value);
                    }
                    break;
                // Invoice-level columns open the business event whose id is the record's own Id.
                case "Invoice":
                case "Date":
                case "OriginalAmountString":
                case "PaidToDateString":
                case "FormattedDueDate":
                case "ReferenceForCard":
                case "PromisedDate":
                case "InvoiceTerms":
                case "Category":
                case "Salesperson":
                case "BalanceDueDetailString":
                case "Period1DetailString":
                case "Period2DetailString":
                case "Period3DetailString":
                case "Period4DetailString":
                    App.RFDataViewModelFactory.ShowBusinessEventUIView(dataRecord.Id);
                    break;
                // Totals and period buckets run the receivable analysis command for the record's
                // Id instead of opening a card window.
                case "TotalAmountDueString":
                case "Period1String":
                case "Period2String":
                case "Period3String":
                case "Period4String":

                    var command = new Commands.ShowReceivableAnalysisWindowCommand(dataRecord.Id);
                    command.Execute();

                    break;
                // cardId is overwritten with the record's Id and checked with
                // CheckAvailableBusinessEvent. If that returns null, the method returns without
                // opening anything. Otherwise it opens the receive money window with a
                // find-transactions filter for amounts the customer received against that invoice.
                case "BalanceDueString":
                    cardId = dataRecord.Id;
                    var invoiceSale = RFDataViewModelFactory.CheckAvailableBusinessEvent(cardId);
                    if (invoiceSale == null)
                        return;

                    uiViewType = Huxley.UI.API.Base.UIViewType.BankingReceiveMoney;
                    searchFilter.InvoiceID = dataRecord.Id;
                    filterValues = new object[] { searchFilter, global::VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.AmountReceivedByCustomer };
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, cardType, cardId, Huxley.UI.API.Base.EditMode.Edit, filterValues);
                    break;
                // Custom fields and custom lists open the customer card on its General tab.
                case "CustomField1":
                case "CustomField2":
                case "CustomField3":
                case "CustomList1":
                case "CustomList2":
                case "CustomList3":
                    filterValues = new object[] { Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.General };
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, cardType, cardId, Huxley.UI.API.Base.EditMode.Edit, filterValues);
                    break;
                // These columns open the customer card on its Payments tab.
                case "TaxIdNumber":
                case "CustomerTerms":
                case "VolumeDiscount":
                    filterValues = new object[] { Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.Payments };
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, cardType, cardId, Huxley.UI.API.Base.EditMode.Edit, filterValues);
                    break;
                // Sales history columns open the customer card on its Sales tab.
                case "LastSaleDate":
                case "AvgDaysToPay":
                case "CustomerSince":
                case "HighestInvoiceAmountString":
                case "HighestReceivablesBalanceString":
                case "LastPaymentDate":
                    filterValues = new object[] { Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.Sales };
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, cardType, cardId, Huxley.UI.API.Base.EditMode.Edit, filterValues);
                    break;
                // Any other column, including names the enable check does not list, opens the
                // customer card on the Profile tab from the defaults.
                default:
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, cardType, cardId, Huxley.UI.API.Base.EditMode.Edit, filterValues);
                    break;
            }
        }
    }
}
