/*
 * Drives a WPF receivables reconciliation summary report whose rows are grouped, with calculated
 * group footers and cells that can be clicked to open other windows. The constructor hides the
 * total footers when multi-currency is on and attaches one Calc handler per footer cell. Each
 * handler sums decimal properties by reflection over a CollectionViewGroup tree. In
 * originating-currency mode, the grand-total sums switch to the "Originating" properties. When the
 * data context changes, OnViewDataContextChanged sets footer visibility again and rebinds the
 * amount columns between local and originating properties. IsCellDrilldownEnable gates each click,
 * and OnReportDrilldown sends it to a business event, a receivable analysis, an invoice
 * transaction list or a tab of the customer card.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.DataGridControl;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Presentation;
using VALNEVIK.Huxley.RF.Reports.Commands;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Resources.Icons;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using RibbonControlsLibrary;
using RibbonControlsLibrary.RFGrid;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class ReceivablesReconciliationSummaryMulticurrencyView : ReportView
	{
		/// <summary>
		/// Is null when DataViewModel is null or of another type; only SetBaseReportFields and
		/// OnViewDataContextChanged check for that before using it.
		/// </summary>
		private ReceivablesReconciliationSummaryDataViewModel ReceivablesDataViewModel
		{
			get { return DataViewModel as ReceivablesReconciliationSummaryDataViewModel; }
		}

		/// <summary>
		/// The margin the date range field had before this view moved it; every shift is measured
		/// from this value.
		/// </summary>
		private Thickness? originalDateRangeMargin;
		/// <summary>
		/// The margin this view last gave the date range field, kept so a later layout pass can
		/// tell whether the field still carries the shifted margin.
		/// </summary>
		private Thickness? shiftedDateRangeMargin;

		public ReceivablesReconciliationSummaryMulticurrencyView()
			:
			base()
		{
			InitializeComponent();
			// UpdateBaseReportControlsLayout finds this block again by the id "TITLE_SUBHEADER",
			// so both places must use the same id.
			HeaderItems.Add(new RFTextBlock { CanDelete = false, RFControlId = "TITLE_SUBHEADER", FontWeight = FontWeights.Bold });

			// With multi-currency on, the grand total, percent, balance, out-of-balance and
			// customer total sections start collapsed; OnViewDataContextChanged later sets them
			// again from the current filters.
			bool multiCurrency = RFDataViewModelFactory.UseMultiCurrency;
			var totalsVisibility = multiCurrency ? Visibility.Collapsed : Visibility.Visible;
			groupGrandTotal.GroupFooterVisiblity = totalsVisibility;
			groupGrandPercent.GroupFooterVisiblity = totalsVisibility;
			groupAccountBalance.GroupFooterVisiblity = totalsVisibility;
			groupOutOfBalance.GroupFooterVisiblity = totalsVisibility;
			//Customer total which will be hidden in report footer in multi currency
			CustomerTotal.GroupFooterVisiblity = totalsVisibility;
			CustomerTotal.GroupHeaderVisiblity = totalsVisibility;

			// Each Calc handler supplies the text of one footer cell whenever the grid computes
			// that footer for a group.
			TotalAmount.Calc += TotalAmount_Calc;
			TotalPeriod1.Calc += TotalPeriod1_Calc;
			TotalPeriod2.Calc += TotalPeriod2_Calc;
			TotalPeriod3.Calc += TotalPeriod3_Calc;
			TotalPeriod4.Calc += TotalPeriod4_Calc;

			PercentPeriod1.Calc += PercentPeriod1_Calc;
			PercentPeriod2.Calc += PercentPeriod2_Calc;
			PercentPeriod3.Calc += PercentPeriod3_Calc;
			PercentPeriod4.Calc += PercentPeriod4_Calc;

			// Balance footers use the per-customer AccountBalance rather than a sum; see
			// AmountBalanceCalc.
			footerBalance.Calc += footerBalance_Calc;
			footerOutOfBalance.Calc += footerOutOfBalance_Calc;

			//footer for customers
			CustomerAmount.Calc += CustomerAmount_Calc;
			// Only the customer amount handler, attached just above, also shows or hides the whole
			// customer footer row; the period handlers only fill text.
			CustomerPeriod1.Calc += CustomerPeriod1_Calc;
			CustomerPeriod2.Calc += CustomerPeriod2_Calc;
			CustomerPeriod3.Calc += CustomerPeriod3_Calc;
			CustomerPeriod4.Calc += CustomerPeriod4_Calc;
		}

		protected override void UpdateBaseReportControlsLayout()
		{
			// The base layout runs first, so the date range field and its margin are in place
			// before they are read here.
			base.UpdateBaseReportControlsLayout();

			if (ReportDateRangeField != null)
			{
				// SingleOrDefault throws if two header items carry this id; the constructor adds
				// exactly one.
				var titleSubHeaderControl = HeaderItems.OfType<RFTextBlock>().SingleOrDefault(a => a.RFControlId == "TITLE_SUBHEADER");
				if (titleSubHeaderControl != null)
				{
					// The subheader names either originating currency or the local currency's name
					// with its code in brackets.
					if (ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency)
					{
						titleSubHeaderControl.Text = "Transactions shown in originating currency";
					}
					else
					{
						var localCurrencyCode = ReceivablesDataViewModel.LocalCurrencyFormat.CurrencyCode;
						var localCurrencyName = ReceivablesDataViewModel.LocalCurrencyFormat.CurrencyName;
						titleSubHeaderControl.Text = $"Transactions shown in {localCurrencyName} ({localCurrencyCode})";
					}
					// On the first pass shiftedDateRangeMargin is null, so the field's margin is
					// always captured as the original. For example, with an original top of 10,
					// the field moves to 23. On the next pass the field still has 23, which equals
					// the shifted margin, so the original stays 10 and the field is not pushed to
					// 36. If something else resets the margin, that new margin becomes the
					// original.
					if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
					{
						originalDateRangeMargin = ReportDateRangeField.Margin;
					}
					// Value cannot be null here, because the first pass always assigns
					// originalDateRangeMargin.
					double reportDateRangeFieldMarginTop = originalDateRangeMargin.Value.Top;
					double reportDateRangeFieldMarginBottom = originalDateRangeMargin.Value.Bottom;
					double reportDateRangeFieldMarginleft = originalDateRangeMargin.Value.Left;
					double reportDateRangeFieldMarginRight = originalDateRangeMargin.Value.Right;

					// The date range field moves down 13 and the subheader sits 5 above the field's
					// original top, so the subheader line fits between the title and the date
					// range. The unshifted margin is kept while the field still has the margin set
					// here, so repeated layout passes do not shift it again.
					ReportDateRangeField.Margin = new Thickness(ReportDateRangeField.Margin.Left, reportDateRangeFieldMarginTop + 13, ReportDateRangeField.Margin.Right, ReportDateRangeField.Margin.Bottom);
					shiftedDateRangeMargin = ReportDateRangeField.Margin;
					// The subheader takes the original left, right and bottom with its top 5
					// lower. For example, an original top of 10 gives a subheader top of 5 and a
					// field top of 23.
					titleSubHeaderControl.Margin = new Thickness(reportDateRangeFieldMarginleft, reportDateRangeFieldMarginTop - 5, reportDateRangeFieldMarginRight, reportDateRangeFieldMarginBottom);
				}
			}

		}

		/// <summary>
		/// The as-of date is set only when present. Column headers come from view model titles:
		/// period columns 1 to 4 use indices 0 to 3, and custom list and field columns use 0 to 2.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (ReceivablesDataViewModel != null)
			{
				if (ReceivablesDataViewModel.AsOf != null)
				{
					SetReportDateField(ReceivablesDataViewModel.AsOf.Value);
				}
				this.colperiod1.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(0);
				this.colperiod2.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(1);
				this.colperiod3.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(2);
				this.colperiod4.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(3);

				colCustomList1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(0);
				colCustomList2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(1);
				colCustomList3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(2);

				colCustomField1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(0);
				colCustomField2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(1);
				colCustomField3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(2);
			}
		}

		/// <summary>
		/// Calculates the total by period/absolute amount using the select property to return the bound value
		/// </summary>
		/// <param name="e"></param>
		/// <param name="propertyName"></param>
		private void CalculateTotalOutput(GroupFooterTextCalcEventArgs e, string propertyName)
		{
			// Appending the suffix picks the originating-currency property, so "Period2" becomes
			// "Period2Originating". The resulting name must exist on
			// RFReceivablesReconciliationSummaryDataModel because it is looked up by reflection.
			if (ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency)
			{
				propertyName = propertyName + "Originating";
			}

			decimal totalValue = CollectionViewGroupTotalCalc(e.Group, propertyName);
			// "n2" gives two decimals with group separators in the current culture; for example,
			// 1234.5 becomes "1,234.50" under en-US.
			e.CalculationOutput = totalValue.ToString("n2");
		}
		/// <summary>
		/// Calculates the total by period/absolute amount using the select property to return the bound value
		/// </summary>
		/// <param name="e">Report footer args</param>
		/// <param name="propertyName">property to use to return the total value</param>
		private void CalculateCustomerOutput(GroupFooterTextCalcEventArgs e, string propertyName)
		{
			// if the selected currency is in originating currency, no need to calculate because x-rate will end up the same amount
			// we also do not need to display it if there is only one transaction, therefore the amount are always the same
			if (ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency
				|| e.Group.ItemCount <= 1)
			{
				// Returning early leaves CalculationOutput unset, so the cell shows whatever the
				// args held. Unlike CalculateTotalOutput, this path always sums the local-currency
				// property.
				return;
			}

			decimal totalValue = CollectionViewGroupTotalCalc(e.Group, propertyName);

			e.CalculationOutput = totalValue.ToString("n2");
		}

		private void CustomerAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateCustomerOutput(e, "TotalAmountDue");
			// This runs only for the amount cell and collapses the whole customer footer row when
			// the group has one item or fewer, which also hides the period cells left empty above.
			ShowHideReportFooter(e);
		}
		private void CustomerPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateCustomerOutput(e, "Period1");
		}
		private void CustomerPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateCustomerOutput(e, "Period2");
		}
		private void CustomerPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateCustomerOutput(e, "Period3");
		}
		private void CustomerPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateCustomerOutput(e, "Period4");
		}

		private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateTotalOutput(e, "TotalAmountDue");
		}
		private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateTotalOutput(e, "Period1");
		}
		private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateTotalOutput(e, "Period2");
		}
		private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateTotalOutput(e, "Period3");
		}
		private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			CalculateTotalOutput(e, "Period4");
		}

		private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Percentages always use the local-currency properties, even in originating-currency
			// mode.
			e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period1");
		}
		private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period2");
		}
		private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period3");
		}
		private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period4");
		}

		private string CalcPeriodPercentageString(CollectionViewGroup group, string period)
		{
			// The period and TotalAmountDue are summed over the same group, for example 250 of
			// 1000. How the two are turned into text, including a zero total, is left to
			// CalculationUtility.CalcPercentage.
			decimal periodValue = CollectionViewGroupTotalCalc(group, period);

			decimal totalValue = CollectionViewGroupTotalCalc(group, "TotalAmountDue");

			return CalculationUtility.CalcPercentage(periodValue, totalValue);
		}

		/// <summary>
		/// Find the sum of Decimal property on the group
		/// </summary>
		/// <param name="group"></param>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, string propertyName)
		{
			// The name must match a public property exactly; an unknown name gives a null
			// PropertyInfo, which the summing loop then dereferences at the first data row.
			var pi = typeof(RFReceivablesReconciliationSummaryDataModel).GetProperty(propertyName);
			return CollectionViewGroupTotalCalc(group, pi);
		}

		/// <summary>
		/// Find the sum of Decimal property on the group
		/// </summary>
		/// <param name="group"></param>
		/// <param name="pi"></param>
		/// <returns></returns>
		private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, System.Reflection.PropertyInfo pi)
		{
			// A null or empty group sums to zero.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}
			decimal totalValue = 0.00m;
			foreach (var item in group.Items)
			{
				// Nested groups are summed recursively, so an outer group totals every row under
				// its subgroups; items of other types are skipped.
				if (item is CollectionViewGroup)
				{
					//Recursive
					totalValue += CollectionViewGroupTotalCalc(item as CollectionViewGroup, pi);
				}
				else if (item is RFReceivablesReconciliationSummaryDataModel)
				{
					// Unboxing requires the property to be of type decimal; any other type, or a
					// null value, throws.
					totalValue += (decimal)pi.GetValue(item);
				}
			}
			return totalValue;
		}

		/// <summary>
		/// Find the sum of Amount Balance property on the group
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		private decimal AmountBalanceCalc(CollectionViewGroup group)
		{
			// A null or empty group gives zero balance.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}
			decimal accountBalance = 0.00m;
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					// For a group of groups, each subgroup's balance overwrites the previous one,
					// so the last subgroup wins. For example, subgroups with balances 500 and 700
					// give 700, not 1200.
					accountBalance = AmountBalanceCalc(item as CollectionViewGroup);
				}
				else if (item is RFReceivablesReconciliationSummaryDataModel model)
				{
					//AmountBalance is the same across the group
					return model.AccountBalance;
				}
			}
			return accountBalance;
		}

		private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Shows the group's account balance, formatted like the other totals.
			e.CalculationOutput = AmountBalanceCalc(e.Group).ToString("n2");
		}
		private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal accountBalance = AmountBalanceCalc(e.Group);
			// The amount due is summed in local currency and compared with the account balance.
			decimal total = CollectionViewGroupTotalCalc(e.Group, "TotalAmountDue");

			//Compare the value as report
			decimal cmp = total - accountBalance;
			// A positive result means receivables exceed the account balance: for example, 1200 −
			// 1000 gives "200.00"; a shortfall shows as negative.
			e.CalculationOutput = cmp.ToString("n2");
		}

		/// <summary>
		/// A null or non-summary row always gives false. Amount, period, CardName and AvgDaysToPay
		/// cells are always enabled. Date cells need a value and text cells a non-empty string. Any
		/// other column name gives false, and OnReportDrilldown stops at that result.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			//We dont need to check if user have permission for this drildown content
			//because other region has alrady done that (nav page for Card and UIView through factory)
			var data = dataModel as RFReceivablesReconciliationSummaryDataModel;
			if (data == null)
			{
				return false;
			}

			switch (columnName)
			{
				case "TotalAmountDue":
				case "VolumeDiscount":
				case "TotalAmountDueOriginating":
				case "Period1":
				case "Period2":
				case "Period3":
				case "Period4":
				case "Period1Originating":
				case "Period2Originating":
				case "Period3Originating":
				case "Period4Originating":
				case "CardName":
				case "AvgDaysToPay":
					return true;
				case "CustomList1":
					return !string.IsNullOrEmpty(data.CustomList1);
				case "CustomList2":
					return !string.IsNullOrEmpty(data.CustomList2);
				case "CustomList3":
					return !string.IsNullOrEmpty(data.CustomList3);
				case "CustomerSince":
					return data.CustomerSince.HasValue;
				case "LastSaleDate":
					return data.LastSaleDate.HasValue;
				case "LastPaymentDate":
					return data.LastPaymentDate.HasValue;
				case "CardIdentifier":
					return !string.IsNullOrEmpty(data.CardIdentifier);
				case "CustomField1":
					return !string.IsNullOrEmpty(data.CustomField1);
				case "CustomField2":
					return !string.IsNullOrEmpty(data.CustomField2);
				case "CustomField3":
					return !string.IsNullOrEmpty(data.CustomField3);
				case "Address1Contact":
					return !string.IsNullOrEmpty(data.Address1Contact);
				case "Address1Phone1":
					return !string.IsNullOrEmpty(data.Address1Phone1);
				case "Address1Address":
					return !string.IsNullOrEmpty(data.Address1Address);
				case "Address1Email":
					return !string.IsNullOrEmpty(data.Address1Email);
				case "Address2Contact":
					return !string.IsNullOrEmpty(data.Address2Contact);
				case "Address2Phone1":
					return !string.IsNullOrEmpty(data.Address2Phone1);
				case "Address2Address":
					return !string.IsNullOrEmpty(data.Address2Address);
				case "Address2Email":
					return !string.IsNullOrEmpty(data.Address2Email);
				case "TaxIdNumber":
					return !string.IsNullOrEmpty(data.TaxIdNumber);
				case "HighestInvoiceAmountString":
					return !string.IsNullOrEmpty(data.HighestInvoiceAmountString);
				case "HighestReceivablesBalanceString":
					return !string.IsNullOrEmpty(data.HighestReceivablesBalanceString);
				case "LastSaleIdentifier":
					return !string.IsNullOrEmpty(data.LastSaleIdentifier);
				case "LastPaymentIdentifier":
					return !string.IsNullOrEmpty(data.LastPaymentIdentifier);
				default:
					return false;
			}
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Only data cell clicks and group header clicks go on, and each must also carry the
			// matching event args subtype.
			bool isDataRow = drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs;
			bool isGroupHeader = drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs;
			if (!(isDataRow || isGroupHeader))
			{
				return;
			}

			string columnName;
			RFReceivablesReconciliationSummaryDataModel dataModel;
			if (isDataRow)
			{
				// Also gives up when the clicked cell's column name or row model cannot be
				// resolved.
				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
				{
					return;
				}
			}
			else
			{
				//To get any column value
				if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
				{
					return;
				}
				// A group header click behaves as a CardName click, so it ends at the final
				// fallback and opens the customer card on its Address tab.
				columnName = "CardName";
			}

			if (!IsCellDrilldownEnable(columnName, dataModel))
			{
				return;
			}

			// Defaults used by the card branches and the fallback: the customer card for the row's
			// CardId, opened on the Address tab.
			var viewType = UIViewType.UICard;
			var arguments = new object[] { CardType.Customer, CardDetailType.Address };
			var modelType = dataModel.GetType();//RFReceivablesReconciliationSummaryDataModel
			int objectId = dataModel.CardId;
			var filter = new FindTransactionsSearchFilter { };

			//Drill down to Event
			switch (columnName)
			{
				case "LastSaleIdentifier":
					// The last sale and last payment cells open that business event and do nothing
					// when the row has no event id.
					if (dataModel.LastSaleEventId.HasValue == false)
					{
						return;
					}

					App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastSaleEventId.Value);
					return;
				case "LastPaymentIdentifier":
					if (dataModel.LastPaymentEventId.HasValue == false)
					{
						return;
					}

					App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastPaymentEventId.Value);
					return;
			}

			//Drilldown to Receivable Analysis
			switch (columnName)
			{
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period1Originating):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period2Originating):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period3Originating):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period4Originating):
				case nameof(RFReceivablesReconciliationSummaryDataModel.TotalAmountDue):
				case nameof(RFReceivablesReconciliationSummaryDataModel.TotalAmountDueOriginating):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period1):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period2):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period3):
				case nameof(RFReceivablesReconciliationSummaryDataModel.Period4):
					// Amount and period cells, in either currency, open the receivable analysis
					// for the row's Id instead of the card.
					new ShowReceivableAnalysisWindowCommand(dataModel.Id).Execute();
					return;
			}
			//Drilldown to invoice without event having being selected
			switch (columnName)
			{
				case "BalanceDueString":
				case "Period1DetailString":
				case "Period2DetailString":
				case "Period3DetailString":
				case "Period4DetailString":
					// Unlike the card branches, these cells use the row Id rather than CardId as
					// the object to open.
					objectId = dataModel.Id; //Drilldown to invoice
					//Check for valiability, incase user does not have READ permission
					var ev = RFDataViewModelFactory.CheckAvailableBusinessEvent(objectId);
					// No window opens when CheckAvailableBusinessEvent returns null for that id.
					if (ev == null)
					{
						return;
					}
					viewType = UIViewType.TransactionList;
					filter.InvoiceID = dataModel.Id;
					// The transaction list opens with its filter set to this invoice.
					arguments = new object[] { filter, FindTransactionsType.ShowInvoice };
					RFDataViewModelFactory.ShowUIWindow(viewType, modelType, objectId, EditMode.Edit, arguments);
					return;
			}

			//Drill down to Card views
			switch (columnName)
			{
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomList1):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomList2):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomList3):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomField1):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomField2):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomField3):
					// Custom list and field cells open the card's Other tab, with the viewType and
					// objectId defaults from above.
					arguments = new object[] { CardType.Customer, CardDetailType.Other };
					RFDataViewModelFactory.ShowUIWindow(viewType, modelType, objectId, EditMode.Edit, arguments);
					return;
				case nameof(RFReceivablesReconciliationSummaryDataModel.VolumeDiscount):
				case nameof(RFReceivablesReconciliationSummaryDataModel.TaxIdNumber):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomerTerms):
					// Volume discount, tax id and terms cells open the card's Sales tab.
					arguments = new object[] { CardType.Customer, CardDetailType.Sales };
					RFDataViewModelFactory.ShowUIWindow(viewType, modelType, objectId, EditMode.Edit, arguments);
					return;
				case nameof(RFReceivablesReconciliationSummaryDataModel.AvgDaysToPay):
				case nameof(RFReceivablesReconciliationSummaryDataModel.LastSaleDate):
				case nameof(RFReceivablesReconciliationSummaryDataModel.CustomerSince):
				case nameof(RFReceivablesReconciliationSummaryDataModel.LastPaymentDate):
					// Date and days-to-pay cells open the card's Snapshot tab.
					arguments = new object[] { CardType.Customer, CardDetailType.Snapshot };
					RFDataViewModelFactory.ShowUIWindow(viewType, modelType, objectId, EditMode.Edit, arguments);
					return;
			}

			// All other enabled columns, including CardName, address, contact, identifier and
			// highest-amount cells, open the card on the Address tab.
			RFDataViewModelFactory.ShowUIWindow(viewType, modelType, objectId, EditMode.Edit, arguments);
			return;
		}

		#region Multicurrency Total changes

		// Use the strategies from other reports that use the View-Report pattern.

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			// The base handler runs first; the rest works only once the data view properties are
			// of the receivables type, otherwise the constructor's settings stay.
			base.OnViewDataContextChanged(e);

			var view = ReceivablesDataViewModel?.ReportDataViewProperties as ReceivablesReconciliationSummaryDataViewProperties;
			if (view == null)
			{
				return;
			}

			var hideFooterTotal = view.HideFooterTotal;
			var showOriginalCurrency = ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
			// A null filter list counts as zero currencies.
			var currencyFilterCount = (ReceivablesDataViewModel.FilterPropertyProvider.CurrencyFilters?.Count() ?? 0);

			// Grand total and percent footers show unless the view properties hide them. In
			// originating mode they show only with exactly one currency filter; for example, two
			// filtered currencies in originating mode collapse them, as their sums would add
			// different currencies.
			if (!hideFooterTotal && (!showOriginalCurrency || currencyFilterCount == 1))
			{
				groupGrandTotal.GroupFooterVisiblity = Visibility.Visible;
				groupGrandPercent.GroupFooterVisiblity = Visibility.Visible;
			}
			else
			{
				groupGrandTotal.GroupFooterVisiblity = Visibility.Collapsed;
				groupGrandPercent.GroupFooterVisiblity = Visibility.Collapsed;
			}

			// These settings overwrite the multi-currency choice made in the constructor.
			if (showOriginalCurrency)
			{
				// original currency -- can't calc balances so remove the footer.
				groupOutOfBalance.GroupFooterVisiblity = Visibility.Collapsed;
				groupAccountBalance.GroupFooterVisiblity = Visibility.Collapsed;
				//Remove customer total from report footer
				CustomerTotal.GroupFooterVisiblity = Visibility.Collapsed;
				CustomerTotal.GroupHeaderVisiblity = Visibility.Collapsed;

				//Using the originating, context field name which suffix with "Originating" as report field such as TotalAmountDueOriginating
				CustomerNameColumn.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.CardName);
				colTotalAmountDue.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.TotalAmountDueOriginating);
				colperiod1.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period1Originating);
				colperiod2.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period2Originating);
				colperiod3.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period3Originating);
				colperiod4.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period4Originating);
			}
			else
			{
				// In local-currency mode the balance, out-of-balance and customer total sections
				// show, and the columns bind to the local-currency properties.
				groupOutOfBalance.GroupFooterVisiblity = Visibility.Visible;
				groupAccountBalance.GroupFooterVisiblity = Visibility.Visible;
				//Show customer total in report footer, for organising currency for customer
				CustomerTotal.GroupFooterVisiblity = Visibility.Visible;
				CustomerTotal.GroupHeaderVisiblity = Visibility.Visible;

				//Binding on base/absolute, local currency
				CustomerNameColumn.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.BlankCardName);
				colTotalAmountDue.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.TotalAmountDue);
				colperiod1.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period1);
				colperiod2.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period2);
				colperiod3.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period3);
				colperiod4.BindingPathName = nameof(RFReceivablesReconciliationSummaryDataModel.Period4);
			}

			// Update the group spacing after the footer changes
			UpdateGroupStyles(false);
		}

		/// <summary>
		/// Hide the customer footer it self if only one transaction exist for it
		/// </summary>
		/// <param name="e"></param>
		private void ShowHideReportFooter(GroupFooterTextCalcEventArgs e)
		{
			// Goes from the footer cell to its parent row; if the source is not a FooterItem or
			// has no parent, nothing changes.
			var footerItemRow = (e.Source as FooterItem)?.GetVisualParent();
			if (footerItemRow != null)
			{
				// For example, a customer with three rows keeps the row visible, while a customer
				// with one row has it collapsed.
				footerItemRow.Visibility = e.Group.ItemCount > 1 ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		#endregion
	}
}
