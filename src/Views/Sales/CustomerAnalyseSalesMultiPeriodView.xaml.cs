/*
 * Code-behind for a sales report with per-customer amounts in twelve period columns plus a total,
 * each with a group footer showing a summed amount. The constructor hooks every footer's Calc
 * event to a handler that passes that footer to GroupCalculation. GroupCalculation maps the footer
 * to a period index, sums the group's items, and formats the result. SetGroupVisibility runs first
 * and collapses the footer when multi-currency is on without exactly one currency filter. Clicking
 * a data row that has a card opens that card read-only.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Presentation.Datasources;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class CustomerAnalyseSalesMultiPeriodView : ReportView
	{
		protected CustomerAnalyseSalesMultiPeriodDataViewModel DataViewModel => base.DataViewModel as CustomerAnalyseSalesMultiPeriodDataViewModel;

		public CustomerAnalyseSalesMultiPeriodView()
		{
			InitializeComponent();
			// Each handler passes its own footer, not the event sender, so GroupCalculation can
			// tell by reference which column it is summing.
			P1Footer.Calc += Period1_Calc;
			P2Footer.Calc += Period2_Calc;
			P3Footer.Calc += Period3_Calc;
			P4Footer.Calc += Period4_Calc;
			P5Footer.Calc += Period5_Calc;
			P6Footer.Calc += Period6_Calc;
			P7Footer.Calc += Period7_Calc;
			P8Footer.Calc += Period8_Calc;
			P9Footer.Calc += Period9_Calc;
			P10Footer.Calc += Period10_Calc;
			P11Footer.Calc += Period11_Calc;
			P12Footer.Calc += Period12_Calc;
			TotalFooter.Calc += Total_Calc;
		}

		private void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P1Footer, e);
		}

		private void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P2Footer, e);
		}

		private void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P3Footer, e);
		}

		private void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P4Footer, e);
		}

		private void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P5Footer, e);
		}

		private void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P6Footer, e);
		}

		private void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P7Footer, e);
		}

		private void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P8Footer, e);
		}

		private void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P9Footer, e);
		}

		private void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P10Footer, e);
		}

		private void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P11Footer, e);
		}

		private void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(P12Footer, e);
		}

		private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			this.GroupCalculation(TotalFooter, e);
		}

		private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Without a group there are no items to sum, so no output is set.
			if (e.Group == null)
				return;

			if (!(e.Source is FooterItem))
				return;

			// When the footer is hidden or has no visual parent, the method returns before setting
			// CalculationOutput.
			if (!SetGroupVisibility(e))
				return;

			// The index stays -1 for TotalFooter, which selects TotalSales instead of a Periods
			// entry. For example, P3Footer gives index 2, so the footer shows the sum of
			// Periods[2] over the group's items.
			int index = -1;
			if (sender == P1Footer)
				index = 0;
			else if (sender == P2Footer)
				index = 1;
			else if (sender == P3Footer)
				index = 2;
			else if (sender == P4Footer)
				index = 3;
			else if (sender == P5Footer)
				index = 4;
			else if (sender == P6Footer)
				index = 5;
			else if (sender == P7Footer)
				index = 6;
			else if (sender == P8Footer)
				index = 7;
			else if (sender == P9Footer)
				index = 8;
			else if (sender == P10Footer)
				index = 9;
			else if (sender == P11Footer)
				index = 10;
			else if (sender == P12Footer)
				index = 11;

			decimal sum = 0;
			if (index > -1)
				sum = e.Group.Items.Cast<RFCustomerAnalyseSalesMultiPeriodDataModel>().Sum(a => a.Periods[index]);
			else
				sum = e.Group.Items.Cast<RFCustomerAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSales);

			// The currency of the group's first item formats the whole sum. This is reached only
			// when SetGroupVisibility saw a single currency filter or multi-currency off.
			if (RFDataViewModelFactory.UseMultiCurrency)
			{
				var firstCh = e.Group.Items.Cast<RFCustomerAnalyseSalesMultiPeriodDataModel>().FirstOrDefault();
				// If the group is empty or the first item has no currency, the code falls through
				// to the local currency format.
				if (firstCh != null && firstCh.Currency != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstCh.Currency, sum);
					return;
				}
			}

			// The "c" format uses the current culture's currency symbol and decimals.
			e.CalculationOutput = sum.ToString("c");
		}

		private bool SetGroupVisibility(GroupFooterTextCalcEventArgs e)
		{
			var parentPanel = (e.Source as FooterItem).GetVisualParent();
			if (parentPanel != null)
			{
				// With multi-currency off, the footer is always shown. With it on, the footer is
				// shown only when CurrencyFilters is non-null and holds exactly one entry. A null,
				// empty or multi-entry filter collapses the panel.
				if (!RFDataViewModelFactory.UseMultiCurrency
				    || (this.DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null
				        && this.DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
				{
					parentPanel.Visibility = Visibility.Visible;
					return true;
				}

				//for multiple currencies the amounts cannot be calculated
				parentPanel.Visibility = Visibility.Collapsed;
				return false;
			}

			return false;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCustomerAnalyseSalesMultiPeriodDataModel dataModel = null;
				string columnName = string.Empty;

				// A false result ends the drilldown. Otherwise columnName and dataModel are filled
				// for the clicked cell.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
					return;

				// Only rows with a card open a window, and the window is looked up by the row's
				// Id.
				if (dataModel.Card != null)
				{
					RFDataViewModelFactory.ShowUIWindow(
						UIViewType.CardWindow,
						typeof(ICard),
						dataModel.Id,
						EditMode.ReadOnly,
						null);
				}
			}
		}

		/// <summary>
		/// This mirrors the check in OnReportDrilldown, so a cell is offered for drilldown only
		/// when clicking it would open a card.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var data = dataModel as RFCustomerAnalyseSalesMultiPeriodDataModel;
			return data != null && data.Card != null;
		}

		protected override void SetBaseReportFields()
		{
			if (this.DataViewModel == null)
				return;

			// The start and end dates from the data view model are written into the report's date
			// range field.
			this.SetReportDateRangeField(this.DataViewModel.StartDate, this.DataViewModel.EndDate);
		}
	}
}
