/*
 * Code-behind for a customer ledger report view: it fills the date-range field, computes group
 * footer totals, and handles drilldown clicks. Each footer handler either sums over the group's
 * rows or, for balance, takes the last row. It then formats the result as a foreign-currency
 * amount using the first row's currency when multi-currency is on, or as plain currency otherwise.
 * A data cell drilldown opens the business event for that row, and a group header drilldown opens
 * the customer card. IsCellDrilldownEnable uses the same empty-field rules that OnReportDrilldown
 * checks again, so cells with nothing to show are neither enabled nor acted on.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Additional;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Additional.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Additional.Base;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class CustomerLedgerView : ReportView
	{
		/// <summary>
		/// Null when DataViewModel is absent or of another type, so callers check it before use.
		/// </summary>
		private CustomerLedgerDataViewModel CustomerDataViewModel
		{
			get { return this.DataViewModel as CustomerLedgerDataViewModel; }
		}

		public CustomerLedgerView()
		{
			this.InitializeComponent();
			// The footer controls exist only after InitializeComponent, so the handlers are
			// attached here, once per view.
			this.TotalDebit.Calc += TotalDebit_Calc;
			this.TotalCredit.Calc += TotalCredit_Calc;
			this.TotalTransactionAmount.Calc += TotalTransactionAmount_Calc;
			this.TotalBalance.Calc += TotalBalance_Calc;
		}

		protected override void SetBaseReportFields()
		{
			if (this.CustomerDataViewModel != null)
			{
				// Both dates are read with .Value, so StartDate and EndDate must be set whenever
				// the view model is present.
				this.SetReportDateRangeField(this.CustomerDataViewModel.StartDate.Value, this.CustomerDataViewModel.EndDate.Value);
			}
		}

		private void TotalDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal debit = 0;

			// Sums DebitAmount over every row in the group; for example, rows of 100 and 25.50
			// give 125.50.
			debit = e.Group.Items.Cast<RFCustomerLedgerDataModel>().Sum(a => a.DebitAmount);

			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				// The first row's currency stands for the whole group; if it has none, the total
				// falls through to plain currency formatting.
				var customerLedger = e.Group.Items.Cast<RFCustomerLedgerDataModel>().FirstOrDefault();
				if (customerLedger != null && customerLedger.Currency != null)
				{
					e.CalculationOutput = DataModelsService.RFDataViewModelFactory.GetNewForeignCurrencyAmount(customerLedger.Currency, debit);
					return;
				}
			}
			string debitAmount = debit.FormatCurrency();
			e.CalculationOutput = debitAmount;
		}

		private void TotalCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal credit = 0;

			// Same pattern as the debit total, summing CreditAmount instead.
			credit = e.Group.Items.Cast<RFCustomerLedgerDataModel>().Sum(a => a.CreditAmount);

			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var customerLedger = e.Group.Items.Cast<RFCustomerLedgerDataModel>().FirstOrDefault();
				if (customerLedger != null && customerLedger.Currency != null)
				{
					e.CalculationOutput = DataModelsService.RFDataViewModelFactory.GetNewForeignCurrencyAmount(customerLedger.Currency, credit);
					return;
				}
			}
			string creditAmount = credit.FormatCurrency();
			e.CalculationOutput = creditAmount;
		}

		private void TotalTransactionAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal transactionAmount = 0;

			// Same pattern again, summing TransactionAmount.
			transactionAmount = e.Group.Items.Cast<RFCustomerLedgerDataModel>().Sum(a => a.TransactionAmount);

			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var customerLedger = e.Group.Items.Cast<RFCustomerLedgerDataModel>().FirstOrDefault();
				if (customerLedger != null && customerLedger.Currency != null)
				{
					e.CalculationOutput = DataModelsService.RFDataViewModelFactory.GetNewForeignCurrencyAmount(customerLedger.Currency, transactionAmount);
					return;
				}
			}
			string TotalTransactionAmount = transactionAmount.FormatCurrency();
			e.CalculationOutput = TotalTransactionAmount;
		}

		public void TotalBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			RFCustomerLedgerDataModel customerLedger;
			// The footer shows the last row's balance rather than a sum; for example, rows with
			// balances 100, 60 and 80 show 80. An empty group leaves the output unset.
			customerLedger = e.Group.Items.Cast<RFCustomerLedgerDataModel>().LastOrDefault();
			if (customerLedger == null)
				return;
			decimal balance = customerLedger.Balance;

			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				// Currency still comes from the first row, matching the other footer totals.
				var data = e.Group.Items.Cast<RFCustomerLedgerDataModel>().FirstOrDefault();
				if (data != null && data.Currency != null)
				{
					e.CalculationOutput = DataModelsService.RFDataViewModelFactory.GetNewForeignCurrencyAmount(data.Currency, balance);
					return;
				}
			}

			string balanceAmount = balance.FormatCurrency();
			e.CalculationOutput = balanceAmount;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				
				string columnName = string.Empty;
				RFCustomerLedgerDataModel customerLedger = null;
				// Resolves the clicked column name and row; if either cannot be resolved, nothing
				// happens.
				if (!this.GetDrilldownCellDetails<RFCustomerLedgerDataModel>(drillDownArgs, out columnName, out customerLedger))
					return;
				// Rows without a card are never drillable, matching IsCellDrilldownEnable.
				if (customerLedger.Card == null)
					return;
				switch (columnName)
				{
					case "DateOccurred":
					case "InvoiceNo":
					case "Source":
					case "Memo":
					case "ViewDebitAmount":
					case "ViewCreditAmount":
					case "ViewTransactionAmount":
					case "ViewBalance":
						// Source, Memo and the debit and credit display strings react only when
						// non-empty, so a click on a blank Memo cell is ignored.
						if (columnName == "Source" && string.IsNullOrEmpty(customerLedger.Source) 
							|| columnName == "Memo" && string.IsNullOrEmpty(customerLedger.Memo)
							|| columnName == "ViewDebitAmount" && string.IsNullOrEmpty(customerLedger.ViewDebitAmount)
							|| columnName == "ViewCreditAmount" && string.IsNullOrEmpty(customerLedger.ViewCreditAmount))
						{
							return;
						}
						// Every listed column opens the same business event, keyed by the row's
						// Id; columns not listed do nothing.
						App.RFDataViewModelFactory.ShowBusinessEventUIView(customerLedger.Id);
						break;
				}
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				var item = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
				// Only header text blocks flagged for drilldown respond.
				if (item == null || !item.IsDrillDownEnabled)
					return;
				RFCustomerLedgerDataModel customerLedger = null;
				if (!this.GetDrilldownGroupHeader<RFCustomerLedgerDataModel>(drillDownArgs, out customerLedger))
					return;

				// Opens the standard customer card detail for the card of the row behind the
				// header.
				DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(customerLedger.Card.Id, CardType.Customer , CardDetailType.RFStandard);
			}
		}

		/// <summary>
		/// Decides whether a cell is shown as drillable, repeating the checks in OnReportDrilldown
		/// so that enabled cells and click behavior agree. Columns outside the four named ones,
		/// such as InvoiceNo, are enabled whenever the row has a card.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFCustomerLedgerDataModel customerLedger = dataModel as RFCustomerLedgerDataModel;
			if (customerLedger == null || customerLedger.Card == null)
				return false;

			if (columnName == "Source" || columnName == "Memo" || columnName == "ViewDebitAmount" || columnName == "ViewCreditAmount")
			{
				if (columnName == "Source" && string.IsNullOrEmpty(customerLedger.Source)
							|| columnName == "Memo" && string.IsNullOrEmpty(customerLedger.Memo)
							|| columnName == "ViewDebitAmount" && string.IsNullOrEmpty(customerLedger.ViewDebitAmount)
							|| columnName == "ViewCreditAmount" && string.IsNullOrEmpty(customerLedger.ViewCreditAmount))
				{
					return false;
				}
			}

			return true;
		}
	}
}
