/*
 * Drives a supplier purchases-analysis report view: it decides which grid cells can be drilled
 * into, opens the supplier card when one is clicked, fills the purchases total in group footers,
 * and refreshes custom column headers and the date range before the report is shown.
 * IsCellDrilldownEnable gates cells, while OnReportDrilldown repeats the same column list and
 * empty-value rules rather than calling it. Both expect rows of
 * RFSupplierAnalysePurchasesDataModel. The footer total depends on whether the Purchases column is
 * visible and on the active currency filters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
	/// <summary>
	/// Interaction logic for SupplierAnalysePurchasesView.xaml
	/// </summary>
	public partial class SupplierAnalysePurchasesView
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SupplierAnalysePurchasesView"/> class.
		/// </summary>
		public SupplierAnalysePurchasesView()
		{
			InitializeComponent();
			// Subscribes the footer calculation so that each group's purchases total is produced
			// by TotalPurchases_Calc.
			this.TotalPurchases.Calc += this.TotalPurchases_Calc;
		}

		#endregion Constructors

		#region Private Properties

		/// <summary>
		/// Gets the purchase data view model.
		/// </summary>
		private SupplierAnalysePurchasesDataViewModel PurchaseDataViewModel
		{
			// Yields null when the base view model is of another type.
			get { return this.DataViewModel as SupplierAnalysePurchasesDataViewModel; }
		}

		#endregion Private Properties

		#region Public Methods

		/// <summary>
		/// Will Handle ReportDrillDown event .
		/// </summary>
		/// <param name="drillDownArgs">The drill down arguments.</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Only data-record drill-downs are handled, and any other kind is ignored.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				string columnName;
				RFSupplierAnalysePurchasesDataModel dataModel;

				// Resolves the clicked column name and its row model, and stops when either cannot
				// be found.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
				{
					return;
				}

				// A row without a card never opens anything, matching the Card null gate in
				// IsCellDrilldownEnable.
				if (dataModel.Card == null)
				{
					return;
				}

				switch (columnName)
				{
				case "TaxIdNumber":
				case "ViewTotalPurchases":
				case "ViewPercentTotalPurchases":
				case "CardId":
				case "Card.CardName":
					// These empty-value rules duplicate those in IsCellDrilldownEnable, so a
					// change to one must be mirrored in the other; for example, a percent cell
					// showing the not-available text opens nothing.
					if ((columnName == "TaxIdNumber" && string.IsNullOrEmpty(dataModel.TaxIdNumber)) ||
						(columnName == "ViewPercentTotalPurchases" && dataModel.ViewPercentTotalPurchases == RFStrings.Report_Text_NotAvailable) ||
						(columnName == "CardId" && string.IsNullOrEmpty(dataModel.CardId)))
					{
						return;
					}

					// Opens the supplier card, keyed by the row's Id, on its balances and limits
					// section.
					RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, CardType.Supplier, CardDetailType.BalancesAndLimit);
					break;
				case "Card.CustomList1":
				case "Card.CustomList2":
				case "Card.CustomList3":
				case "Card.CustomField1":
				case "Card.CustomField2":
				case "Card.CustomField3":
					if ((columnName == "Card.CustomList1" && string.IsNullOrEmpty(dataModel.Card.CustomList1)) ||
						(columnName == "Card.CustomList2" && string.IsNullOrEmpty(dataModel.Card.CustomList2)) ||
						(columnName == "Card.CustomList3" && string.IsNullOrEmpty(dataModel.Card.CustomList3)) ||
						(columnName == "Card.CustomField1" && string.IsNullOrEmpty(dataModel.Card.CustomField1)) ||
						(columnName == "Card.CustomField2" && string.IsNullOrEmpty(dataModel.Card.CustomField2)) ||
						(columnName == "Card.CustomField3" && string.IsNullOrEmpty(dataModel.Card.CustomField3)))
					{
						return;
					}

					// Custom list and custom field columns open the same card on its
					// additional-info section instead.
					RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, CardType.Supplier, CardDetailType.AdditionalInfo);
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Called when [enable cell drill down].
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="dataModel">The data model.</param>
		/// <returns></returns>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFSupplierAnalysePurchasesDataModel itemDataModel = dataModel as RFSupplierAnalysePurchasesDataModel;

			// A non-matching model or a row without a card disables drill-down for every column.
			if (itemDataModel == null || itemDataModel.Card == null)
			{
				return false;
			}

			switch (columnName)
			{
			case "TaxIdNumber":
			case "ViewTotalPurchases":
			case "ViewPercentTotalPurchases":
			case "CardId":
			case "Card.CardName":
			case "Card.CustomList1":
			case "Card.CustomList2":
			case "Card.CustomList3":
			case "Card.CustomField1":
			case "Card.CustomField2":
			case "Card.CustomField3":
				// Each listed column is enabled unless its backing value is empty;
				// ViewTotalPurchases and Card.CardName have no empty check, so they are enabled
				// whenever a card exists.
				if ((columnName == "TaxIdNumber" && string.IsNullOrEmpty(itemDataModel.TaxIdNumber)) ||
					(columnName == "ViewPercentTotalPurchases" && itemDataModel.ViewPercentTotalPurchases == RFStrings.Report_Text_NotAvailable) ||
					(columnName == "CardId" && string.IsNullOrEmpty(itemDataModel.CardId)) ||
					(columnName == "Card.CustomList1" && string.IsNullOrEmpty(itemDataModel.Card.CustomList1)) ||
					(columnName == "Card.CustomList2" && string.IsNullOrEmpty(itemDataModel.Card.CustomList2)) ||
					(columnName == "Card.CustomList3" && string.IsNullOrEmpty(itemDataModel.Card.CustomList3)) ||
					(columnName == "Card.CustomField1" && string.IsNullOrEmpty(itemDataModel.Card.CustomField1)) ||
					(columnName == "Card.CustomField2" && string.IsNullOrEmpty(itemDataModel.Card.CustomField2)) ||
					(columnName == "Card.CustomField3" && string.IsNullOrEmpty(itemDataModel.Card.CustomField3)))
				{
					return false;
				}
				break;
			default:
				return false;
			}

			return true;
		}

		private void TotalPurchases_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
			{
				return;
			}

			if (!(e.Source is FooterItem))
			{
				return;
			}

			// If no parent panel is found, nothing is shown or hidden and the output stays unset.
			Panel visualParent = (e.Source as FooterItem).GetVisualParent();

			if (visualParent != null)
			{
				if (this.Columns.FindByHeader("Purchases").IsVisible)
				{
					// A total is shown only when multi-currency is off or exactly one currency
					// filter is set; otherwise the footer panel is collapsed.
					if (!RFDataViewModelFactory.UseMultiCurrency || (PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters != null && PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters.Count() == 1))
					{
						visualParent.Visibility = Visibility.Visible;
						// Sums the group's TotalPurchasesAmount values, so rows of 120.50 and
						// 79.50 give 200.00; Cast and .Value throw if a row is of another type or
						// has no amount.
						decimal totalPurchases = e.Group.Items.Cast<RFSupplierAnalysePurchasesDataModel>().Sum(a => a.TotalPurchasesAmount.Value);

						var item = e.Group.Items.Cast<RFSupplierAnalysePurchasesDataModel>().FirstOrDefault();
						if (item != null)
						{
							// Formats the sum with the first row's currency; an empty group leaves
							// the output unset even though the panel stays visible.
							e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, totalPurchases);
						}
					}
					else
					{
						visualParent.Visibility = Visibility.Collapsed;
					}
				}
				else
				{
					visualParent.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Handles SetBaseReportFields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// Refresh headers as may have changed from last run, eg. changed report options
			if (this.PurchaseDataViewModel == null)
			{
				return;
			}
			// Label indices 0 to 2 map to the three supplier custom list columns; a null label
			// model leaves the previous headers in place.
			if (this.PurchaseDataViewModel.CustomListDataModel != null)
			{
				this.colCustomList1.Header = this.PurchaseDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 0);
				this.colCustomList2.Header = this.PurchaseDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 1);
				this.colCustomList3.Header = this.PurchaseDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 2);
			}
			if (this.PurchaseDataViewModel.CustomFieldDataModel != null)
			{
				this.colCustomField1.Header = this.PurchaseDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 0);
				this.colCustomField2.Header = this.PurchaseDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 1);
				this.colCustomField3.Header = this.PurchaseDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 2);
			}

			// Shows the view model's start and end dates as the report's date range.
			this.SetReportDateRangeField(this.PurchaseDataViewModel.StartDate, this.PurchaseDataViewModel.EndDate);
		}

		#endregion Public Methods
	}
}
