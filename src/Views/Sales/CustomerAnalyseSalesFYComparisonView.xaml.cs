/*
 * Code-behind for a report that compares each customer's sales this year with a chosen financial
 * year. The constructor wires four group-footer totals to handlers that sum the grouped rows and
 * format the result as currency. When multi-currency is on, that formatting uses the first row's
 * currency. IsCellDrilldownEnable decides which cells are clickable, and OnReportDrilldown opens
 * the customer's card on a tab chosen by the clicked column; both skip rows without a Card and
 * cells whose value is empty. SetBaseReportFields fills the date range and column headers from the
 * data view model.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using System.Linq;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	/// <summary>
	/// Interaction logic for CustomerAnalyseSalesFYComparisonView.xaml
	/// Start URL: /Views/Sales/CustomerAnalyseSalesFYComparisonView.xaml
	/// </summary>
	public partial class CustomerAnalyseSalesFYComparisonView : ReportView
	{
		/// <summary>
		/// Hides the base DataViewModel with a typed view. It is null when the base model is
		/// another type; SetBaseReportFields checks for that, but SetGroupVisibility does not.
		/// </summary>
		protected new CustomerAnalyseSalesFYComparisonDataViewModel DataViewModel
		{
			get { return base.DataViewModel as CustomerAnalyseSalesFYComparisonDataViewModel; }
		}

		public CustomerAnalyseSalesFYComparisonView()
		{
			this.InitializeComponent();
			// Each footer item raises Calc when its group text is computed, and the handler writes
			// the text to e.CalculationOutput.
			ThisYearTotalSales.Calc += new GroupFooterTextCalcEventHandler(ThisYearTotalSales_Calc);
			SelectedYearTotalSales.Calc += new GroupFooterTextCalcEventHandler(SelectedYearTotalSales_Calc);
			AmountDifferent.Calc += new GroupFooterTextCalcEventHandler(AmountDifferent_Calc);
			PercentDifferent.Calc += new GroupFooterTextCalcEventHandler(PercentDifferent_Calc);
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Only record-level drilldowns that carry record arguments are handled; every other
			// kind is ignored.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCustomerAnalyseSalesFYComparisonDataModel fyComparison;
				string columnName = string.Empty;
				// GetDrilldownCellDetails supplies the clicked column name and row; a false result
				// leaves nothing to open.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out fyComparison))
				{
					return;
				};

				// Later checks read Card fields, so rows without a card end here before the
				// switch.
				if (fyComparison.Card == null) return;

				switch (columnName)
				{
					case "ViewTotalSales":
					case "ViewSelectedYearTotalSales":
					case "ViewAmountDifferent":
					case "ViewPercentDifferent":
					case "CardId":
					case "Card.CardName":
						// CardId is the only column in this group tested for an empty value; the
						// amount, percent and name columns always open the General tab.
						if (columnName == "CardId" && string.IsNullOrEmpty(fyComparison.CardId)) return;
						// The card is opened by the row's Id, not by the CardId text.
						RFDataViewModelFactory.ShowCardDetailUIView(fyComparison.Id, CardType.Customer, CardDetailType.GeneralTab);
						break;
					case "Card.CustomList1":
					case "Card.CustomList2":
					case "Card.CustomList3":
					case "Card.CustomField1":
					case "Card.CustomField2":
					case "Card.CustomField3":
						// Only the clicked column's own value is tested. For example, clicking
						// Card.CustomList2 with an empty CustomList2 returns, even if CustomList1
						// is filled.
						if ((columnName == "Card.CustomList1" && string.IsNullOrEmpty(fyComparison.Card.CustomList1))
							|| (columnName == "Card.CustomList2" && string.IsNullOrEmpty(fyComparison.Card.CustomList2))
							|| (columnName == "Card.CustomList3" && string.IsNullOrEmpty(fyComparison.Card.CustomList3))
							|| (columnName == "Card.CustomField1" && string.IsNullOrEmpty(fyComparison.Card.CustomField1))
							|| (columnName == "Card.CustomField2" && string.IsNullOrEmpty(fyComparison.Card.CustomField2))
							|| (columnName == "Card.CustomField3" && string.IsNullOrEmpty(fyComparison.Card.CustomField3))
						) return;
						RFDataViewModelFactory.ShowCardDetailUIView(fyComparison.Id, CardType.Customer, CardDetailType.CustomFieldTab);
						break;
					case "ViewLastSalesDate":
					case "ViewLastPaymentDate":
					case "ViewAverageDaysToPay":
					case "ViewHighestSalesAmount":
					case "ViewHighestBalance":
						// ViewAverageDaysToPay has no empty check, so a click on it always opens
						// the payment tab.
						if ((columnName == "ViewLastSalesDate" && string.IsNullOrEmpty(fyComparison.ViewLastSalesDate))
							|| (columnName == "ViewLastPaymentDate" && string.IsNullOrEmpty(fyComparison.ViewLastPaymentDate))
							|| (columnName == "ViewHighestSalesAmount" && string.IsNullOrEmpty(fyComparison.ViewHighestSalesAmount))
							|| (columnName == "ViewHighestBalance" && string.IsNullOrEmpty(fyComparison.ViewHighestBalance))
						) return;
						RFDataViewModelFactory.ShowCardDetailUIView(fyComparison.Id, CardType.Customer, CardDetailType.AnalysePaymentTab);
						break;
				}

			}
		}

		/// <summary>
		/// Lists the same columns as OnReportDrilldown with the same empty-value tests, so a cell
		/// marked clickable is one whose click opens a card tab.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFCustomerAnalyseSalesFYComparisonDataModel fyComparison = dataModel as RFCustomerAnalyseSalesFYComparisonDataModel;

			if (fyComparison == null || fyComparison.Card == null)
				return false;

			switch (columnName)
			{

				case "ViewTotalSales":
				case "ViewSelectedYearTotalSales":
				case "ViewAmountDifferent":
				case "ViewLastPaymentDate":
				case "ViewPercentDifferent":
				case "ViewAverageDaysToPay":
				case "CardId":
				case "ViewLastSalesDate":
				case "Card.CustomField1":
				case "Card.CustomField2":
				case "Card.CustomField3":
				case "ViewHighestSalesAmount":
				case "ViewHighestBalance":
				case "Card.CardName":
				case "Card.CustomList1":
				case "Card.CustomList2":
				case "Card.CustomList3":
					if ((columnName == "CardId" && string.IsNullOrEmpty(fyComparison.CardId))
						|| (columnName == "ViewLastSalesDate" && string.IsNullOrEmpty(fyComparison.ViewLastSalesDate))
						|| (columnName == "ViewLastPaymentDate" && string.IsNullOrEmpty(fyComparison.ViewLastPaymentDate))
						|| (columnName == "ViewHighestSalesAmount" && string.IsNullOrEmpty(fyComparison.ViewHighestSalesAmount))
						|| (columnName == "ViewHighestBalance" && string.IsNullOrEmpty(fyComparison.ViewHighestBalance))
						|| (columnName == "Card.CustomList1" && string.IsNullOrEmpty(fyComparison.Card.CustomList1))
						|| (columnName == "Card.CustomList2" && string.IsNullOrEmpty(fyComparison.Card.CustomList2))
						|| (columnName == "Card.CustomList3" && string.IsNullOrEmpty(fyComparison.Card.CustomList3))
						|| (columnName == "Card.CustomField1" && string.IsNullOrEmpty(fyComparison.Card.CustomField1))
						|| (columnName == "Card.CustomField2" && string.IsNullOrEmpty(fyComparison.Card.CustomField2))
						|| (columnName == "Card.CustomField3" && string.IsNullOrEmpty(fyComparison.Card.CustomField3))
						)
						return false;
					return true;
			}
			// Any column not listed, including an unknown name, is not clickable.
			return false;
		}

		/// <summary>
		/// Shows the footer's row when multi-currency is off or exactly one currency filter is set.
		/// In multi-currency mode, a null filter list or two or more filters collapse the row.
		/// </summary>
		private void SetGroupVisibility(GroupFooterTextCalcEventArgs e)
		{
			FooterItem display = e.Source as FooterItem;
			// The footer item's visual parent panel is what gets shown or hidden; if there is no
			// parent, visibility is left unchanged.
			System.Windows.Controls.Panel parent = display.GetVisualParent();
			if (parent != null)
			{
				if (!RFDataViewModelFactory.UseMultiCurrency || 
					(this.DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null && this.DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
					parent.Visibility = Visibility.Visible;
				else
					parent.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Only this total calls SetGroupVisibility, so this footer alone decides whether the
		/// group's footer row is shown. It sets the row's visibility whichever format the
		/// total uses.
		/// </summary>
		private void ThisYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;

			FooterItem display = e.Source as FooterItem;
			if (display == null)
				return;

            // Cast throws if a group holds a row of another type; an empty group sums to 0.
            decimal sum = default(decimal);
            sum = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().Sum(a => a.TotalSales);

			if (RFDataViewModelFactory.UseMultiCurrency)
			{
				// The whole group is formatted in the first row's currency; the other rows'
				// currencies are not compared.
				RFCustomerAnalyseSalesFYComparisonDataModel firstItem = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
				if (firstItem != null && firstItem.Currency != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstItem.Currency, sum);
					SetGroupVisibility(e);
					return;
				}
			}
			// Used when multi-currency is off or the first row has no currency. "c" follows the
			// current culture, so 1234.5 under en-US gives "$1,234.50".
			e.CalculationOutput = sum.ToString("c");
			SetGroupVisibility(e);
		}

		private void SelectedYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;
			
            decimal sum = default(decimal);
            // Same steps as the this-year total but over SelectedYearTotalSales, and this total
            // does not change the row's visibility.
            sum = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().Sum(a => a.SelectedYearTotalSales);

			if (RFDataViewModelFactory.UseMultiCurrency)
			{
				RFCustomerAnalyseSalesFYComparisonDataModel firstItem = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
				if (firstItem != null && firstItem.Currency != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstItem.Currency, sum);
					return;
				}
			}
			e.CalculationOutput = sum.ToString("c");
		}

		private void PercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;

            // The percentage is computed from group totals, not from per-row percentages. For
            // example, rows with TotalSales 100 and 50 and selected-year sales 60 and 40 pass 150
            // and 100 to CalcPercentageDifference.
            decimal total = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().Sum(a => a.TotalSales);
            decimal selectedTotal = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().Sum(a => a.SelectedYearTotalSales);

			// Unlike the amount totals, this text is not currency-formatted, so no multi-currency
			// branch is needed.
			e.CalculationOutput = CalculationUtility.CalcPercentageDifference(total, selectedTotal);
		}

		private void AmountDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null) return;

            // Adds up each row's own AmountDifferent rather than subtracting the two group totals.
            decimal sum = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().Sum(a => a.AmountDifferent);

			if (RFDataViewModelFactory.UseMultiCurrency)
			{
				RFCustomerAnalyseSalesFYComparisonDataModel firstItem = e.Group.Items.Cast<RFCustomerAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
				if (firstItem != null && firstItem.Currency != null)
				{
					e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(firstItem.Currency, sum);
					return;
				}
			}
			e.CalculationOutput = sum.ToString("c");
		}

		protected override void SetBaseReportFields()
		{
            if (this.DataViewModel != null)
            {
                // The report's date range shows this year's start and end, not the span of the
                // selected year.
                this.SetReportDateRangeField(this.DataViewModel.ThisYearStartDate, this.DataViewModel.ThisYearEndDate);

                // The selected-year column header is "FY " followed by the selected year's
                // ToString text.
                this.colSelectedYearSales.Header = "FY " + this.DataViewModel.SelectedFinancialYear.ToString();

                //Related column with Custom List and Custom Field
                this.colCustomList1.Header = this.DataViewModel.GetCustomListTitle(0);
                // Indexes 0, 1 and 2 map to the three custom list columns in order; the custom
                // field headers below use the same mapping.
                this.colCustomList2.Header = this.DataViewModel.GetCustomListTitle(1);
                this.colCustomList3.Header = this.DataViewModel.GetCustomListTitle(2);
                this.colCustomField1.Header = this.DataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.Header = this.DataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.Header = this.DataViewModel.GetCustomFieldTitle(2);
            }
		}
	}
}
