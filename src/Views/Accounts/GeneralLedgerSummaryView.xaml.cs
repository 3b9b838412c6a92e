/*
 * Code-behind for a general ledger summary report that localises the tax column header, totals
 * debit and credit in group footers, and opens drilldown windows based on the clicked column.
 * Account columns open account detail, and amount columns open a transaction search over the
 * report's date range. IsCellDrilldownEnable lists the same columns as the drilldown switch, so
 * the two must change together.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for GeneralLedgerSummaryView.xaml
    /// </summary>
    public partial class GeneralLedgerSummaryView
    {
        public GeneralLedgerSummaryView()
        {
            InitializeComponent();
            InitializeReportColumnHeaders();
            totalDebitFooter.Calc += OnSumTotalDebit;
            totalCreditFooter.Calc += OnSumTotalCredit;
        }

        private GeneralLedgerSummaryDataViewModel GLDataViewModel
        {
            get { return DataViewModel as GeneralLedgerSummaryDataViewModel; }
        }

        private void InitializeReportColumnHeaders()
        {
            // The header from the XAML is kept when no localised text is found for this key.
            var localisedText = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCode_String");
            if (!string.IsNullOrEmpty(localisedText))
            {
                taxColumn.Header = localisedText;
            }
        }
        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            // An absent group yields 0, which still passes through the converter, so the footer is
            // always filled. For example, rows of 10 and 5.25 give 15.25.
            var sum = (decimal)0.0;
            if (e.Group != null)
            {
                sum = e.Group.Items.Cast<RFGeneralLedgerSummaryDataModel>().Sum(a => a.TotalDebit);
            }

            e.CalculationOutput = CrCurrencyConverter.Convert(sum);
        }

        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            var sum = (decimal) 0.0;
            if (e.Group != null)
            {
                sum = e.Group.Items.Cast<RFGeneralLedgerSummaryDataModel>().Sum(a => a.TotalCredit);
            }

            e.CalculationOutput = CrCurrencyConverter.Convert(sum);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return;
            RFGeneralLedgerSummaryDataModel drillDownRow = null;
            var commandParameter = string.Empty;
            if (!this.GetDrilldownCellDetails(drillDownArgs, out commandParameter, out drillDownRow))
                return;
            var viewType = UIViewType.NoneUIView;
            object[] addInParameters = null;
            var drillDownDataType = drillDownRow.GetType();
            var id = drillDownRow.Id;
            // Each column name maps to a window. An unmatched column returns without opening
            // anything.
            switch (commandParameter)
            {
                case "FormattedAccountNumber":
                case "AccountName":
                case "Level":
                case "TaxCode":
                case "StatusText":
                case "CurrencyCode":
                    viewType = UIViewType.AccountDetailView;
                    addInParameters = new object[] { AccountDetailType.GeneralLedger };
                    // Tax code and currency code open the credit/debit history of the account
                    // instead of its general ledger.
                    if (commandParameter == "TaxCode" || commandParameter == "CurrencyCode")
                    {
                        addInParameters = new object[] { AccountDetailType.CreditDebitHistory };
                    }
                    break;
                case "TotalCredit":
                case "NetActivity":
                case "TotalDebit":
                case "BeginningBalance":
                case "EndingBalance":
                    viewType = UIViewType.FindTransactions;
                    // The search is limited to the clicked row's account Id and the report's own
                    // start and end dates, so it lists the transactions behind the amount.
                    var filter = new FindTransactionsSearchFilter { AccountID = drillDownRow.Id, FromDate = GLDataViewModel.StartDate, ToDate = GLDataViewModel.EndDate };
                    addInParameters = new object[] { filter, FindTransactionsType.Advance };
                    break;
                default:
                    return;
            }
            // The row's concrete type and Id identify the record that the window opens, in Close
            // edit mode.
            RFDataViewModelFactory.ShowUIWindow(viewType, drillDownDataType, id, EditMode.Close, addInParameters);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Any non-null row is accepted without a type check. The column list matches the
            // drilldown cases exactly.
            if (dataModel == null)
            {
                return false;
            }
            switch (columnName)
            {
                    case "FormattedAccountNumber":
                case "AccountName":
                case "TotalCredit":
                case "NetActivity":
                case "Level":
                case "TaxCode":
                case "StatusText":
                case "TotalDebit":
                case "CurrencyCode":
                case "BeginningBalance":
                case "EndingBalance":
                    return true;
            }
            return false;
        }

        protected override void SetBaseReportFields()
        {   
            // Without a view model nothing is set. Otherwise the date range field is shown as two
            // short-format dates joined by "To", and the period 13 note appears unless the option
            // is Combined.
            if (GLDataViewModel == null)
            {
                return;
            }
            ((System.Windows.UIElement)ReportDateRangeField).Visibility = System.Windows.Visibility.Visible;
            ((System.Windows.Controls.TextBlock)ReportDateRangeField).Text = string.Format("{0:d} To {1:d}", GLDataViewModel.StartDate, GLDataViewModel.EndDate);
            SetPeriod13Note(GLDataViewModel.P13Option != Period13Options.Combined);
        }
    }
}
