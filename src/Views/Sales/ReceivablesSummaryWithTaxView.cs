/*
 * Builds a receivables-with-tax report view whose group footers show totals computed in code. The
 * constructor shows three footers only when multi-currency is off and wires four footer Calc
 * handlers. The amount and tax footers sum record values through nested CollectionViewGroups. The
 * balance footer takes one record's AccountBalance rather than summing, and the out-of-balance
 * footer subtracts that from the amount total. Drilling into a record opens either its card or a
 * sales Find Transactions window filtered by card and date.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Resources.ReportEngineAPI;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Framework.ReportEngineAPI;
using VALNEVIK.Huxley.UI.Services.Base;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.Model.Facades.Inventory;
using VALNEVIK.Huxley.Utilities;
using SOLROVIK.Generic.Messaging.API;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	/// <summary>
	///     Interaction logic for ReceivablesSummaryWithTaxView.xaml
	/// </summary>
	public partial class ReceivablesSummaryWithTaxView : ReportView
	{
		/// <summary>
		/// Gets the receivables data view model.
		/// </summary>
		/// <value>
		/// The receivables data view model.
		/// </value>
		private ReceivablesSummaryWithTaxDataViewModel ReceivablesDataViewModel
		{
			// Returns null when the base DataViewModel is some other type, so callers that
			// dereference it need a matching view model.
			get { return DataViewModel as ReceivablesSummaryWithTaxDataViewModel; }
		}

		public ReceivablesSummaryWithTaxView()
		{
			InitializeComponent();
			// All three footers are visible only when multi-currency is off and collapsed
			// otherwise.
			groupGrandTotal.GroupFooterVisiblity = !DataModelsService.RFDataViewModelFactory.UseMultiCurrency
				? Visibility.Visible
				: Visibility.Collapsed;
			groupAccountBalance.GroupFooterVisiblity = !DataModelsService.RFDataViewModelFactory.UseMultiCurrency
				? Visibility.Visible
				: Visibility.Collapsed;
			groupOutOfBalance.GroupFooterVisiblity = !DataModelsService.RFDataViewModelFactory.UseMultiCurrency
				? Visibility.Visible
				: Visibility.Collapsed;
			// Each handler fills a footer's CalculationOutput for the group that footer belongs
			// to.
			TotalAmount.Calc += TotalAmount_Calc;
			TotalTaxAmount.Calc += TotalTaxAmount_Calc;
			footerBalance.Calc += footerBalance_Calc;
			footerOutOfBalance.Calc += footerOutOfBalance_Calc;		
		}

		/// <summary>
		///     Called when [initialized].
		/// </summary>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// An empty or null localised text leaves the column header as declared in the markup.
			string TaxText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");

			if (!string.IsNullOrEmpty(TaxText))
			{
				this.colTaxOutstanding.Header = TaxText + " Outstanding";
			}
		}

		private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalSum = this.TotalCalc(e.Group);
			// The "c" format renders the sum as currency in the current culture.
			e.CalculationOutput = totalSum.ToString("c");
		}

		private void TotalTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalTaxSum = this.TotalTaxCalc(e.Group);
			e.CalculationOutput = totalTaxSum.ToString("c");
		}

		/// <summary>
		/// get the total amout
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		private decimal TotalCalc(CollectionViewGroup group)
		{
			// A null or empty group totals zero, which also ends the recursion for empty
			// subgroups.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal sumTotal;
			sumTotal = decimal.Zero;

			foreach (object item in group.Items)
			{
				// Subgroups are recursed, so a footer counts every record under it; a group
				// holding subgroups [100, 50] and [25] totals 175. Items of any other type are
				// ignored.
				if (item is CollectionViewGroup)
				{
					sumTotal += TotalCalc(item as CollectionViewGroup);
				}
				else if (item is RFReceivablesSummaryWithTaxDataModel)
				{
					sumTotal += (item as RFReceivablesSummaryWithTaxDataModel).TotalAmountDue;
				}
			}
			return sumTotal;
		}

		/// <summary>
		/// get the total tax amout
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		private decimal TotalTaxCalc(CollectionViewGroup group)
		{
			// Works like TotalCalc but sums TaxAmount instead of TotalAmountDue.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal taxSumTotal;
			taxSumTotal = decimal.Zero;

			foreach (object item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					taxSumTotal += TotalTaxCalc(item as CollectionViewGroup);
				}
				else if (item is RFReceivablesSummaryWithTaxDataModel)
				{
					taxSumTotal += (item as RFReceivablesSummaryWithTaxDataModel).TaxAmount;
				}
			}
			return taxSumTotal;
		}

		/// <summary>
		/// Takes a balance rather than summing one: the first record met returns its AccountBalance
		/// at once. When the group holds subgroups, each subgroup's result replaces the running
		/// value, so the last one is returned.
		/// </summary>
		private decimal AmountBalanceCalc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal sumBalance;
			sumBalance = decimal.Zero;

			foreach (object item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					// Assignment, not addition: an earlier subgroup's balance is overwritten.
					sumBalance = AmountBalanceCalc(item as CollectionViewGroup);
				}
				else if (item is RFReceivablesSummaryWithTaxDataModel)
				{
					// Records in one group share an account balance here, so records of 500 and
					// 500 yield 500, not 1000.
					sumBalance = (item as RFReceivablesSummaryWithTaxDataModel).AccountBalance;
					return sumBalance;
				}
			}
			return sumBalance;
		}

		private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var balanceSum = AmountBalanceCalc(e.Group);

			e.CalculationOutput = balanceSum.ToString("c");
		}

		/// <summary>
		/// footers the out of balance_ calc.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs" /> instance containing the event data.</param>
		private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Example: amounts due of 300 and 150 with an account balance of 500 give 450 - 500 =
			// -50.
			var balanceSum = AmountBalanceCalc(e.Group);

			var outOfBalanceSum = TotalCalc(e.Group) - balanceSum;

			e.CalculationOutput = outOfBalanceSum.ToString("c");
		}

		/// <summary>
		///     Sets the common fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// The report date is set only when the view model is the receivables type.
			if (ReceivablesDataViewModel != null)
			{
				//BalanceDueDate
				SetReportDateField(ReceivablesDataViewModel.AsOf.Value);
			}
		}

		/// <summary>
		///     Determines whether [is cell drilldown enable] [the specified column name].
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="dataModel">The data model.</param>
		/// <returns></returns>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			// Only receivables records can be drilled into, and any non-blank column qualifies.
			if (!(dataModel is RFReceivablesSummaryWithTaxDataModel))
			{
				return false;
			}
			return !columnName.IsBlank();
		}

		/// <summary>
		///     Called when [report drilldown].
		/// </summary>
		/// <param name="drillDownArgs">The <see cref="ReportDrilldownEventArgs" /> instance containing the event data.</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
			    drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				String fieldName = String.Empty;
				RFReceivablesSummaryWithTaxDataModel receivableModel;
				// When the helper cannot resolve the clicked column and record, nothing is opened.
				if (!GetDrilldownCellDetails(drillDownArgs, out fieldName, out receivableModel))
				{
					return;
				}

				UIViewType viewType = UIViewType.Card;
				Object[] constructArgs = null;

				// The record's runtime type and CardId identify the card for both window types.
				Type cardType = receivableModel.GetType();
				int cardId = receivableModel.CardId;

				// The card-name column opens the card itself read-only, with no construction
				// arguments.
				if (fieldName == "CardName")
				{
					viewType = UIViewType.Card;
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, cardType, cardId, EditMode.READ,
						constructArgs);
				}
				else
				{
					viewType = UIViewType.FindTransactions;
					// Any other column lists sales transactions for this card, from the factory's
					// conversion date up to the report's AsOf date.
					FindTransactionsSearchFilter searchFilter = new FindTransactionsSearchFilter();
					searchFilter.CardID = receivableModel.CardId;
					searchFilter.FromDate = DataModelsService.RFDataViewModelFactory.ConversionDate;
					searchFilter.ToDate = ReceivablesDataViewModel.AsOf;

					// The filter and the Sales transaction type are passed as construction
					// arguments, in that order.
					constructArgs = new Object[] {searchFilter, Huxley.UI.API.Enums.FindTransactionsType.Sales};
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, cardType, cardId, EditMode.READ,
						constructArgs);
				}
			}
		}
	}
}
