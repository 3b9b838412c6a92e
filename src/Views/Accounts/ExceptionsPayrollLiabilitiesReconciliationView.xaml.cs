/*
 * Code-behind for a payroll liabilities reconciliation report. Each group footer shows the group's
 * debit and credit totals and the difference between them, placed in the debit column when debits
 * exceed credits and in the credit column when credits exceed debits. The footer handlers are
 * static and recompute the totals from the group's items on every call, so they keep no state. A
 * data context change sets the year-end adjustment label, SetBaseReportFields binds the period
 * text, and drilldown opens a business event for a row or an account for a group header.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Properties;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.Decorators;
namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	public partial class ExceptionsPayrollLiabilitiesReconciliationView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
	{
		public ExceptionsPayrollLiabilitiesReconciliationView()
		{
			this.InitializeComponent();
			// The handlers are static because each one reads everything it needs from its event
			// args.
			this.DebitTotal.Calc += ExceptionsPayrollLiabilitiesReconciliationView.DebitTotalCalc;
			this.CreditTotal.Calc += ExceptionsPayrollLiabilitiesReconciliationView.CreditTotalCalc;
			this.DifferenceFooterDebit.Calc += ExceptionsPayrollLiabilitiesReconciliationView.FooterDebitDifference;
			this.DifferenceFooterCredit.Calc += ExceptionsPayrollLiabilitiesReconciliationView.FooterCreditDifference;
		}
		private static void CreditTotalCalc(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			// The total is converted to display text with a null second argument.
			e.CalculationOutput = VALNEVIK.Huxley.RF.Core.Services.Data.CurrencyConverter.Convert(ExceptionsPayrollLiabilitiesReconciliationView.GetCreditTotal(e), null);
		}
		private static decimal GetCreditTotal(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			decimal amount = 0m;
			if (e.Group != null)
			{
				// Cast throws if the group holds any other type; a null credit counts as zero, so
				// credits of 40, null and 60 give 100.
				amount = (from a in e.Group.Items.Cast<VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel>()
				select a.TransAmtCredit ?? 0m).Sum();
			}
			return amount;
		}
		private static void DebitTotalCalc(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = VALNEVIK.Huxley.RF.Core.Services.Data.CurrencyConverter.Convert(ExceptionsPayrollLiabilitiesReconciliationView.GetDebitTotal(e), null);
		}
		private static decimal GetDebitTotal(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			decimal amount = 0m;
			if (e.Group != null)
			{
				// Null debits count as zero in the same way, so debits of 150 and null give 150.
				amount = (from a in e.Group.Items.Cast<VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel>()
				select a.TransAmtDebit ?? 0m).Sum();
			}
			return amount;
		}
		private static void FooterDebitDifference(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			// A positive difference (debits above credits) is shown here as its absolute value;
			// zero or negative leaves this footer empty. For example, debits 150 and credits 100
			// put 50 in the debit footer.
			string difference = string.Empty;
			decimal diffValue = ExceptionsPayrollLiabilitiesReconciliationView.GetDifference(e);
			if (diffValue > 0m)
			{
				difference = VALNEVIK.Huxley.RF.Core.Services.Data.CurrencyConverter.Convert(Math.Abs(diffValue), null).ToString();
			}
			e.CalculationOutput = difference;
		}
		private static void FooterCreditDifference(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			string difference = string.Empty;
			decimal diffValue = ExceptionsPayrollLiabilitiesReconciliationView.GetDifference(e);
			// The mirror case: credits above debits show the absolute value here, so debits 100
			// and credits 150 put 50 in the credit footer. When debits equal credits, both footers
			// stay empty.
			if (diffValue < 0m)
			{
				difference = VALNEVIK.Huxley.RF.Core.Services.Data.CurrencyConverter.Convert(Math.Abs(diffValue), null).ToString();
			}
			e.CalculationOutput = difference;
		}
		/// <summary>
		/// Sums each side again from the group, so the result is debit minus credit.
		/// </summary>
		private static decimal GetDifference(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			decimal creditValue = ExceptionsPayrollLiabilitiesReconciliationView.GetCreditTotal(e);
			decimal debitValue = ExceptionsPayrollLiabilitiesReconciliationView.GetDebitTotal(e);
			return debitValue - creditValue;
		}
		protected override void SetBaseReportFields()
		{
			if (base.DataViewModel != null)
			{
				// The date range text is bound to the view model's PeriodString rather than set
				// once.
				this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
				this.ReportDateRangeField.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding("PeriodString")
				{
					Source = base.DataViewModel
				});
			}
		}
		protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
		{
			base.OnViewDataContextChanged(e);
			VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions.ExceptionsPayrollLiabilitiesReconciliationDataViewModel dataViewModel = base.DataViewModel as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions.ExceptionsPayrollLiabilitiesReconciliationDataViewModel;
			if (dataViewModel != null)
			{
				// The label is cleared for non-adjustment data, so switching the data context does
				// not leave stale text behind.
				this.txtIsAdjustment.Text = (dataViewModel.IsAdjustmentTransactions ? "*Year-End Adjustments" : "");
			}
		}
		internal override void OnReportDrilldown(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDrilldownEventArgs drillDownArgs)
		{
			// The base handling runs first. The data-record check and the group-header check are
			// then tested independently of each other.
			base.OnReportDrilldown(drillDownArgs);
			if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.DataRecord)
			{
				VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs dataRecordDrilldownArgs = drillDownArgs as VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs;
				if (dataRecordDrilldownArgs != null)
				{
					VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel dataObject = dataRecordDrilldownArgs.DataObject as VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel;
					if (dataObject != null)
					{
						int? eventId = dataObject.EventId;
						// Rows without an event id open nothing, matching IsCellDrilldownEnable,
						// which disables every cell on such rows.
						if (eventId != null)
						{
							VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataObject.EventId.Value);
						}
					}
				}
			}
			if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.GroupHeader)
			{
				VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroupHeaderDrilldownEventArgs groupHeaderDrilldownArgs = drillDownArgs as VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroupHeaderDrilldownEventArgs;
				if (groupHeaderDrilldownArgs != null)
				{
					VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.ExceptionsPayrollLiabilitiesReconciliationAccountDetailsDataModel accountDetails = groupHeaderDrilldownArgs.GroupByItem as VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.ExceptionsPayrollLiabilitiesReconciliationAccountDetailsDataModel;
					if (accountDetails != null)
					{
						// Opens the grouped account read-only, passing no interface type and no
						// extra parameters.
						VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(VALNEVIK.Huxley.UI.API.Base.UIViewType.Account, null, accountDetails.Id, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, null);
					}
				}
			}
		}
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel account = dataModel as VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions.RFExceptionsPayrollLiabilitiesReconciliationDataModel;
			// No cell is drillable on a row without an event id; JournalDesc is drillable only
			// when it has text, and unlisted columns never are.
			if (account != null && account.EventId != null)
			{
				switch (columnName)
				{
				case "JobNumber":
				case "EventMemo":
				case "JournalTypeString":
				case "JournalDate":
				case "TransAmtDebit":
				case "TransAmtCredit":
					return true;
				case "JournalDesc":
					return !string.IsNullOrEmpty(account.JournalDesc);
				}
			}
			return false;
		}
	}
}
