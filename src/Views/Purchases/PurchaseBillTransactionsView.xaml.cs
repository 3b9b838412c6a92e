/*
 * Drives a purchase bill transactions report. It totals charges and payments in group footers,
 * shows the report's date range, decides which cells can be drilled into, and opens the matching
 * screen on a drilldown. The constructor hooks both footer Calc events to handlers that sum a
 * group's items and format the total in the currency of the group's first item. A drilldown on a
 * record row opens that row's business event. A drilldown on a group header opens a purchases find
 * window, filtered by the parent event and the view model's date range.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PurchaseBillTransactionsView.xaml
    /// </summary>
    public partial class PurchaseBillTransactionsView : ReportView
    {
        #region ViewModel

        /// <summary>
        /// Yields null when no data view model is set or it is of another type, so callers that
        /// dereference it depend on this report's view model being assigned.
        /// </summary>
        private PurchaseBillTransactionsDataViewModel BillDataViewModel
            => DataViewModel as PurchaseBillTransactionsDataViewModel;

        #endregion

        #region Constructors

        public PurchaseBillTransactionsView()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because the named footer elements only exist
            // once the XAML has been loaded.
            totalChargesFooter.Calc += OnSumTotalCharges;
            totalPaymentsFooter.Calc += OnSumTotalPayments;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sums Charges across the group, counting null Charges as zero; items of 10, null and 5
        /// give 15. The currency is taken from the first item only, so a group mixing currencies is
        /// shown in the first item's currency.
        /// </summary>
        public void OnSumTotalCharges(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            IRptCurrency currency = null;
            if (e.Group != null)
            {
                // Every item in the group must be an RFPurchaseBillTransactionsDataModel, since
                // Cast throws on any other type.
                total = e.Group.Items.Cast<RFPurchaseBillTransactionsDataModel>().Sum(a => a.Charges != null ? a.Charges.Value : decimal.Zero);
                RFPurchaseBillTransactionsDataModel dataModel = e.Group.Items.Cast<RFPurchaseBillTransactionsDataModel>().FirstOrDefault();
                if (dataModel != null)
                {
                    currency = dataModel.Currency;
                }
            }
            // With no group, total stays null and currency stays null, so zero is formatted with a
            // null currency.
            e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(currency, total ?? decimal.Zero);
        }

        /// <summary>
        /// Works the same way as OnSumTotalCharges, but sums Payments instead of Charges.
        /// </summary>
        public void OnSumTotalPayments(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            IRptCurrency currency = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFPurchaseBillTransactionsDataModel>().Sum(a => a.Payments != null ? a.Payments.Value : decimal.Zero);
                RFPurchaseBillTransactionsDataModel dataModel = e.Group.Items.Cast<RFPurchaseBillTransactionsDataModel>().FirstOrDefault();
                if (dataModel != null)
                {
                    currency = dataModel.Currency;
                }
            }
            e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(currency, total ?? decimal.Zero);
        }
        #endregion

        #region Base Report Overrides

        /// <summary>
        /// The date range field is only made visible and filled when the matching view model is
        /// present; otherwise it is left as it was.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (BillDataViewModel != null)
            {
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
                // The "d" format writes both dates in the current culture's short date pattern,
                // joined by the word "To".
                ReportDateRangeField.Text = string.Format("{0:d} To {1:d}", BillDataViewModel.StartDate, BillDataViewModel.EndDate);
            }
        }

        /// <summary>
        /// Column names are binding paths, including nested ones such as BillingAddress.Phone1. A
        /// cell can be drilled into only when its field holds a value. Unknown columns, and records
        /// of other types, return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataRecord = dataModel as RFPurchaseBillTransactionsDataModel;
            if (dataRecord != null)
            {
                switch (columnName)
                {
                    case "EventId": return !string.IsNullOrEmpty(dataRecord.EventId);
                    case "Source": return !string.IsNullOrEmpty(dataRecord.Source);
                    case "DateOccurred": return dataRecord.DateOccurred != null;
                    case "AccountNumber": return !string.IsNullOrEmpty(dataRecord.AccountNumber);
                    case "Memo": return !string.IsNullOrEmpty(dataRecord.Memo);
                    case "PaymentsString": return !string.IsNullOrEmpty(dataRecord.PaymentsString);
                    case "ChargesString": return !string.IsNullOrEmpty(dataRecord.ChargesString);
                    case "SupplierInvNo": return !string.IsNullOrEmpty(dataRecord.SupplierInvNo);
                    // A null BillingAddress counts as empty, so the cell cannot be drilled into.
                    case "BillingAddress.ContactName": return dataRecord.BillingAddress != null && !string.IsNullOrEmpty(dataRecord.BillingAddress.ContactName);
                    case "BillingAddress.Phone1": return dataRecord.BillingAddress != null && !string.IsNullOrEmpty(dataRecord.BillingAddress.Phone1);
                    case "AccountName": return !string.IsNullOrEmpty(dataRecord.AccountName);
                    case "Terms": return !string.IsNullOrEmpty(dataRecord.Terms);
                    case "DueDate": return dataRecord.DueDate != null;
                    case "PromisedDate": return dataRecord.PromisedDate != null;
                    case "Category": return !string.IsNullOrEmpty(dataRecord.Category);
                }
            }
            return false;
        }

        /// <summary>
        /// Handles two kinds of drilldown: a data record cell, which opens the business event, and
        /// a group header, which opens a filtered purchases find window.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // Get the details of the cell the user has drilldown on
                RFPurchaseBillTransactionsDataModel dataModel = null;
                string fieldName = string.Empty;
                // If the cell's field name and record cannot be resolved, nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out fieldName, out dataModel))
                {
                    return;
                }

                // Repeats the emptiness rules of IsCellDrilldownEnable, so clicking an empty cell
                // opens nothing. A field not listed here falls through and still opens the event.
                switch (fieldName)
                {
                    case "EventId": if (string.IsNullOrEmpty(dataModel.EventId)) { return; } break;
                    case "Source": if (string.IsNullOrEmpty(dataModel.Source)) { return; } break;
                    case "DateOccurred": if (dataModel.DateOccurred == null) { return; } break;
                    case "AccountNumber": if (string.IsNullOrEmpty(dataModel.AccountNumber)) { return; } break;
                    case "Memo": if (string.IsNullOrEmpty(dataModel.Memo)) { return; } break;
                    case "PaymentsString": if (string.IsNullOrEmpty(dataModel.PaymentsString)) { return; } break;
                    case "ChargesString": if (string.IsNullOrEmpty(dataModel.ChargesString)) { return; } break;
                    case "SupplierInvNo": if (string.IsNullOrEmpty(dataModel.SupplierInvNo)) { return; } break;
                    case "BillingAddress.ContactName": if (string.IsNullOrEmpty(dataModel.BillingAddress.ContactName)) { return; } break;
                    case "BillingAddress.Phone1": if (string.IsNullOrEmpty(dataModel.BillingAddress.Phone1)) { return; } break;
                    case "AccountName": if (string.IsNullOrEmpty(dataModel.AccountName)) { return; } break;
                    case "Terms": if (string.IsNullOrEmpty(dataModel.Terms)) { return; } break;
                    case "DueDate": if (dataModel.DueDate == null) { return; } break;
                    case "PromisedDate": if (dataModel.PromisedDate == null) { return; } break;
                    case "Category": if (string.IsNullOrEmpty(dataModel.Category)) { return; } break;
                }

                // Opens the business event by BusEventId, whichever column was clicked.
                VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusEventId);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Check if this is the grouping column
                RFPurchaseBillTransactionParentDataModel parentDataModel;
                if (!GetDrilldownGroup(drillDownArgs, out parentDataModel))
                {
                    return;
                }

                UIViewType uiViewType = UIViewType.PurchasesFind;
                var filter = new FindTransactionsSearchFilter();

                // ParentBusinessEventId goes into the purchase order filter when the status is
                // Open, and into the bill filter for any other status.
                if (parentDataModel.Status == PurchaseReportStatus.Open)
                {
                    filter.PurchaseOrderID = parentDataModel.ParentBusinessEventId;
                }
                else
                {
                    filter.BillID = parentDataModel.ParentBusinessEventId;
                }

                // Limits the find window to the same date range shown in the report header.
                filter.FromDate = BillDataViewModel.StartDate;
                filter.ToDate = BillDataViewModel.EndDate;

                // ShowUIWindow receives these extra options in this order: the search filter
                // first, then the transactions type.
                object[] extraOptions = { filter, FindTransactionsType.Purchases };
                // Opens the window read-only, keyed on the parent model's runtime type and its Id.
                RFDataViewModelFactory.ShowUIWindow(uiViewType, parentDataModel.GetType(), parentDataModel.Id, EditMode.ViewOnly, extraOptions);
            }
        }

        #endregion
    }
}
