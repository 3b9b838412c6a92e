using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierLedgerView.xaml
    /// </summary>
    public partial class SupplierLedgerView : ReportView
    {
        /// <summary>
        /// Null when the base data view model is some other type.
        /// </summary>
        private SupplierLedgerDataViewModel SupplierDataViewModel { get { return base.DataViewModel as SupplierLedgerDataViewModel; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierLedgerView" /> class.
        /// </summary>
        public SupplierLedgerView()
        {
            this.InitializeComponent();

            // Bind the Calc events for totals of Debit, Credit, Transaction and Balance
            TotalDebit.Calc += TotalDebit_Calc;
            TotalCredit.Calc += TotalCredit_Calc;
            TotalTransactionAmount.Calc += TotalTransactionAmount_Calc;
            TotalBalance.Calc += TotalBalance_Calc;
        }

        /// <summary>
        /// Allows the derived type to set the base report fields within the report header.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (SupplierDataViewModel != null)
            {
                // StartDate and EndDate are read with .Value, so both have to hold dates when the
                // header is set.
                this.SetReportDateRangeField(SupplierDataViewModel.StartDate.Value, SupplierDataViewModel.EndDate.Value);
            }
        }

        /// <summary>
        /// set the total debit for the entire group
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void TotalDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            decimal totalAmount = 0;
            // Cast assumes every item in the group is a ledger row. A subgroup or other item here
            // would make Cast throw rather than be skipped, so these footers only work on groups
            // whose items are all rows.
            totalAmount = e.Group.Items.Cast<RFSupplierLedgerDataModel>().Sum(a => a.DebitAmount);

            // Check if we need to use multiple foreign currencies.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // In multi-currency mode the whole sum is formatted with the first row's currency.
                // This is correct only when every row in the group shares that currency. When the
                // first row has no currency, the functional currency format below is used.
                RFSupplierLedgerDataModel dataModel = e.Group.Items.Cast<RFSupplierLedgerDataModel>().FirstOrDefault();
                if (dataModel != null && (dataModel.Currency != null))
                {
                    // Picking the one conversion rate for the entire group.
                    e.CalculationOutput = RFDataViewModelFactory.GetNewForeignCurrencyAmount(
                        dataModel.Currency,
                        totalAmount);
                    return;
                }
            }
            // If all transactions are in the functional currency,
            // Use the currency format.
            e.CalculationOutput = totalAmount.ToString("c");
            return;
        }

        /// <summary>
        /// sets the total credit for the entire group
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void TotalCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            decimal totalAmount = 0;
            // Same pattern as TotalDebit_Calc, applied to CreditAmount.
            totalAmount = e.Group.Items.Cast<RFSupplierLedgerDataModel>().Sum(a => a.CreditAmount);

            // Check if we need to use multiple foreign currencies.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFSupplierLedgerDataModel dataModel = e.Group.Items.Cast<RFSupplierLedgerDataModel>().FirstOrDefault();
                if (dataModel != null && (dataModel.Currency != null))
                {
                    // Picking the one conversion rate for the entire group.
                    e.CalculationOutput = RFDataViewModelFactory.GetNewForeignCurrencyAmount(
                        dataModel.Currency,
                        totalAmount);
                    return;
                }
            }
            // If all transactions are in the functional currency,
            // Use the currency format.
            e.CalculationOutput = totalAmount.ToString("c");
            return;
        }

        /// <summary>
        /// sets the total transaction amount for the entire group
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void TotalTransactionAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            decimal totalAmount = 0;
            // Same pattern as TotalDebit_Calc, applied to TransactionAmount.
            totalAmount = e.Group.Items.Cast<RFSupplierLedgerDataModel>().Sum(a => a.TransactionAmount);

            // Check if we need to use multiple foreign currencies.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFSupplierLedgerDataModel dataModel = e.Group.Items.Cast<RFSupplierLedgerDataModel>().FirstOrDefault();
                if (dataModel != null && (dataModel.Currency != null))
                {
                    // Picking the one conversion rate for the entire group.
                    e.CalculationOutput = RFDataViewModelFactory.GetNewForeignCurrencyAmount(
                        dataModel.Currency,
                        totalAmount);
                    return;
                }
            }
            // If all transactions are in the functional currency,
            // Use the currency format.
            e.CalculationOutput = totalAmount.ToString("c");
            return;
        }

        /// <summary>
        /// sets the total balance for the entire group
        /// Total is the last row for the group only 
        /// Not the addition of all the balance
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        public void TotalBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            decimal totalAmount = 0;

            // The footer balance is the last row's running Balance, not a sum, so it relies on the
            // group's rows being in posting order. An empty group shows 0.
            var query = e.Group.Items.Cast<RFSupplierLedgerDataModel>().LastOrDefault();
            if (query != null)
            {
                totalAmount = query.Balance;
            }

            // Check if we need to use multiple foreign currencies.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Currency comes from the first row while the amount comes from the last row, so
                // both must share one currency for the output to be right.
                RFSupplierLedgerDataModel dataModel = e.Group.Items.Cast<RFSupplierLedgerDataModel>().FirstOrDefault();
                if (dataModel != null && (dataModel.Currency != null))
                {
                    // Picking the one conversion rate for the entire group.
                    e.CalculationOutput = RFDataViewModelFactory.GetNewForeignCurrencyAmount(
                        dataModel.Currency,
                        totalAmount);
                    return;
                }
            }
            // If all transactions are in the functional currency,
            // Use the currency format.
            e.CalculationOutput = totalAmount.ToString("c");
            return;
        }

        /// <summary>
        /// Raised when drilldown is requested on a selected report item
        /// </summary>
        /// <param name="drillDownArgs">drilldown event arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if ((drillDownArgs.DrilldownType == DrilldownType.DataRecord) && (drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                RFSupplierLedgerDataModel dataModel = null;
                string columnName = string.Empty;

                // get the data model associated with the drilled down cell
                if (!this.GetDrilldownCellDetails<RFSupplierLedgerDataModel>(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // Rows with no card do not drill down, which matches IsCellDrilldownEnable
                // returning false for them.
                if (dataModel.Card == null)
                {
                    return;
                }

                // Determine the view to show, based on the column
                // that was clicked upon
                switch (columnName)
                {
                    // Every one of these columns opens the same business event view for the row's
                    // Id. Columns not listed here do nothing.
                    case "DateOccurred":
                        // fall through is used
                    case "PurchaseNo":
                        // fall through is used
                    case "Source":
                        // fall through is used
                    case "Memo":
                        // fall through is used
                    case "SupplierInvNo":
                        // fall through is used
                    case "ViewDebitAmount":
                        // fall through is used
                    case "ViewCreditAmount":
                        // fall through is used
                    case "ViewTransactionAmount":
                        // fall through is used
                    case "ViewBalance":
                        // These blank-value checks repeat those in IsCellDrilldownEnable, so a
                        // blank cell opens nothing even if drilldown is triggered on it.
                        if ((columnName == "Source") && string.IsNullOrEmpty(dataModel.Source)) return;
                        if ((columnName == "Memo") && string.IsNullOrEmpty(dataModel.Memo)) return;
                        if ((columnName == "ViewDebitAmount") && string.IsNullOrEmpty(dataModel.ViewDebitAmount)) return;
                        if ((columnName == "ViewCreditAmount") && string.IsNullOrEmpty(dataModel.ViewCreditAmount)) return;
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
                        break;
                }
            }
            else if ((drillDownArgs.DrilldownType == DrilldownType.GroupHeader) &&
               (drillDownArgs is ReportGroupHeaderDrilldownEventArgs))
            {
                // retrieve sender field from generic event data
                var senderControl = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as Huxley.RF.Core.Presentation.Controls.RFTextBlock;
                // Group header drilldown acts only when the header text block has drilldown
                // enabled. The card check on row clicks does not apply here, so dataModel.Card
                // must be present.
                if (senderControl == null || !senderControl.IsDrillDownEnabled) return;

                // invoke card detail
                RFSupplierLedgerDataModel dataModel;
                           
                if (!this.GetDrilldownGroupHeader<RFSupplierLedgerDataModel>(drillDownArgs, out dataModel))
                    return;

                RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, global::VALNEVIK.Huxley.API.Entities.CardType.Supplier, global::VALNEVIK.Huxley.UI.API.Enums.CardDetailType.FilterCardCardName);
            }
        }

        /// <summary>
        /// Indicates whether drilldown is enabled for a specific cell in the report.
        /// </summary>
        /// <param name="columnName">name of the column where the drilldown control is enabled. Add a constant of what is used</param>
        /// <param name="dataModel">data model object representing the row having the drilldown event being enabled</param>
        /// <returns>flag whether drilldown should be enabled for the cell - true if cell drilldown is enabled, otherwise false</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFSupplierLedgerDataModel dataLine = dataModel as RFSupplierLedgerDataModel;

            if (dataLine == null || dataLine.Card == null)
            {
                return false;
            }

            // Source, Memo and the two amount columns allow drilldown only when they have text.
            // Every other column of a row with a card is enabled, including columns that
            // OnReportDrilldown ignores.
            if ((columnName == "Source") ||
                (columnName == "Memo") ||
                (columnName == "ViewDebitAmount") ||
                (columnName == "ViewCreditAmount"))
            {
                if ((columnName == "Source") && string.IsNullOrEmpty(dataLine.Source)) return false;
                if ((columnName == "Memo") && string.IsNullOrEmpty(dataLine.Memo)) return false;
                if ((columnName == "ViewDebitAmount") && string.IsNullOrEmpty(dataLine.ViewDebitAmount)) return false;
                if ((columnName == "ViewCreditAmount") && string.IsNullOrEmpty(dataLine.ViewCreditAmount)) return false;
                return true;
            }

            return true;
        }
    }
}
