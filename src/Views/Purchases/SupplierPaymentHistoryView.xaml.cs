/*
 * Code-behind for a supplier payment history report that computes group footer text and routes
 * drill-down clicks. The constructor wires the TotalDesc and Total footer Calc events to handlers
 * that read the group carried in the event args. The Total handler sums AmountApplied over the
 * group's rows and formats the sum in a currency. OnReportDrilldown branches on the drill-down
 * type: record cells open the payment's business event, group headers open the supplier card, and
 * group footers open the business event of the group's first row. IsCellDrilldownEnable mirrors
 * the record-cell rules, and SetBaseReportFields fills the date range only when both dates are
 * set.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentHistoryView.xaml
    /// </summary>
    public partial class SupplierPaymentHistoryView : ReportView
    {
        /// <summary>
        /// Gets the data view model.
        /// </summary>
        /// <value>The data view model.</value>
        protected new SupplierPaymentHistoryDataViewModel DataViewModel => base.DataViewModel as SupplierPaymentHistoryDataViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierPaymentHistoryView" /> class.
        /// </summary>
        public SupplierPaymentHistoryView()
        {
            InitializeComponent();
            // The handlers are attached after InitializeComponent because TotalDesc and Total are
            // named elements that InitializeComponent assigns.
            TotalDesc.Calc += TotalDesc_Calc;
            Total.Calc += Total_Calc;
        }

        /// <summary>
        /// Handles the TotalDesc Calc event.
        /// </summary>
        private void TotalDesc_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // When the event carries no group, CalculationOutput is left untouched.
            if (e.Group == null)
                return;

            var g = e.Group;

            // For a group named 1042, the footer label reads "Total for Payment 1042:".
            e.CalculationOutput = $"Total for Payment {g.Name}:";
        }

        /// <summary>
        /// Handles the Total Calc event.
        /// </summary>
        private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            var g = e.Group;
            var AmountApplied = default(decimal);

            // Every item in the group is cast to RFSupplierPaymentHistoryDataModel before summing;
            // for example, rows applying 100.00 and 50.50 give 150.50.
            AmountApplied = g.Items.Cast<RFSupplierPaymentHistoryDataModel>().Sum(a => a.AmountApplied);

            // The whole sum is shown in the first row's currency. When multi-currency is off, the
            // group is empty (FirstOrDefault gives null) or that row's Currency is null, the sum
            // uses the current culture's "c" currency format instead.
            if (RFDataViewModelFactory.UseMultiCurrency && g.Items.Cast<RFSupplierPaymentHistoryDataModel>().FirstOrDefault() is RFSupplierPaymentHistoryDataModel items && items.Currency != null)
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(items.Currency, AmountApplied);
            else
                e.CalculationOutput = AmountApplied.ToString("c");
        }

        /// <summary>
        /// Called when [report drilldown].
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Record drill-downs need both the DataRecord type and the matching args class before
            // any cell details are read.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPaymentHistoryDataModel dataModel = null;
                var cellName = string.Empty;

                // GetDrilldownCellDetails supplies the clicked column name and its row; if it
                // fails, nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out cellName, out dataModel))
                {
                    return;
                }

                // Every listed column opens the same business event view for the row's
                // PaymentEventId; columns not listed do nothing.
                switch (cellName)
                {
                    case "ChequeNo":
                    case "ChequeDate":
                    case "PONo":
                    case "PurchaseDate":
                    case "SupplierInvoiceNo":
                    case "ViewAmountApplied":
                    case "ViewPurchaseTotalAmount":
                    case "ViewBalanceDue":
                    case "ReconciledDate":
                    case "ViewYTDDebits":
                    case "ViewYTDDisounts":
                        if ((cellName == "SupplierInvoiceNo" && string.IsNullOrEmpty(dataModel.SupplierInvoiceNo)) ||
                            (cellName == "ReconciledDate" && !dataModel.ReconciledDate.HasValue))
                        {
                            //A blank invoice number and null reconciled date would display a blank window, so we shouldn't be able to drill-down
                            return;
                        }
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.PaymentEventId);
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroupHeaderDrilldownEventArgs)
            {
                // Header drill-down proceeds only when the sender is an RFTextBlock with
                // drill-down enabled; any other sender is ignored.
                var cell = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFTextBlock;
                if (cell == null || !cell.IsDrillDownEnabled)
                {
                    return;
                }
                RFSupplierPaymentHistoryDataModel dataModel = null;
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                {
                    return;
                }
                // Opens the supplier card using the Supplier of the row that
                // GetDrilldownGroupHeader returns.
                RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Supplier.Id, VALNEVIK.Huxley.API.Entities.CardType.Supplier);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter &&
                     drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroupFooterDrilldownEventArgs)
            {
                // Footer drill-down requires a FooterItem sender with drill-down enabled.
                var cell = ((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Sender as FooterItem;
                if (cell == null || !cell.IsDrillDownEnabled)
                {
                    return;
                }
                // Takes the first row of the footer's group, so the group must hold at least one
                // item; the business event opened is that row's PaymentEventId.
                App.RFDataViewModelFactory.ShowBusinessEventUIView((((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Group.Items[0] as RFSupplierPaymentHistoryDataModel).PaymentEventId);
            }
        }

        /// <summary>
        /// Decides whether a record cell is offered as drillable, using the same blank
        /// SupplierInvoiceNo and missing ReconciledDate rules as OnReportDrilldown. A null row, or
        /// one of another type, is never drillable, while columns outside the list default to true.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rowDataModel = dataModel as RFSupplierPaymentHistoryDataModel;
            if (rowDataModel == null)
                return false;

            switch (columnName)
            {
                case "ChequeNo":
                case "ChequeDate":
                case "PONo":
                case "PurchaseDate":
                case "SupplierInvoiceNo":
                case "ViewAmountApplied":
                case "ViewPurchaseTotalAmount":
                case "ViewBalanceDue":
                case "ReconciledDate":
                case "ViewYTDDebits":
                case "ViewYTDDisounts":
                    if ((columnName == "SupplierInvoiceNo" && string.IsNullOrEmpty(rowDataModel.SupplierInvoiceNo))
                        || (columnName == "ReconciledDate" && !rowDataModel.ReconciledDate.HasValue))
                        return false;
                    else return true;
            }
            return true;
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // Both dates must be non-null before the casts to DateTime; if either is missing,
                // the date range field is not set.
                if(DataViewModel.StartDate !=null )
                {
                    if( DataViewModel.EndDate !=null )
                    {
                        SetReportDateRangeField((DateTime)DataViewModel.StartDate, (DateTime)DataViewModel.EndDate);
                    }
                }
            }
        }
    }
}
