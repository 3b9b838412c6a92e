/*
 * Code-behind for the tax information reconciliation summary report. The constructor wires footer
 * calculation handlers. These write label text stamped with the report end date, plus the actual,
 * expected and out-of-balance amounts for each account group. The amounts are refetched from the
 * typed data view model each time a footer cell is calculated. Drilldowns branch by kind. Tax code
 * cells open the tax code editor, and group headers open the account editor. Qualifying group
 * footers open a transaction search for the account, with a date window that depends on the
 * account type. The record lookups go through TaxInformationReconciliationHelper.
 */
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Controls;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
    /// <summary>
    /// Interaction logic for TaxInformationReconciliationSummaryView.xaml
    /// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class TaxInformationReconciliationSummaryView : ReportView
    {
		///<summary>
		/// Constructor of the Tax Information Reconciliation Summary Report
		/// </summary>
        public TaxInformationReconciliationSummaryView()
        {
            InitializeComponent();
            // Each footer control gets its own Calc handler. The two label handlers only format
            // text, and the three amount handlers share SetBalances.
            AsOfDateActualBalance.Calc += AsOfDateActualBalance_Text;
            AsOfDateExpectedBalance.Calc += AsOfDateExpectedBalance_Text;
            ActualBalance.Calc += ActualBalance_Calc;
            ExpectedBalance.Calc += ExpectedBalance_Calc;
            OutOfBalance.Calc += OutOfBalance_Calc;
        }

        #region Properties

        ///<summary>
		/// Returns TaxInformationReconciliationSummaryDataViewModel as TaxReconSummaryDataViewModel
		/// </summary>
        private TaxInformationReconciliationSummaryDataViewModel TaxReconSummaryDataViewModel
        {
            get
            {
                return DataViewModel as TaxInformationReconciliationSummaryDataViewModel;
            }
        }

        #endregion

        /// <summary>
        /// Scratch values written by SetBalances and read straight after by the calling handler;
        /// they carry no state between footer calculations.
        /// </summary>
        private decimal _actualBalance;
        private decimal _expectedBalance;
        private decimal _outOfBalance;

		#region FooterItem Events

		private void AsOfDateActualBalance_Text(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;
			
			// The end date uses the short date pattern ("d") of the current culture. The handler
			// assumes a typed view model is attached, because it dereferences
			// TaxReconSummaryDataViewModel without a null check.
			e.CalculationOutput = "Actual Account Balance on   " + TaxReconSummaryDataViewModel.EndDate.ToString("d") + ":";
		}

		private void AsOfDateExpectedBalance_Text(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;
			
			e.CalculationOutput = "Expected Account Balance on   " + TaxReconSummaryDataViewModel.EndDate.ToString("d") + ":";
		}

		private void ActualBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;

			// The balances are recomputed for this footer's group before formatting, so the value
			// shown always belongs to the group being calculated.
			SetBalances(e);
			
			e.CalculationOutput = _actualBalance.FormatCurrency();
		}

        private void ExpectedBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            SetBalances(e);

            e.CalculationOutput = _expectedBalance.FormatCurrency();
        }

        private void OutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            SetBalances(e);

            e.CalculationOutput = _outOfBalance.FormatCurrency();
        }

        /// <summary>
        /// Reads the account type and identifier from the group key, which must be an
        /// RFTaxInformationReconciliationAccountGroupingDataModel. Any other key type makes the
        /// casts throw InvalidCastException.
        /// </summary>
        private void SetBalances(GroupFooterTextCalcEventArgs e)
        {
            var accountType = ((RFTaxInformationReconciliationAccountGroupingDataModel)e.Group.Name).AccountType;
            var accountIdentifier = ((RFTaxInformationReconciliationAccountGroupingDataModel)e.Group.Name).AccountIdentifier;

            // Actual and expected balances are looked up per account. Both calls pass the same
            // type and identifier pair.
            _actualBalance = TaxReconSummaryDataViewModel.GetActualAccountBalance(accountType, accountIdentifier);
            _expectedBalance = TaxReconSummaryDataViewModel.GetExpectedAccountBalance(accountType, accountIdentifier);
            // Unlike the two balances above, this value comes from the view model's OutOfBalance
            // property and takes no account arguments.
            _outOfBalance = TaxReconSummaryDataViewModel.OutOfBalance;
        }

		#endregion

        /// <summary>
        /// Override Report Drilldown for data record events
        /// </summary>
        /// <param name="drillDownArgs">Drill Down Arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            #region Data record drill

            // At most one of the three blocks below runs, because each one tests a different
            // DrilldownType value.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs as ReportDataRecordDrilldownEventArgs != null)
            {
                RFTaxInformationReconciliationSummaryDataModel dataReocrd = null;
                string fName = string.Empty;
                if (!TaxInformationReconciliationHelper.GetDrilldownCellDetails(this, drillDownArgs, out fName, out dataReocrd)) return;

                // Only the three tax code columns open a window, the same set that
                // IsCellDrilldownEnable reports as drillable. Other columns fall through and do
                // nothing.
                switch (fName)
                {
                    case "Code":
                    case "Description":
                    case "PercentRate":
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.TaxCodeDetailsMaintain, typeof(ITaxCode), dataReocrd.TaxCodeId, EditMode.Edit);
                        break;
                }
            }

            #endregion
            #region Group Header Drill

            // Group header drilldown opens the account maintenance window for the account behind
            // the header's first matching record.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                drillDownArgs as ReportGroupHeaderDrilldownEventArgs != null)
            {
                // The header must be an RFTextBlock with drilldown enabled; otherwise the whole
                // method returns.
                var groupRecord = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).Sender as RFTextBlock;
                if (groupRecord == null || !groupRecord.IsDrillDownEnabled) return;

                RFTaxInformationReconciliationSummaryDataModel drillDownDetails = null;
                if (!TaxInformationReconciliationHelper.GetDrilldownGroupHeaderDetails(this, drillDownArgs, out drillDownDetails)) return;

                RFDataViewModelFactory.ShowUIWindow(UIViewType.AccountsMaintain, typeof(IAccount), drillDownDetails.AccountRecordID, EditMode.Edit);
            }
            #endregion
            #region Group Footer Drill

            if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter &&
                drillDownArgs as ReportGroupFooterDrilldownEventArgs != null)
            {
                // Groups keyed by a plain string get no footer drilldown.
                if ((drillDownArgs as ReportGroupFooterDrilldownEventArgs).GroupByItem is string)
                    return;

                // When the group key is an account grouping model, the drilldown continues only if
                // its GroupID equals 3. Other group key types are not filtered here.
                if (
                    (drillDownArgs as ReportGroupFooterDrilldownEventArgs).GroupByItem as
                    RFTaxInformationReconciliationAccountGroupingDataModel != null &&
                    ((drillDownArgs as ReportGroupFooterDrilldownEventArgs).GroupByItem as
                     RFTaxInformationReconciliationAccountGroupingDataModel).GroupID != 3)
                    return;

                // The footer must be a FooterItem with drilldown enabled before any record lookup
                // happens.
                var footerItem = (drillDownArgs as ReportGroupFooterDrilldownEventArgs).Sender as FooterItem;
                if (footerItem == null || !footerItem.IsDrillDownEnabled) return;

                RFTaxInformationReconciliationSummaryDataModel drillDownDetails = null;
                if (!TaxInformationReconciliationHelper.GetDrilldownGroupFooterDetails(this, drillDownArgs, out drillDownDetails)) return;

                object[] args = null;
                var findTransFilter = new FindTransactionsSearchFilter();
                findTransFilter.AccountID = drillDownDetails.AccountRecordID;

                // Picks the search start date from the account type. Asset, Liability and Equity
                // accounts use the report start date. Income, CostOfSales, Expense, OtherIncome
                // and OtherExpense use the current financial year start. For example, an Expense
                // account searches from CurrentFinancialYearStartDate up to the report end date.
                switch (drillDownDetails.AccountType)
                {
                    case AccountType.Asset:
                    case AccountType.Liability:
                    case AccountType.Equity:
                        findTransFilter.FromDate = TaxReconSummaryDataViewModel.StartDate;
                        break;
                    case AccountType.Income:
                    case AccountType.CostOfSales:
                    case AccountType.Expense:
                    case AccountType.OtherIncome:
                    case AccountType.OtherExpense:
                        findTransFilter.FromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                        break;
                    default:
                        findTransFilter.FromDate = TaxReconSummaryDataViewModel.StartDate;
                        break;
                }
                // Every account type shares the same end of the window, the report end date.
                findTransFilter.ToDate = TaxReconSummaryDataViewModel.EndDate;
                // The filter and the JournalTransaction search type go to the find transactions
                // window as extra arguments.
                args = new object[] { findTransFilter, FindTransactionsType.JournalTransaction };

                RFDataViewModelFactory.ShowUIWindow(UIViewType.FindTransactionsSummary, typeof(IAccount),
                                                    drillDownDetails.AccountRecordID, EditMode.Edit, args);
            }
            #endregion
        }

		#region Overrides

        /// <summary>
        /// Is cell drilldown enable
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <param name="dataModel">Data Context</param>
        /// <returns>true or false</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Drilldown depends only on the column name; the data model is not inspected here.
            switch (columnName)
            {
                case "Code":
                case "Description":
                case "PercentRate":
                    return true;
            }
            return false;
        }

        ///<summary>
        /// Sets base class fields (e.g. start date, end date, etc)
        ///</summary>
        protected override void SetBaseReportFields()
        {
            // Without a typed view model, the date range field and the period 13 note are left
            // unset.
            if (TaxReconSummaryDataViewModel == null) return;

            SetReportDateRangeField(TaxReconSummaryDataViewModel.StartDate, TaxReconSummaryDataViewModel.EndDate);
            // The period 13 note is shown for any option except Hide.
            SetPeriod13Note(TaxReconSummaryDataViewModel.SelectedPeriod13Option != Period13Options.Hide);
        }

		#endregion
	}
}
