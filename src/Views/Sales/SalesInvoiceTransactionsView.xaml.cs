/*
 * Code-behind for the sales invoice transactions report view. It does three things. First, it
 * totals Charges and Payments for each group footer. Second, it fills the report date range in the
 * header. Third, it routes drill-downs: a data cell opens the row's business event, and a group
 * header or footer opens a read-only Find Transactions window filtered to that sale. Both footer
 * totals flatten nested groups with GetGroupDataModels. When multi-currency is on, they format the
 * total in the currency of the first row found. Otherwise they use CurrencyConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using ReportsDataViewModelFactory = VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    public partial class SalesInvoiceTransactionsView
    {
        /// <summary>
        /// Returns null when DataViewModel is not a SalesInvoiceTransactionsDataViewModel. The
        /// group drill-down branches read StartDate and EndDate through it without a null check.
        /// </summary>
        private SalesInvoiceTransactionsDataViewModel InvoiceTransactionsDVM => DataViewModel as SalesInvoiceTransactionsDataViewModel;

        /// <summary>
        /// The footer fields are named XAML elements that InitializeComponent assigns, so the Calc
        /// handlers can only be attached after that call.
        /// </summary>
        public SalesInvoiceTransactionsView()
        {
            InitializeComponent();
            totalChargesFooter.Calc += OnSumTotalCharges;
            totalPaymentsFooter.Calc += OnSumTotalPayments;
        }

        /// <summary>
        /// Supplies the text for a Charges group footer. For example, rows with Charges 10, null
        /// and 5.5 give groupTotal 15.5. That value is then formatted in one of two ways.
        /// </summary>
        private void OnSumTotalCharges(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? groupTotal = null;
            if (e.Group != null)
            {
                // Data models inside nested CollectionViewGroups are included. Null Charges
                // values are skipped by Sum. A group of only nulls totals 0, not null.
                groupTotal = GetGroupDataModels(e.Group.Items).Sum(a => a.Charges);
            }

            // With multi-currency off, or with no group, this branch is skipped and the plain
            // conversion below is used.
            if (RFDataViewModelFactory.UseMultiCurrency && e.Group != null)
            {
                // When no data model is directly in the group, this looks one level down, then two
                // levels down, through the first item only. It assumes nested groups are
                // CollectionViewGroups, and the cast throws if the first item is something else.
                // A null group skips this lookup.
                var usingDataModel = e.Group.Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel ?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel);
                if (usingDataModel != null)
                {
                    // Only the first data model found picks the currency for the whole group
                    // total. A ForeignCurrencyId of 0 means no foreign currency, so null is passed
                    // instead of RptCurrency.
                    e.CalculationOutput = usingDataModel.ForeignCurrencyId != 0
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(usingDataModel.RptCurrency, groupTotal ?? 0)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, groupTotal ?? 0);
                    // Returning here stops the default conversion below from overwriting the
                    // multi-currency result.
                    return;
                }
            }


            // This is reached when multi-currency is off, when the group is null (the total is
            // then 0), or when no data model was found within three levels.
            e.CalculationOutput = CurrencyConverter.Convert(groupTotal ?? 0);
        }

        /// <summary>
        /// Same steps as OnSumTotalCharges, applied to Payments. A group of only null Payments
        /// totals 0.
        /// </summary>
        private void OnSumTotalPayments(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? groupTotal = null;
            if (e.Group != null)
            {
                // Data models inside nested CollectionViewGroups are included. Null Payments
                // values are skipped by Sum.
                groupTotal = GetGroupDataModels(e.Group.Items).Sum(a => a.Payments);
            }

            if (RFDataViewModelFactory.UseMultiCurrency && e.Group != null)
            {
                // Same first-item lookup as in OnSumTotalCharges, descending at most two nested
                // group levels through the first item each time.
                var usingDataModel = e.Group.Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel ?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as RFSalesInvoiceTransactionsDataModel);
                if (usingDataModel != null)
                {
                    // As for charges, the first model's ForeignCurrencyId decides between its
                    // RptCurrency and null.
                    e.CalculationOutput = usingDataModel.ForeignCurrencyId != 0
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(usingDataModel.RptCurrency, groupTotal ?? 0)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, groupTotal ?? 0);
                    return;
                }
            }


            e.CalculationOutput = CurrencyConverter.Convert(groupTotal ?? 0);
        }

        /// <summary>
        /// Recursively flattens a group's items depth-first and lazily, so nesting is resolved
        /// while Sum enumerates. Every item that is not a CollectionViewGroup is cast to
        /// RFSalesInvoiceTransactionsDataModel. Any other item type throws InvalidCastException
        /// during that enumeration.
        /// </summary>
        private static IEnumerable<RFSalesInvoiceTransactionsDataModel> GetGroupDataModels(System.Collections.IEnumerable items)
        {
            foreach (var item in items)
            {
                if (item is CollectionViewGroup group)
                {
                    foreach (var model in GetGroupDataModels(group.Items))
                    {
                        yield return model;
                    }
                }
                else
                {
                    yield return (RFSalesInvoiceTransactionsDataModel)item;
                }
            }
        }

        /// <summary>
        /// Shows the date range field and sets its text only when a data view model is present.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // Set Report Date Range
                ReportDateRangeField.Visibility = Visibility.Visible;

                var salesInvoiceTransactionsDVM = DataViewModel as SalesInvoiceTransactionsDataViewModel;

                // A missing date becomes an empty string, so the text can read "X To " or " To Y".
                // Dates use the current culture's short date format.
                var SDate = salesInvoiceTransactionsDVM.StartDate != null ? salesInvoiceTransactionsDVM.StartDate.Value.ToShortDateString() : string.Empty;
                var EDate = salesInvoiceTransactionsDVM.EndDate != null ? salesInvoiceTransactionsDVM.EndDate.Value.ToShortDateString() : string.Empty;
                ReportDateRangeField.Text = $"{SDate} To {EDate}";
            }
        }

        /// <summary>
        /// Chooses a branch by both DrilldownType and the runtime type of the args. A drill-down
        /// matching none of the three branches does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // These are filled only by the group header branch. The footer branch builds its own
            // values inline.
            object[] objectArray = null;
            Type dataType = null;

            // Drill down on a cell to see the business event of the record
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSalesInvoiceTransactionsDataModel dataModel = null;
                var sourceColumnName = string.Empty;
                // Resolves the clicked column name and the row's data model. A false result ends
                // the drill-down.
                if (!GetDrilldownCellDetails(drillDownArgs, out sourceColumnName, out dataModel))
                {
                    return;
                }

                // A cell drills down only if its column is handled by IsCellDrilldownEnable and
                // holds a value.
                if (!IsCellDrilldownEnable(sourceColumnName, dataModel))
                {
                    return;
                }

                // Opens the business event for the row, identified by its DrillDownId.
                ReportsDataViewModelFactory.ShowBusinessEventUIView(dataModel.DrillDownId);
            }

            // Drill down from a group header into the Find Transactions screen
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Only an RFTextBlock header with drill-down enabled reacts. Any other sender is
                // ignored.
                var textBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                if (textBlock == null || !textBlock.IsDrillDownEnabled)
                {
                    return;
                }

                RFSalesInvoiceTransactionParentDataModel model = null;
                // Resolves the group's parent data model, which supplies the id, status and parent
                // business event id.
                if (!GetDrilldownGroup(drillDownArgs, out model))
                {
                    return;
                }
                var updatedParam = model.Id;
                dataType = model.GetType();
                var searchFilter = new FindTransactionsSearchFilter();
                //if it is a order
                if (model.Status == SaleReportStatus.Completed)
                {
                    // A Completed status treats ParentBusinessEventId as a sale order id. Every
                    // other status treats the same value as an invoice id.
                    searchFilter.SaleOrderID = model.ParentBusinessEventId;
                }
                else
                {
                    searchFilter.InvoiceID = model.ParentBusinessEventId;
                }
                // The search is limited to the report's own start and end dates, which may be
                // null.
                searchFilter.FromDate = InvoiceTransactionsDVM.StartDate;
                searchFilter.ToDate = InvoiceTransactionsDVM.EndDate;
                objectArray = new object[] { searchFilter , FindTransactionsType.Sale};
                // The window opens read-only with the parent model's type and id. The filter and
                // FindTransactionsType.Sale are passed as parameters.
                RFDataViewModelFactory.ShowUIWindow(viewType: UIViewType.FindTransactions,  dataType: dataType, dataId: updatedParam, editMode: EditMode.Readonly, parameters: objectArray);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter && drillDownArgs is ReportGroupFooterDrilldownEventArgs)
            {
                // The pattern match also rejects a null sender. A footer item with drill-down
                // disabled is ignored.
                if (!(((ReportGroupFooterDrilldownEventArgs)(drillDownArgs)).Sender is FooterItem footerItem) || !footerItem.IsDrillDownEnabled)
                {
                    return;
                }

                RFSalesInvoiceTransactionParentDataModel model = null;
                if (!GetDrilldownGroupFooter(drillDownArgs, out model))
                {
                    return;
                }
                // From here the steps match the group header branch. Only the sender check and the
                // model lookup differ.
                UIViewType viewType = UIViewType.FindTransactions;
                var searchFilter = new FindTransactionsSearchFilter();
                //if it is a order
                if (model.Status == SaleReportStatus.Completed)
                {
                    searchFilter.SaleOrderID = model.ParentBusinessEventId;
                }
                else
                {
                    searchFilter.InvoiceID = model.ParentBusinessEventId;
                }
                searchFilter.FromDate = InvoiceTransactionsDVM.StartDate;
                searchFilter.ToDate = InvoiceTransactionsDVM.EndDate;
                objectArray = new object[] { searchFilter , FindTransactionsType.Sale};

                RFDataViewModelFactory.ShowUIWindow(viewType: viewType, dataType: model.GetType(), dataId: model.Id,  editMode: EditMode.Readonly, parameters: objectArray);
            }
        }

        /// <summary>
        /// Returns true only when the clicked column is listed and its field on the row holds a
        /// usable value. A row that is not an RFSalesInvoiceTransactionsDataModel, or an unlisted
        /// column, gives false. For example, a ChargesString cell with Charges of 0 or null is not
        /// drillable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var cellDateModel = dataModel as RFSalesInvoiceTransactionsDataModel;
            if (cellDateModel != null)
            {
                // Column names are binding paths. "ChargesString" and "PaymentsString" are checked
                // against the numeric Charges and Payments values. The dotted BillingAddress paths
                // first require a non-null BillingAddress.
                switch (columnName)
                {
                    case "EventId":
                        return !string.IsNullOrEmpty(cellDateModel.EventId);
                    case "Source":
                        return !string.IsNullOrEmpty(cellDateModel.Source);
                    case "DateOccurred":
                        return cellDateModel.DateOccurred != null;
                    case "Memo":
                        return !string.IsNullOrEmpty(cellDateModel.Memo);
                    case "AccountNumber":
                        return !string.IsNullOrEmpty(cellDateModel.AccountNumber);
                    case "ChargesString":
                        // Both a null and a zero charge count as empty here.
                        return cellDateModel.Charges != null && cellDateModel.Charges != 0;
                    case "PaymentsString":
                        return cellDateModel.Payments != null && cellDateModel.Payments != 0;
                    case "CustomerPONo":
                        return !string.IsNullOrEmpty(cellDateModel.CustomerPONo);
                    case "BillingAddress.Phone1":
                        // A null BillingAddress short-circuits to false before Phone1 is read.
                        return cellDateModel.BillingAddress != null && !string.IsNullOrEmpty(cellDateModel.BillingAddress.Phone1);
                    case "BillingAddress.ContactName":
                        return cellDateModel.BillingAddress != null && !string.IsNullOrEmpty(cellDateModel.BillingAddress.ContactName);
                    case "AccountName":
                        return !string.IsNullOrEmpty(cellDateModel.AccountName);
                    case "Terms":
                        return !string.IsNullOrEmpty(cellDateModel.Terms);
                    case "DueDate":
                        return cellDateModel.DueDate != null;
                    case "PromisedDate":
                        return cellDateModel.PromisedDate != null;
                    case "Category":
                        return !string.IsNullOrEmpty(cellDateModel.Category);
                    case "Salesperson":
                        return !string.IsNullOrEmpty(cellDateModel.Salesperson);
                    case "PaymentMethod":
                        return !string.IsNullOrEmpty(cellDateModel.PaymentMethod);
                    case "PaymentNotes":
                        return !string.IsNullOrEmpty(cellDateModel.PaymentNotes);
                    case "CreditCardName":
                        return !string.IsNullOrEmpty(cellDateModel.CreditCardName);
                    case "CreditCardNumber":
                        return !string.IsNullOrEmpty(cellDateModel.CreditCardNumber);
                    case "AuthNoCode":
                        return !string.IsNullOrEmpty(cellDateModel.AuthNoCode);
                    case "ChequeNo":
                        return !string.IsNullOrEmpty(cellDateModel.ChequeNo);
                    case "Bank":
                        return !string.IsNullOrEmpty(cellDateModel.Bank);
                    case "Branch":
                        return !string.IsNullOrEmpty(cellDateModel.Branch);
                    case "Drawer":
                        return !string.IsNullOrEmpty(cellDateModel.Drawer);
                    case "Currency":
                        return !string.IsNullOrEmpty(cellDateModel.Currency);
                    // Any column not named above, including columns bound to other properties,
                    // never drills down.
                    default:
                        return false;
                }
            }
            return false;
        }
    }
}
