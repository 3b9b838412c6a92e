/*
 * Drives a report of tax reconciliation detail rows grouped by account. Summary rows are hidden
 * both in the on-screen grid and in print. Group footers are filled with dated labels and balance
 * amounts, and clicks are routed to other windows. The constructor wires row loading and five
 * footer Calc handlers. Three of those handlers call SetBalances, which refreshes shared fields
 * from the data view model for the footer's group just before one value is formatted.
 * OnReportDrilldown branches on the click kind: data cells open the transaction, group headers
 * open the account or tax code, and qualifying group footers open a transaction search for the
 * account.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
    /// <summary>
    /// Interaction logic for TaxInformationReconciliationDetailView.xaml
    /// </summary>
    public partial class TaxInformationReconciliationDetailView : ReportView
    {
        /// <summary>
        /// These three balance fields are shared by the footer handlers and overwritten by
        /// SetBalances on every calculation, so they only hold values for the group most recently
        /// calculated.
        /// </summary>
        private decimal _actualBalance;
        private decimal _expectedBalance;
        private decimal _outOfBalance;

        public TaxInformationReconciliationDetailView()
        {
            InitializeComponent();

            // Hides summary rows in the on-screen grid; OnReportDataItemPrinting applies the same
            // rule to printed output.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // The two as-of handlers only build label text, while the three balance handlers below
            // recompute balances before formatting.
            AsOfDateActualBalance.Calc += AsOfDateActualBalance_Text;
            AsOfDateExpectedBalance.Calc += AsOfDateExpectedBalance_Text;
            ActualBalance.Calc += ActualBalance_Calc;
            ExpectedBalance.Calc += ExpectedBalance_Calc;
            OutOfBalance.Calc+=OutOfBalance_Calc;
        }

        /// <summary>
        /// Yields null when DataViewModel is some other type; SetBaseReportFields checks for that,
        /// but the footer and drilldown handlers use it directly.
        /// </summary>
        private TaxInformationReconciliationDetailDataViewModel TaxReconDetailDataViewModel { get { return DataViewModel as TaxInformationReconciliationDetailDataViewModel; } }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFTaxInformationReconciliationDetailDataModel;
            // Items that are not detail rows are left as they are.
            if (dataModel == null) return;

            //Summary rows should not be displayed
            if (dataModel.Id == 0 && dataModel.EventType == -1)
            {
                // A row counts as a summary only when Id is 0 and EventType is -1 together; a row
                // with Id 0 but any other EventType stays visible.
                e.Row.Visibility = Visibility.Collapsed;
                return;
            }
        }
        /// <summary>
        /// Print counterpart of the row-loading handler: it collapses the printed container for the
        /// same summary rows, so the printout matches the grid.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            var dataModel = pe.ReportDataItem as RFTaxInformationReconciliationDetailDataModel;
            if (dataModel == null) return;

            //Summary rows should not be displayed
            if (dataModel.Id == 0 && dataModel.EventType == -1)
            {
                pe.Container.Visibility = Visibility.Collapsed;
                return;
            }
        }

        private void AsOfDateActualBalance_Text(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
           // EndDate is rendered with the "d" format, the current culture's short date pattern.
           e.CalculationOutput = "Actual Account Balance on   " + TaxReconDetailDataViewModel.EndDate.ToString("d") + ":";
        }

        private void AsOfDateExpectedBalance_Text(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            e.CalculationOutput = "Expected Account Balance on   " + TaxReconDetailDataViewModel.EndDate.ToString("d") + ":";
        }

        private void ActualBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            // Balances are refetched on each call because footers for different groups share the
            // same fields; using stale values would show another account's balance.
            SetBalances(e);
            e.CalculationOutput = _actualBalance.FormatCurrency(false);
        }

        private void ExpectedBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            SetBalances(e);
            e.CalculationOutput = _expectedBalance.FormatCurrency(false);
        }

        private void OutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            SetBalances(e);
            e.CalculationOutput = _outOfBalance.FormatCurrency(false);
        }

        private void SetBalances(GroupFooterTextCalcEventArgs e)
        {
           // The footer group's Name carries the account grouping model, and its AccountType and
           // AccountIdentifier together select the account whose actual and expected balances are
           // looked up.
           AccountType accountType = (e.Group.Name as RFTaxInformationReconciliationAccountGroupingDataModel).AccountType;
           string accountIdentifier = (e.Group.Name as RFTaxInformationReconciliationAccountGroupingDataModel).AccountIdentifier;
           _actualBalance = TaxReconDetailDataViewModel.GetActualAccountBalance(accountType, accountIdentifier);
           _expectedBalance = TaxReconDetailDataViewModel.GetExpectedAccountBalance(accountType, accountIdentifier);
           // OutOfBalance is read as one view-model value and does not depend on the footer's
           // account arguments.
           _outOfBalance = TaxReconDetailDataViewModel.OutOfBalance;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both the drilldown kind and the runtime type of the args are checked before the
            // helper relies on them.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && (drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                RFTaxInformationReconciliationDetailDataModel rfTaxInfoRecon = null;
                var propertyName = string.Empty;

                // The helper resolves the clicked column name and its detail row; when it returns
                // false, nothing is opened.
                if (!TaxInformationReconciliationHelper.GetDrilldownCellDetails(this, drillDownArgs, out propertyName, out rfTaxInfoRecon))
                {
                    return;
                }

                switch (propertyName)
                {
                    // Only these columns open the transaction window; clicks in any other column
                    // fall to default and do nothing.
                    case "DateOccurred":
                    case "TransactionReferenceCode":
                    case "CardName":
                    case "PercentRate":
                    case "ViewTaxPaid":
                    case "ViewTaxCollected":
                    case "ReferenceForCard":
                    case "Memo":
                        // This mirrors IsCellDrilldownEnable: an empty value in one of these five
                        // text columns means no link, so the click is ignored. DateOccurred,
                        // TransactionReferenceCode and PercentRate always open the transaction.
                        if   ((propertyName == "CardName" && string.IsNullOrEmpty(rfTaxInfoRecon.CardName))||
                             ((propertyName == "ViewTaxCollected" && string.IsNullOrEmpty(rfTaxInfoRecon.ViewTaxCollected)))||
                             (propertyName == "ViewTaxPaid" && string.IsNullOrEmpty(rfTaxInfoRecon.ViewTaxPaid))||
                              (propertyName == "Memo" && string.IsNullOrEmpty(rfTaxInfoRecon.Memo))||
                             (propertyName == "ReferenceForCard" && string.IsNullOrEmpty(rfTaxInfoRecon.ReferenceForCard)))
                            return;
                        
                        //Open Transaction window
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(rfTaxInfoRecon.Id);

                        break;

                    default:
                        break;
                }

                // Ends handling for data-record clicks.
                return;
            }

            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && (drillDownArgs is ReportGroupHeaderDrilldownEventArgs))
           {
               // Only clicks on an RFTextBlock with drilldown enabled are acted on.
               var textBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                
                // no text clicked to drilldown
                if (textBlock == null || !textBlock.IsDrillDownEnabled) { return; }

                RFTaxInformationReconciliationSummaryDataModel taxInfrRecon = null;

                // The helper supplies the summary model that carries both the account record id
                // and the tax code id used below.
                if (!TaxInformationReconciliationHelper.GetDrilldownGroupHeaderDetails(this, drillDownArgs, out taxInfrRecon)) return;
               
               // drilldown for account/tax code grouping
               if (((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).GroupByItem is RFTaxInformationReconciliationAccountGroupingDataModel)
               {
                   //Open account persistence window
                   RFDataViewModelFactory.ShowUIWindow(UIViewType.Account, typeof(IAccount), taxInfrRecon.AccountRecordID, EditMode.View, null);
               }
               else
               {
                    //Open tax code persistence window
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.TaxCode, typeof(ITaxCode), taxInfrRecon.TaxCodeId, EditMode.View, null);
               }
            }

            // A footer click opens a Find Transactions list for the group's account.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter && (drillDownArgs is ReportGroupFooterDrilldownEventArgs))
           {
               //We should not be showing drill down for actual balance if group is a PROCESSED_COMPOUND tax
               if (((ReportGroupFooterDrilldownEventArgs)drillDownArgs).GroupByItem is string)
               {
                    return;
               }

               // Account groupings pass only when GroupID is 3; group items of other non-string
               // types are not filtered here.
               if (((ReportGroupFooterDrilldownEventArgs)drillDownArgs).GroupByItem is RFTaxInformationReconciliationAccountGroupingDataModel && ((RFTaxInformationReconciliationAccountGroupingDataModel)((ReportGroupFooterDrilldownEventArgs)drillDownArgs).GroupByItem).GroupID != 3)
               {
                   return;
               }

               // Footer clicks arrive from a FooterItem rather than the RFTextBlock used by
               // headers.
               var textBlock = ((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Sender as FooterItem;

                // no text clicked to drilldown
                if (textBlock == null || !textBlock.IsDrillDownEnabled) { return; }

                RFTaxInformationReconciliationSummaryDataModel taxInfrRecon = null;

                if (!TaxInformationReconciliationHelper.GetDrilldownGroupFooterDetails(this, drillDownArgs, out taxInfrRecon)) return;
                
                object[] parameters = null;

                var filter = new FindTransactionsSearchFilter();
                filter.AccountID = taxInfrRecon.AccountRecordID;

                // The start of the search range depends on the account type. Asset, liability and
                // equity accounts start at the report's start date. Income, cost of sales and
                // expense types start at the current financial year's start, so a report covering
                // one quarter late in the year still searches those accounts from the beginning of
                // the year. Any other type falls back to the report start.
                switch (taxInfrRecon.AccountType)
                {

                    case AccountType.Asset:
                    case AccountType.Liability:
                    case AccountType.Equity:
                        filter.FromDate = TaxReconDetailDataViewModel.StartDate ;
                        break;

                    case AccountType.Income:
                    case AccountType.OtherIncome:
                    case AccountType.CostOfSales:
                    case AccountType.Expense:
                    case AccountType.OtherExpense:
                        filter.FromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                        break;

                    default:
                        filter.FromDate = TaxReconDetailDataViewModel.StartDate;
                        break;
                }

                 // The search always ends at the report's end date, whatever the account type.
                 filter.ToDate = TaxReconDetailDataViewModel.EndDate;
                 
                 // The window receives the filter first and the result type second, in this order.
                 parameters = new object[] { filter, FindTransactionsType.TransactionList };
                 RFDataViewModelFactory.ShowUIWindow(UIViewType.FindTransactions, typeof(IAccount), taxInfrRecon.AccountRecordID, EditMode.View, parameters);
            }
        }

        /// <summary>
        /// Defaults to true; only the five listed text columns disable drilldown, and only when
        /// empty. Rows that are not detail models never enable it.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var taxInfrReconRow = dataModel as RFTaxInformationReconciliationDetailDataModel;

            if (taxInfrReconRow == null) return false;

            switch (columnName)
            {
                case "ViewTaxCollected":
                    if (string.IsNullOrEmpty(taxInfrReconRow.ViewTaxCollected))
                        return false;
                    break;

                case "ViewTaxPaid":
                    if (string.IsNullOrEmpty(taxInfrReconRow.ViewTaxPaid))
                        return false;
                    break;

                case "Memo":
                    if (string.IsNullOrEmpty(taxInfrReconRow.Memo))
                    return false;
                    break;

                case "CardName":
                    if (string.IsNullOrEmpty(taxInfrReconRow.CardName))
                        return false;
                    break;

                case "ReferenceForCard":
                    if (string.IsNullOrEmpty(taxInfrReconRow.ReferenceForCard))
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Nothing is set when the view model is not the detail model. The period 13 note is shown
        /// whenever the selected option differs from FileDefault.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (TaxReconDetailDataViewModel != null)
            {
                SetReportDateRangeField(TaxReconDetailDataViewModel.StartDate, TaxReconDetailDataViewModel.EndDate);
                SetPeriod13Note(TaxReconDetailDataViewModel.SelectedPeriod13Option != Period13Options.FileDefault);
            }
        }
    }
}
