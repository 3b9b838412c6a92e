/*
 * Runs a receivables reconciliation detail report grid that can show amounts either in local
 * currency or in each row's originating currency. When the data context changes, the filter's
 * ShowOriginatingCurrency flag decides which amount properties the columns bind to, whether the
 * currency grouping is present, and which footers are visible. The footer calculation handlers
 * read the same flag and sum the matching property over each group through reflection. Each layout
 * pass fills a bold sub-header whose text depends on that flag and moves the date range field to
 * make room for it. Clicking an enabled cell or group header opens a customer card, a business
 * event view or a transaction search, chosen by column name.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Interfaces.UIServices.DataViewServices;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class ReceivablesReconciliationDetailMulticurrencyView : ReportView
	{
		/// <summary>
		/// Base amount property names. Adding OriginatingPostfix gives the originating-currency
		/// variant, for example Period1Detail becomes Period1DetailOriginating.
		/// </summary>
		private const string Period1PropertyName = "Period1Detail";

		private const string Period2PropertyName = "Period2Detail";

		private const string Period3PropertyName = "Period3Detail";

		private const string Period4PropertyName = "Period4Detail";

		private const string BalanceDuePropertyName = "BalanceDue";

		private const string OriginatingPostfix = "Originating";

		/// <summary>
		/// Matches the control id given to the sub-header text block in the constructor, which
		/// UpdateSubHeader uses to find it again.
		/// </summary>
		private const string SubHeaderId = "TITLE_SUBHEADER";

		private const string HighestReceivablesBalancePropertyName = "HighestReceivablesBalance";

		private const string HighestInvoiceAmountPropertyName = "HighestInvoiceAmount";

		/// <summary>
		/// Date range field margin before this view shifts it, and the margin this view last
		/// applied. UpdateSubHeader compares the two so that repeated layout passes start from the
		/// unshifted margin.
		/// </summary>
		private Thickness? originalDateRangeMargin;
		private Thickness? shiftedDateRangeMargin;

		/// <summary>
		/// Typed view of the base DataViewModel. It is null when there is no view model or it is of
		/// another type, so every use here either checks for null or uses the null-conditional
		/// operator.
		/// </summary>
		private ReceivablesReconciliationDetailDataViewModel ReceivablesDataViewModel
		{
			get
			{
				return base.DataViewModel as ReceivablesReconciliationDetailDataViewModel;
			}
		}

		/// <summary>
		/// Wires up the view. One sub-header block is added to the header, and every footer item is
		/// attached to the handler that computes its text.
		/// </summary>
		public ReceivablesReconciliationDetailMulticurrencyView()
		{
			this.InitializeComponent();
			// RFControlId repeats the SubHeaderId value. UpdateSubHeader looks the block up with
			// SingleOrDefault, which throws if more than one header item carries this id.
			base.HeaderItems.Add(new RFTextBlock
			{
				CanDelete = false,
				RFControlId = "TITLE_SUBHEADER",
				FontWeight = FontWeight.FromOpenTypeWeight(700)
			});
			base.ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.ReportDataListView_LoadingRow);
			// All total footers share Total_Calc, including the OriginalCurrency ones. Each
			// footer's DataProperty picks the field to sum, so the same handler serves every
			// column and group.
			this.TotalAmount.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.TotalPeriod1.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.TotalPeriod2.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.TotalPeriod3.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.TotalPeriod4.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.GrandTotalAmount.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.GrandTotalPeriod1.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.GrandTotalPeriod2.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.GrandTotalPeriod3.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.GrandTotalPeriod4.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			// The percentage footers divide a period total by the BalanceDue total of the same
			// group.
			this.PercentPeriod1.Calc += new GroupFooterTextCalcEventHandler(this.Percentage_Calc);
			this.PercentPeriod2.Calc += new GroupFooterTextCalcEventHandler(this.Percentage_Calc);
			this.PercentPeriod3.Calc += new GroupFooterTextCalcEventHandler(this.Percentage_Calc);
			this.PercentPeriod4.Calc += new GroupFooterTextCalcEventHandler(this.Percentage_Calc);
			this.footerBalance.Calc += new GroupFooterTextCalcEventHandler(this.footerBalance_Calc);
			this.footerOutOfBalance.Calc += new GroupFooterTextCalcEventHandler(this.footerOutOfBalance_Calc);
			this.OriginalCurrencyTotalAmount.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.OriginalCurrencyTotalPeriod1.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.OriginalCurrencyTotalPeriod2.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.OriginalCurrencyTotalPeriod3.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
			this.OriginalCurrencyTotalPeriod4.Calc += new GroupFooterTextCalcEventHandler(this.Total_Calc);
		}

		/// <summary>
		/// Clears IsUsingOriginalCurrency on each grid row as it loads, whatever the filter is set
		/// to. Items that are not detail data models are left untouched.
		/// </summary>
		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			RFReceivablesReconciliationDetailDataModel rFReceivablesReconciliationDetailDataModel = e.Row.Item as RFReceivablesReconciliationDetailDataModel;
			if (rFReceivablesReconciliationDetailDataModel == null)
			{
				return;
			}
			rFReceivablesReconciliationDetailDataModel.IsUsingOriginalCurrency = false;
		}

		/// <summary>
		/// Sets the report date from AsOf and fills the column headers from the view model. The
		/// four period columns use indices 0 to 3, and the custom list and custom field columns use
		/// 0 to 2. GetColumn(this) resolves each column definition to its grid column in this view.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (this.ReceivablesDataViewModel != null)
			{
				this.SetReportDateField(this.ReceivablesDataViewModel.AsOf.Value);
				this.colperiod1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(0);
				this.colperiod2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(1);
				this.colperiod3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(2);
				this.colperiod4.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(3);
				this.colCustomList1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(0);
				this.colCustomList2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(1);
				this.colCustomList3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(2);
				this.colCustomField1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(0);
				this.colCustomField2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(1);
				this.colCustomField3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(2);
			}
		}

		/// <summary>
		/// Calls the base layout first, so the sub-header adjustment works on the layout the base
		/// has just produced.
		/// </summary>
		protected override void UpdateBaseReportControlsLayout()
		{
			base.UpdateBaseReportControlsLayout();
			this.UpdateSubHeader();
		}

		/// <summary>
		/// Positions and fills the sub-header. It returns early when the report has no date range
		/// field, since the sub-header is placed from that field's margin.
		/// </summary>
		private void UpdateSubHeader()
		{
			if (base.ReportDateRangeField == null)
			{
				return;
			}
			// Finds the text block added in the constructor by its control id. SingleOrDefault
			// returns null if the block is missing and throws if the id is duplicated.
			RFTextBlock rFTextBlock = (from a in base.HeaderItems.OfType<RFTextBlock>()
			where a.RFControlId == "TITLE_SUBHEADER"
			select a).SingleOrDefault<RFTextBlock>();
			if (rFTextBlock != null)
			{
				// The original margin is captured before the date field is shifted down 13. The
				// sub-header is then placed from that captured margin, 5 up, so it sits between the
				// old and new positions of the date field. The unshifted margin is kept while the
				// field still has the margin set here, so repeated layout passes do not shift it
				// again.
				if (base.ReportDateRangeField.Margin != shiftedDateRangeMargin)
				{
					originalDateRangeMargin = base.ReportDateRangeField.Margin;
				}
				// Always has a value here. On the first pass shiftedDateRangeMargin is null, so
				// the comparison above is true and the current margin is captured. If anything
				// resets the field's margin, the new margin is captured as the original instead.
				Thickness margin = originalDateRangeMargin.Value;
				base.ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(margin, 0.0, 13.0, 0.0, 0.0);
				shiftedDateRangeMargin = base.ReportDateRangeField.Margin;
				// The sub-header text is derived from the originating-currency flag and the local
				// currency format, so it follows the same setting as the column bindings.
				rFTextBlock.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(this.ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency, this.ReceivablesDataViewModel.LocalCurrencyFormat);
				rFTextBlock.Margin = MultiCurrencyViewHelper.IncreaseBounding(margin, 0.0, -5.0, 0.0, 0.0);
			}
		}

		/// <summary>
		/// Sums the footer's DataProperty over the group and formats the result with two decimals.
		/// The DataProperty should hold the base name, because the Originating suffix is added
		/// downstream when the filter is on.
		/// </summary>
		private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			string dataProperty = ((FooterItem)e.Source).DataProperty;
			e.CalculationOutput = this.To2DigitsAmount(this.CollectionViewGroupOriginatingTotalCalc(e.Group, dataProperty));
		}

		private void Percentage_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = this.CalcPeriodPercentageString(e.Group, ((FooterItem)e.Source).DataProperty);
		}

		/// <summary>
		/// Compares a period total with the BalanceDue total of the same group. Both go through the
		/// originating switch, so both are in the same currency. For example, Period1Detail with
		/// the filter on sums Period1DetailOriginating and BalanceDueOriginating.
		/// </summary>
		private string CalcPeriodPercentageString(CollectionViewGroup group, string period)
		{
			decimal periodTotal = this.CollectionViewGroupOriginatingTotalCalc(group, period);
			decimal balanceDueTotal = this.CollectionViewGroupOriginatingTotalCalc(group, "BalanceDue");
			return CalculationUtility.CalcPercentage(periodTotal, balanceDueTotal);
		}

		/// <summary>
		/// Picks the property variant to sum. With ShowOriginatingCurrency on, "BalanceDue" becomes
		/// "BalanceDueOriginating"; with it off, the name is used unchanged.
		/// </summary>
		private decimal CollectionViewGroupOriginatingTotalCalc(CollectionViewGroup group, string propertyName)
		{
			return this.CollectionViewGroupTotalCalc(group, this.ReceivablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency ? (propertyName + "Originating") : propertyName);
		}

		/// <summary>
		/// Resolves the property by name on the detail data model through reflection. The name must
		/// match a public decimal property, because each value is unboxed to decimal when it is
		/// summed.
		/// </summary>
		private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, string propertyName)
		{
			PropertyInfo property = typeof(RFReceivablesReconciliationDetailDataModel).GetProperty(propertyName);
			return this.CollectionViewGroupTotalCalc(group, property);
		}

		/// <summary>
		/// Recursively sums a decimal property over a group. Nested groups are walked depth-first,
		/// items that are detail data models add their value, and other items are skipped. A null
		/// or empty group gives zero. For example, subgroups holding rows of 100 and 50, and 25,
		/// give 175.
		/// </summary>
		private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, PropertyInfo pi)
		{
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}
			decimal d = default(decimal);
			foreach (object current in group.Items)
			{
				CollectionViewGroup collectionViewGroup = current as CollectionViewGroup;
				if (collectionViewGroup != null)
				{
					d += this.CollectionViewGroupTotalCalc(collectionViewGroup, pi);
				}
				else
				{
					RFReceivablesReconciliationDetailDataModel rFReceivablesReconciliationDetailDataModel = current as RFReceivablesReconciliationDetailDataModel;
					if (rFReceivablesReconciliationDetailDataModel != null)
					{
						d += (decimal)pi.GetValue(current);
					}
				}
			}
			return d;
		}

		/// <summary>
		/// Does not sum anything: it returns the AccountBalance of the first detail row reached
		/// directly in a group. When a group holds only subgroups, each subgroup's result replaces
		/// d, so the value from the last subgroup visited is returned. A null or empty group gives
		/// zero.
		/// </summary>
		private decimal AmountBalanceCalc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}
			decimal d = default(decimal);
			foreach (object current in group.Items)
			{
				CollectionViewGroup cvg = current as CollectionViewGroup;
				if (cvg != null)
				{
					d = this.AmountBalanceCalc(cvg);
				}
				else
				{
					RFReceivablesReconciliationDetailDataModel rFReceivablesReconciliationDetailDataModel = current as RFReceivablesReconciliationDetailDataModel;
					if (rFReceivablesReconciliationDetailDataModel != null)
					{
						return rFReceivablesReconciliationDetailDataModel.AccountBalance;
					}
				}
			}
			return d;
		}

		/// <summary>
		/// Shows the account balance taken from the group's rows, formatted with two decimals.
		/// </summary>
		private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			e.CalculationOutput = this.To2DigitsAmount(this.AmountBalanceCalc(e.Group));
		}

		/// <summary>
		/// Out-of-balance is the BalanceDue total minus the account balance. For example, 1,250.00
		/// due against a 1,200.00 balance shows 50.00. BalanceDue is summed by its local name here,
		/// without the originating switch.
		/// </summary>
		private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal accountBalance = this.AmountBalanceCalc(e.Group);
			decimal balanceDueTotal = this.CollectionViewGroupTotalCalc(e.Group, "BalanceDue");
			e.CalculationOutput = this.To2DigitsAmount(balanceDueTotal - accountBalance);
		}

		/// <summary>
		/// Decides whether a clicked cell may drill down. Strings must be non-empty, amounts
		/// non-zero, and dates or nullable values present. VolumeDiscount and AvgDaysToPay are
		/// always enabled, the two originating "highest" columns never are, and any column not
		/// listed returns false. OnReportDrilldown calls this first, so its switch only sees cells
		/// that pass here.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFReceivablesReconciliationDetailDataModel rFReceivablesReconciliationDetailDataModel = dataModel as RFReceivablesReconciliationDetailDataModel;
			if (rFReceivablesReconciliationDetailDataModel == null)
			{
				return false;
			}
			switch (columnName)
			{
			case "Invoice":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Invoice);
			case "Date":
				return rFReceivablesReconciliationDetailDataModel.Date != null;
			case "BalanceDue":
				return rFReceivablesReconciliationDetailDataModel.BalanceDue != 0m;
			case "BalanceDueOriginating":
				return rFReceivablesReconciliationDetailDataModel.BalanceDueOriginating != 0m;
			case "Period1Detail":
				return rFReceivablesReconciliationDetailDataModel.Period1Detail != 0m;
			case "Period1DetailOriginating":
				return rFReceivablesReconciliationDetailDataModel.Period1DetailOriginating != 0m;
			case "Period2Detail":
				return rFReceivablesReconciliationDetailDataModel.Period2Detail != 0m;
			case "Period2DetailOriginating":
				return rFReceivablesReconciliationDetailDataModel.Period2DetailOriginating != 0m;
			case "Period3Detail":
				return rFReceivablesReconciliationDetailDataModel.Period3Detail != 0m;
			case "Period3DetailOriginating":
				return rFReceivablesReconciliationDetailDataModel.Period3DetailOriginating != 0m;
			case "Period4Detail":
				return rFReceivablesReconciliationDetailDataModel.Period4Detail != 0m;
			case "Period4DetailOriginating":
				return rFReceivablesReconciliationDetailDataModel.Period4DetailOriginating != 0m;
			case "OriginalAmountString":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.OriginalAmountString);
			case "PaidToDateString":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.PaidToDateString);
			case "Summary.VolumeDiscount":
				return true;
			case "Summary.AvgDaysToPay":
				return true;
			// The amount column is gated by its formatted string property, not by the amount
			// itself.
			case "HighestInvoiceAmount":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.HighestInvoiceAmountString);
			case "HighestInvoiceAmountOriginating":
				return false;
			case "HighestReceivablesBalance":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.HighestReceivablesBalanceString);
			case "HighestReceivablesBalanceOriginating":
				return false;
			case "Summary.CardName":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CardName);
			case "Summary.CardIdentifier":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CardIdentifier);
			case "Summary.CustomerTerms":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CustomerTerms);
			case "PromisedDate":
				return rFReceivablesReconciliationDetailDataModel.PromisedDate.HasValue;
			case "Summary.CustomerSince":
				return rFReceivablesReconciliationDetailDataModel.Summary.CustomerSince.HasValue;
			case "Summary.LastSaleDate":
				return rFReceivablesReconciliationDetailDataModel.Summary.LastSaleDate.HasValue;
			case "Summary.LastPaymentDate":
				return rFReceivablesReconciliationDetailDataModel.Summary.LastPaymentDate.HasValue;
			case "ReferenceForCard":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.ReferenceForCard);
			case "FormattedDueDate":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.FormattedDueDate);
			case "InvoiceTerms":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.InvoiceTerms);
			case "Category":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Category);
			case "CustomList1":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.CustomList1);
			case "CustomList2":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.CustomList2);
			case "CustomList3":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.CustomList3);
			case "Summary.CustomField1":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CustomField1);
			case "Summary.CustomField2":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CustomField2);
			case "Summary.CustomField3":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.CustomField3);
			case "Summary.Address1Contact":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address1Contact);
			case "Summary.Address1Phone1":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address1Phone1);
			case "Summary.Address1Address":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address1Address);
			case "Summary.Address1Email":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address1Email);
			case "Summary.Address2Contact":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address2Contact);
			case "Summary.Address2Phone1":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address2Phone1);
			case "Summary.Address2Address":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address2Address);
			case "Summary.Address2Email":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.Address2Email);
			case "Summary.TaxIdNumber":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.TaxIdNumber);
			case "Summary.LastSaleIdentifier":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.LastSaleIdentifier);
			case "Summary.LastPaymentIdentifier":
				return !string.IsNullOrEmpty(rFReceivablesReconciliationDetailDataModel.Summary.LastPaymentIdentifier);
			}
			return false;
		}

		/// <summary>
		/// Handles two kinds of drilldown. A data record cell is resolved to its column name and
		/// row model, checked with IsCellDrilldownEnable, and then routed by column. A group header
		/// opens the customer card for the group's CardId. A failure to resolve the cell or header
		/// returns without action.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				string columnName;
				RFReceivablesReconciliationDetailDataModel rFReceivablesReconciliationDetailDataModel;
				if (!base.GetDrilldownCellDetails<RFReceivablesReconciliationDetailDataModel>(drillDownArgs, out columnName, out rFReceivablesReconciliationDetailDataModel))
				{
					return;
				}
				if (!this.IsCellDrilldownEnable(columnName, rFReceivablesReconciliationDetailDataModel))
				{
					return;
				}
				// Defaults used by the Card and Find Transactions branches: the card view type,
				// the row model's type and the row Id. Only the card columns replace id, with
				// CardId.
				UIViewType uIType = UIViewType.Card;
				Type type = rFReceivablesReconciliationDetailDataModel.GetType();
				int id = rFReceivablesReconciliationDetailDataModel.Id;
				object[] args = null;
				// Each column falls into one of four branches. Customer-card columns open the card
				// at a chosen detail tab. Transaction columns open the row's business event. The
				// last-sale and last-payment identifiers open their own event ids. Anything else
				// enabled takes the default branch.
				switch (columnName)
				{
				case "Summary.VolumeDiscount":
				case "Summary.Address1Phone1":
				case "Summary.Address2Phone1":
				case "Summary.AvgDaysToPay":
				case "HighestInvoiceAmount":
				case "Summary.LastSaleDate":
				case "Summary.CustomField1":
				case "Summary.CustomField2":
				case "Summary.CustomField3":
				case "HighestReceivablesBalance":
				case "Summary.CustomerSince":
				case "Summary.Address1Email":
				case "Summary.Address2Email":
				case "Summary.LastPaymentDate":
				case "Summary.Address1Contact":
				case "Summary.Address1Address":
				case "Summary.Address2Contact":
				case "Summary.Address2Address":
				case "CustomList1":
				case "CustomList2":
				case "CustomList3":
				case "Summary.TaxIdNumber":
					uIType = UIViewType.Card;
					id = rFReceivablesReconciliationDetailDataModel.CardId;
					// Chooses the card tab. Dates and highest amounts go to Statistics, custom
					// lists and fields go to Self, and the tax id goes to ElectronicPayment. The
					// rest go to Communication: phones, emails, contacts, addresses and
					// VolumeDiscount.
					if (columnName == "Summary.CustomerSince" || columnName == "Summary.AvgDaysToPay" || columnName == "Summary.LastSaleDate" || columnName == "Summary.LastPaymentDate" || columnName == "HighestInvoiceAmount" || columnName == "HighestReceivablesBalance")
					{
						args = new object[]
						{
							CardType.Customer,
							CardDetailType.Statistics
						};
					}
					else if (columnName == "CustomList1" || columnName == "CustomList2" || columnName == "CustomList3" || columnName == "Summary.CustomField1" || columnName == "Summary.CustomField2" || columnName == "Summary.CustomField3")
					{
						args = new object[]
						{
							CardType.Customer,
							CardDetailType.Self
						};
					}
					else if (columnName == "Summary.TaxIdNumber")
					{
						args = new object[]
						{
							CardType.Customer,
							CardDetailType.ElectronicPayment
						};
					}
					else
					{
						args = new object[]
						{
							CardType.Customer,
							CardDetailType.Communication
						};
					}
					RFDataViewModelFactory.ShowUIWindow(uIType, type, id, EditMode.Update, args);
					break;
				case "BalanceDueOriginating":
				case "Invoice":
				case "Date":
				case "BalanceDue":
				case "Period1Detail":
				case "Period2Detail":
				case "Period3Detail":
				case "Period4Detail":
				case "Period1DetailOriginating":
				case "Period2DetailOriginating":
				case "Period3DetailOriginating":
				case "Period4DetailOriginating":
				case "ReferenceForCard":
				case "FormattedDueDate":
				case "PromisedDate":
				case "Category":
					VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(rFReceivablesReconciliationDetailDataModel.Id);
					break;
				case "Summary.LastSaleIdentifier":
					// Opens nothing when the summary has no last sale event id, even though the
					// identifier string was non-empty.
					if (rFReceivablesReconciliationDetailDataModel.Summary.LastSaleEventId.HasValue)
					{
						VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(rFReceivablesReconciliationDetailDataModel.Summary.LastSaleEventId.Value);
					}
					break;
				case "Summary.LastPaymentIdentifier":
					if (rFReceivablesReconciliationDetailDataModel.Summary.LastPaymentEventId.HasValue)
					{
						VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(rFReceivablesReconciliationDetailDataModel.Summary.LastPaymentEventId.Value);
					}
					break;
				// Reached by enabled columns not named above, such as OriginalAmountString,
				// PaidToDateString, InvoiceTerms, Summary.CardName, Summary.CardIdentifier and
				// Summary.CustomerTerms. It returns unless CheckAvailableBusinessEvent finds
				// something for the row Id. Otherwise it opens an invoice transaction search
				// filtered by that Id as BillID.
				default:
					if (RFDataViewModelFactory.CheckAvailableBusinessEvent(rFReceivablesReconciliationDetailDataModel.Id) == null)
					{
						return;
					}
					uIType = UIViewType.FindTransaction;
					args = new object[]
					{
						new FindTransactionsSearchFilter
						{
							BillID = new int?(rFReceivablesReconciliationDetailDataModel.Id)
						},
						FindTransactionsType.Invoices
					};
					RFDataViewModelFactory.ShowUIWindow(uIType, type, id, EditMode.Update, args);
					break;
				}
			}
			if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFReceivablesReconciliationDetailDataModel groupDataModel;
				if (!base.GetDrilldownGroupHeader<RFReceivablesReconciliationDetailDataModel>(drillDownArgs, out groupDataModel))
				{
					return;
				}
				RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, groupDataModel.GetType(), groupDataModel.CardId, EditMode.Update, new object[]
				{
					CardType.Customer
				});
			}
		}

		/// <summary>
		/// Reconfigures the view for the currency mode before the base handler runs, so the base
		/// sees the updated groups, bindings and footer visibility. A null view model counts as
		/// local currency, because the null-conditional comparison with true is false.
		/// </summary>
		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			bool showOriginatingCurrency = this.ReceivablesDataViewModel?.FilterPropertyProvider.ShowOriginatingCurrency == true;
			if (showOriginatingCurrency)
			{
				// The Contains check keeps repeated data context changes from adding the currency
				// grouping twice.
				if (!base.Groups.Contains(this.groupCurrency))
				{
					base.Groups.Add(this.groupCurrency);
				}
				// Column bindings use the same name pairs as the footer totals. Each base name
				// gets the Originating suffix, so rows and footers show the same currency.
				this.colTotalDue.BindingPathName = "BalanceDueOriginating";
				this.colperiod1.BindingPathName = "Period1DetailOriginating";
				this.colperiod2.BindingPathName = "Period2DetailOriginating";
				this.colperiod3.BindingPathName = "Period3DetailOriginating";
				this.colperiod4.BindingPathName = "Period4DetailOriginating";
				this.highestARBalance.BindingPathName = "HighestReceivablesBalanceOriginating";
				this.highestInvoiceAmt.BindingPathName = "HighestInvoiceAmountOriginating";
			}
			else
			{
				base.Groups.Remove(this.groupCurrency);
				this.colTotalDue.BindingPathName = "BalanceDue";
				this.colperiod1.BindingPathName = "Period1Detail";
				this.colperiod2.BindingPathName = "Period2Detail";
				this.colperiod3.BindingPathName = "Period3Detail";
				this.colperiod4.BindingPathName = "Period4Detail";
				this.highestARBalance.BindingPathName = "HighestReceivablesBalance";
				this.highestInvoiceAmt.BindingPathName = "HighestInvoiceAmount";
			}
			// Footer visibility follows the same flag. In originating mode the local total,
			// percentage, balance and out-of-balance footers are hidden and only the currency
			// group footer shows; otherwise the reverse.
			Visibility localFootersVisibility = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
			Visibility currencyFooterVisibility = showOriginatingCurrency ? Visibility.Visible : Visibility.Collapsed;
			this.groupGrandTotal.GroupFooterVisiblity = localFootersVisibility;
			this.groupGrandPercent.GroupFooterVisiblity = localFootersVisibility;
			this.groupAccountBalance.GroupFooterVisiblity = localFootersVisibility;
			this.groupOutOfBalance.GroupFooterVisiblity = localFootersVisibility;
			this.groupTotal.GroupFooterVisiblity = localFootersVisibility;
			this.groupCurrency.GroupFooterVisiblity = currencyFooterVisibility;
			base.OnViewDataContextChanged(e);
			// Group styles are refreshed only when the report properties are of the receivables
			// reconciliation detail type, and only after the base handler has applied the new
			// context.
			if (this.ReceivablesDataViewModel?.ReportDataViewProperties is ReceivablesReconciliationDetailDataViewProperties)
			{
				base.UpdateGroupStyles(false);
			}
		}

		/// <summary>
		/// Formats using the current culture's "n2" pattern, with group separators and two
		/// decimals. For example, 1234.5 becomes "1,234.50" under a culture that uses commas for
		/// grouping.
		/// </summary>
		private string To2DigitsAmount(decimal value)
		{
			return value.ToString("n2");
		}
	}
}
