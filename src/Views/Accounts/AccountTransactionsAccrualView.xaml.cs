/*
 * Report view listing account transactions on an accrual basis, grouped by account with debit and
 * credit totals in the group footers. The constructor sets the invoice column header by product
 * code and hooks the footer Calc handlers. These sum the group's Debit or Credit, counting null as
 * zero, and format the sum through GetForeignCurrencyAmount using the first row's currency. A
 * drilldown on a data row opens the business event behind that row, provided IsCellDrilldownEnable
 * accepts the cell. A drilldown on a group header opens a read-only find-transactions search for
 * that account over the report's date range.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
	/// Interaction logic for AccountTransactionsAccrualView.xaml
	/// </summary>
	public partial class AccountTransactionsAccrualView : ReportView
	{
		public AccountTransactionsAccrualView()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because clmInvNumber is created by it.
			InitializeReportColumnHeaders();
			this.totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);
			this.totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);
		}

		private void InitializeReportColumnHeaders()
		{
			// Only these three product codes change the header; any other keeps the header from
			// XAML.
			switch (RFDataViewModelFactory.ProductProfile.ProductCode)
			{
				case ProductCode.ImportServicesEssentials:
					this.clmInvNumber.Header = "Inv No.";
					return;
				case ProductCode.NZBasic:
				case ProductCode.NZPro:
					this.clmInvNumber.Header = "Inv/P.O. No.";
					return;
				default:
					return;
			}
		}

		/// <summary>
		/// Null when the data view model is of another type; SetBaseReportFields checks for this,
		/// but the group-header drilldown uses it directly.
		/// </summary>
		private AccountTransactionsAccrualDataViewModel AccrualDataViewModel
		{
			get { return base.DataViewModel as AccountTransactionsAccrualDataViewModel; }
		}

		private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Totals are computed only for groups whose Name implements IRptAccountCustom; other
			// groups leave CalculationOutput unset.
			if (e.Group.Name is global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts.IRptAccountCustom)
			{
				// Null debits count as zero, so rows with 100, null and 25.50 total 125.50; the
				// cast throws if a group item is not an accrual data model.
				decimal totalDebit = e.Group.Items.Cast<RFAccountTransactionsAccrualDataModel>().Sum(a => a.Debit.GetValueOrDefault(0));
				RFAccountTransactionsAccrualDataModel firstRecItem = e.Group.Items.Cast<RFAccountTransactionsAccrualDataModel>().FirstOrDefault();
				// An empty group has no first row, so no output is set; otherwise the whole sum is
				// formatted in the first row's currency.
				if (firstRecItem != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstRecItem.Currency, totalDebit);
				}
			}
		}

		private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group.Name is global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts.IRptAccountCustom)
			{
				// Same steps as OnSumTotalDebit, applied to the Credit values.
				decimal totalCredit = e.Group.Items.Cast<RFAccountTransactionsAccrualDataModel>().Sum(a => a.Credit.GetValueOrDefault(0));
				RFAccountTransactionsAccrualDataModel firstRecItem = e.Group.Items.Cast<RFAccountTransactionsAccrualDataModel>().FirstOrDefault();
				if (firstRecItem != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstRecItem.Currency, totalCredit);
				}
			}
		}

		#region Event Handlers
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFAccountTransactionsAccrualDataModel acctAccrual = dataModel as RFAccountTransactionsAccrualDataModel;

			// Retained-earnings event rows are never drillable, whatever the column.
			if (acctAccrual != null && !acctAccrual.IsRetainedEarningEvent)
			{
				// Date is always drillable, most other columns only when their value is non-empty,
				// and Job columns need a Job; Job.PercentCompleted needs only the Job itself.
				switch (columnName)
				{
					case "Date":
						return true;
					case "IdNumber":
						return !string.IsNullOrEmpty(acctAccrual.IdNumber);
					case "Source":
						return !string.IsNullOrEmpty(acctAccrual.Source);
					case "MemoOrPayee":
						return !string.IsNullOrEmpty(acctAccrual.MemoOrPayee);
					case "DebitString":
						return !string.IsNullOrEmpty(acctAccrual.DebitString);
					case "CreditString":
						return !string.IsNullOrEmpty(acctAccrual.CreditString);
					case "InvNumber":
						return !string.IsNullOrEmpty(acctAccrual.InvNumber);
					case "Terms":
						return !string.IsNullOrEmpty(acctAccrual.Terms);
					case "Comments":
						return !string.IsNullOrEmpty(acctAccrual.Comments);
					case "DueDate":
						return acctAccrual.DueDate != null;
					case "Salesperson":
						return !string.IsNullOrEmpty(acctAccrual.Salesperson);
					case "ReconciledDate":
						return acctAccrual.ReconciledDate != null;
					case "Memo":
						return !string.IsNullOrEmpty(acctAccrual.Memo);
					case "CardName":
						return !string.IsNullOrEmpty(acctAccrual.CardName);
					case "TransactionPayee":
						return !string.IsNullOrEmpty(acctAccrual.TransactionPayee);
					case "AllocationMemo":
						return !string.IsNullOrEmpty(acctAccrual.AllocationMemo);
					case "JournalTransaction_ForeignCurrencyCode":
						return !string.IsNullOrEmpty(acctAccrual.JournalTransaction_ForeignCurrencyCode);
					case "Job.Identifier":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Identifier);
					case "Job.SubJobOf":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.SubJobOf);
					case "Job.Name":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Name);
					case "Job.Description":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Description);
					case "Job.Contact":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Contact);
					case "Job.PercentCompleted":
						return acctAccrual.Job != null;
					case "Job.StartDate":
						return acctAccrual.Job != null && acctAccrual.Job.StartDate != null;
					case "Job.EndDate":
						return acctAccrual.Job != null && acctAccrual.Job.EndDate != null;
					case "Job.Manager":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Manager);
					case "Job.LinkedCustomerName":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.LinkedCustomerName);
					case "Job.StatusText":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.StatusText);
					case "Job.Reimbursable":
						return acctAccrual.Job != null && !string.IsNullOrEmpty(acctAccrual.Job.Reimbursable);
					default:
						break;
				}
			}

			return false;
		} // End method IsCellDrilldownEnable

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Handle child drilldown.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
				drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFAccountTransactionsAccrualDataModel acctAccrual = null;
				string drilldownCell = string.Empty;

				if (!this.GetDrilldownCellDetails(drillDownArgs, out drilldownCell, out acctAccrual))
				{
					return;
				}

				// Applies the same rule as the grid, so a click on an empty or disabled cell opens
				// nothing.
				if (!IsCellDrilldownEnable(drilldownCell, acctAccrual))
				{
					return;
				}

				// Opens the business event that produced this transaction row.
				VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(acctAccrual.BusinessEventId);

				// Handle parent DrillDown - Group Header Row;
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
					drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFAccountTransactionsAccrualDataModel acctAccrual = null;
				// Supplies a row model from the clicked group, whose AccountId identifies the
				// account.
				if (!this.GetDrilldownGroupHeader(drillDownArgs, out acctAccrual))
				{
					return;
				}

				UIViewType uiViewType = UIViewType.FindTransactions;
				Type type = acctAccrual.GetType();
				// The search is keyed by the account id rather than the business event.
				int selectedId = acctAccrual.AccountId;
				object[] extraParas = null;

				// Uses the report's own start and end dates, so the search covers the same period
				// as the report.
				FindTransactionsSearchFilter findTransactionsSearchFilter = new FindTransactionsSearchFilter()
				{
					AccountID = acctAccrual.AccountId,
					FromDate = AccrualDataViewModel.StartDate,
					ToDate = AccrualDataViewModel.EndDate,
				};
				extraParas = new object[] { findTransactionsSearchFilter, FindTransactionsType.Transactions };

				RFDataViewModelFactory.ShowUIWindow(uiViewType, type, selectedId, EditMode.ReadOnly, extraParas);
			}
		} // End method OnReportDrilldown

		/// <summary>
		/// Sets up the base report fields
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// Verify that we have a properly typed data context
			if (this.AccrualDataViewModel == null)
			{
				return;
			}

			// The .Value calls throw if either date is null, so both dates must be set before the
			// fields are built.
			this.SetReportDateRangeField(AccrualDataViewModel.StartDate.Value, AccrualDataViewModel.EndDate.Value);

			// The period-13 note is shown for every period-13 option other than No.
			SetPeriod13Note(AccrualDataViewModel.P13Option != VALNEVIK.Huxley.API.Enums.Period13Options.No);
		}
		#endregion Event Handlers
	}
}
