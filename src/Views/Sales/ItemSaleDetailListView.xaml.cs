/*
 * Drives a WPF sale-detail report list. It relabels the tax and freight columns from localized
 * text and fills group footers with captions and with quantity and amount totals. It also decides
 * which cells and group headers open another window when drilled into. Footer values come from
 * Calc handlers wired in the constructor, which read the grouped rows through CollectionViewGroup
 * and add them up with the recursive Sum helper. IsCellDrilldownEnable and OnReportDrilldown
 * repeat largely the same column list and empty-value checks. When the data context changes, the
 * view model's report properties show or hide the Customer and GrandTotal group bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchase;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	/// <summary>
	/// Interaction logic for ItemSaleDetailListView.xaml
	/// </summary>
	public partial class ItemSaleDetailListView
	{
		/// <summary>
		/// The as cast yields null when DataViewModel is null or of another type;
		/// OnViewDataContextChanged checks for that null before reading the report properties.
		/// </summary>
		private ItemSaleDetailDataViewModel ISDDataViewModel
		{
			get
			{
				return DataViewModel as ItemSaleDetailDataViewModel;
			}
		}
		
		public ItemSaleDetailListView()
		{
			// InitializeComponent must run first because it creates the named columns and footer
			// elements that the header setup and the Calc subscriptions below use; before it runs
			// they are null.
			InitializeComponent();
			InitializeReportColumnHeaders();

			// Item_Text and Card_Text are the caption footers of the item and card groups. Each
			// gets its own handler because the two group levels hold their rows at different
			// depths.
			Item_Text.Calc += Item_Text_Calc;
			Card_Text.Calc += Card_Text_Calc;
			// The quantity and amount handlers are shared by both group levels, since Sum walks
			// nested groups to any depth and works for either footer.
			Item_QtyTotal.Calc += QtyTotal_Calc;
			Item_AmtTotal.Calc += AmtTotal_Calc;
			Card_QtyTotal.Calc += QtyTotal_Calc;
			Card_AmtTotal.Calc += AmtTotal_Calc;
		}

		private void InitializeReportColumnHeaders()
		{
			// Each header keeps its XAML text unless the lookup returns a non-empty string, so a
			// null or empty result leaves the existing header in place instead of blanking it.
			string taxText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
			if (!string.IsNullOrEmpty(taxText))
			{
				taxColumn.Header = taxText;
			}

			string taxAmtText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
			if (!string.IsNullOrEmpty(taxAmtText))
			{
				taxAmtColumn.Header = taxAmtText;
			}

			string taxIdText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
			if (!string.IsNullOrEmpty(taxIdText))
			{
				taxIdColumn.Header = taxIdText;
			}

			string incTaxPriceText = RFLocalisationUtil.GetRFLocalisedText("Report_PurchaseItem_IncTaxPrice");
			if (!string.IsNullOrEmpty(incTaxPriceText))
			{
				incTaxPriceColumn.Header = incTaxPriceText;
			}

			string incTaxTotalText = RFLocalisationUtil.GetRFLocalisedText("Report_PurchaseItem_IncTaxTotal");
			if (!string.IsNullOrEmpty(incTaxTotalText))
			{
				incTaxTotalColumn.Header = incTaxTotalText;
			}

			string freightTaxCodeText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxCode");
			if (!string.IsNullOrEmpty(freightTaxCodeText))
			{
				freightTaxCodeColumn.Header = freightTaxCodeText;
			}

			string freightTaxAmtText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxAmount");
			if (!string.IsNullOrEmpty(freightTaxAmtText))
			{
				freightTaxAmtColumn.Header = freightTaxAmtText;
			}
		}

		/// <summary>
		/// Sets the item group footer caption. The item group's children are nested groups rather
		/// than rows, so the caption comes from the first row of the first nested group; an item
		/// whose Name is X gives "X Total:". An empty or null group leaves CalculationOutput
		/// untouched.
		/// </summary>
		private void Item_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			// If the first child is a row rather than a nested group, the cast gives null and no
			// caption is set.
			CollectionViewGroup lineGroup = e.Group.Items[0] as CollectionViewGroup;
			if (lineGroup == null || lineGroup.Items.Count == 0)
			{
				return;
			}

			RFItemSaleDetailDataModel dataModel = lineGroup.Items[0] as RFItemSaleDetailDataModel;
			if (dataModel != null)
			{
				e.CalculationOutput = string.Format("{0} Total:", dataModel.Item.Name);
			}
		}

		/// <summary>
		/// Sets the card group footer caption. Rows sit directly in the card group, so the first
		/// item is the data model itself, and its Customer.CardName forms the caption; a card named
		/// X gives "X Total:".
		/// </summary>
		private void Card_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			RFItemSaleDetailDataModel dataModel = e.Group.Items[0] as RFItemSaleDetailDataModel;
			if (dataModel != null)
			{
				e.CalculationOutput = string.Format("{0} Total:", dataModel.Customer.CardName);
			}
		}

		/// <summary>
		/// Adds every row's UnitCount under the footer's group, nested groups included, and formats
		/// the decimal with QuantityConverter, passing no parameter.
		/// </summary>
		private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = Sum(e.Group, "LineQuantity");
			e.CalculationOutput = QuantityConverter.Convert(total, null);
		}

		/// <summary>
		/// Adds every row's Line.Amount under the footer's group and formats it with the "c"
		/// standard format, which uses the current culture's currency symbol and decimals; 1234.5
		/// gives "$1,234.50" under en-US.
		/// </summary>
		private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = Sum(e.Group, "LineAmount");
			e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// Recursive total of one field over a group and all its sub-groups. Only "LineAmount" and
		/// "LineQuantity" are recognised; any other field name adds nothing and returns 0. Items
		/// that are neither groups nor RFItemSaleDetailDataModel are skipped. For example, a card
		/// group holding two item groups whose rows have amounts 10 and 5, and 3, returns 10 + 5 +
		/// 3 = 18.
		/// </summary>
		private decimal Sum(CollectionViewGroup group, string fieldName)
		{
			// A null or empty group returns zero, which also ends the recursion on empty
			// sub-groups.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal total = default(decimal);
			foreach (var item in group.Items)
			{
				// Nested groups are summed by recursion, so a card-level footer includes the rows
				// of every item group below it.
				if (item is CollectionViewGroup)
				{
					total += Sum(item as CollectionViewGroup, fieldName);
				}
				else if (item is RFItemSaleDetailDataModel)
				{
					if (fieldName == "LineAmount")
					{
						total += (item as RFItemSaleDetailDataModel).Line.Amount;
					}
					else if (fieldName == "LineQuantity")
					{
						// A null UnitCount counts as 0 through GetValueOrDefault, so rows without
						// a quantity still add cleanly to the total.
						total += (item as RFItemSaleDetailDataModel).Line.UnitCount.GetValueOrDefault();
					}
				}
			}

			return total;
		}

		#region Drilldown handling

		/// <summary>
		/// Handles a drilldown on the report. A cell click picks a target window from the column
		/// name. A click on a group header that groups by an item summary opens that item's costing
		/// detail. Every other case does nothing.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Both the DrilldownType and the runtime type of the args are tested. A mismatched
			// pair falls through to the group-header test, which also fails, so nothing happens.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFItemSaleDetailDataModel saleDataModel = null;

				string columnName = string.Empty;
				// GetDrilldownCellDetails supplies the clicked column's name and the row's model;
				// when it returns false there is nothing to open.
				if (!GetDrilldownCellDetails<RFItemSaleDetailDataModel>(drillDownArgs, out columnName, out saleDataModel))
				{
					return;
				}

				// The sale's RecordId is the default object to open. Only the location case
				// replaces it, and the item-detail cases use ItemId and return before
				// ShowUIWindow.
				object objectID = saleDataModel.RecordId;
				VALNEVIK.Huxley.UI.API.Base.UIViewType uiViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.Transaction;
				Type objectType = null;
				object[] parameters = null;

				// The case labels must match the column names that GetDrilldownCellDetails
				// reports. An unmatched name reaches the default branch and gives no drilldown.
				switch (columnName)
				{
					case "EventId":
					case "Freight":
					case "Comment":
					case "DueDate":
					case "DateOccurred":
					case "DatePromised":
					case "CustomerPONo":
					case "Line.TaxCode":
					case "ProfitMargin":
					case "Status":
					case "Term":
					case "Memo":
					case "CreditLimit":
					case "TaxIdNumber":
					case "Line.Amount":
					case "VolumeDiscount":
					case "FreightTaxCode":
					case "Customer.Notes":
					case "Line.UnitCount":
					case "Line.TaxAmount":
					case "AppliedAmount":
					case "ShipToAddress":
					case "Line.Discount":
					case "Line.Job.Name":
					case "BalanceDue":
					case "Line.Price":
					case "FreightTaxAmount":
					case "Line.IncTaxPrice":
					case "Line.TotalAmount":
					case "Line.Job.Contact":
					case "Line.Job.EndDate":
					case "Line.Job.Manager":
					case "Line.ItemBuyUnit":
					case "ShippingMethod.Description":
					case "ReferralSource.Description":
					case "BillingAddress.ContactName":
					case "Category.CategoryNumber":
					case "SalePerson.CardName":
					case "Line.Job.Identifier":
					case "Line.Job.StatusText":
					case "Customer.CardName":
					case "Line.Job.SubJobOf":
					case "Line.ItemSellUnit":
					case "Customer.CardID":
					case "BillingAddress.Address":
					case "BillingAddress.Phone1":
					case "Line.Job.Reimbursable":
					case "PercentOfProfitMargin":
					case "Line.Item.SupplierItemNumber":
					case "Line.Item.QuantityOnHand":
					case "Line.Job.Description":
					case "Line.Job.PercentCompleted":
					case "Line.Job.StartDate":
					case "Line.Job.LinkedCustomerName":
						// A column whose value is missing on this row has no drilldown: a nullable
						// without a value, an empty string, or a null parent such as Customer,
						// BillingAddress or Line.Job returns here. For Line.Job.PercentCompleted,
						// StatusText and Reimbursable only a null Job blocks it. Listed columns
						// with no condition, such as EventId or Line.Amount, always open.
						// IsCellDrilldownEnable holds the same conditions for this list, so a
						// change here needs the same change there, or the cell's clickable state
						// and its click will disagree.
						if (((columnName == "DatePromised" && !saleDataModel.DatePromised.HasValue)
							|| (columnName == "CustomerPONo" && string.IsNullOrEmpty(saleDataModel.CustomerPONo))
							|| (columnName == "Term" && !saleDataModel.TermId.HasValue)
							|| (columnName == "TaxIdNumber" && string.IsNullOrEmpty(saleDataModel.TaxIdNumber))
							|| (columnName == "Memo" && string.IsNullOrEmpty(saleDataModel.Memo))
							|| (columnName == "Comment" && string.IsNullOrEmpty(saleDataModel.Comment))
							|| (columnName == "DueDate" && !saleDataModel.DueDate.HasValue)
							|| (columnName == "ShipToAddress" && string.IsNullOrEmpty(saleDataModel.ShipToAddress))
							|| (columnName == "FreightTaxCode" && string.IsNullOrEmpty(saleDataModel.FreightTaxCode))
							|| (columnName == "Customer.CardName" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.CardName)))
							|| (columnName == "Customer.Notes" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.Notes)))
							|| (columnName == "Customer.CardID" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.CardID)))
							|| (columnName == "BillingAddress.Address" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.Address)))
							|| (columnName == "BillingAddress.Phone1" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.Phone1)))
							|| (columnName == "BillingAddress.ContactName" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.ContactName)))
							|| (columnName == "Line.TaxCode" && string.IsNullOrEmpty(saleDataModel.Line.TaxCode))
							|| (columnName == "Line.Item.SupplierItemNumber" && (saleDataModel.Line.Item == null || string.IsNullOrEmpty(saleDataModel.Line.Item.SupplierItemNumber)))
							|| (columnName == "Line.Item.QuantityOnHand" && (saleDataModel.Line.Item == null || !saleDataModel.Line.Item.QuantityOnHand.HasValue))
							|| (columnName == "Line.Job.Identifier" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Identifier)))
							|| (columnName == "Line.Job.SubJobOf" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.SubJobOf)))
							|| (columnName == "Line.Job.Name" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Name)))
							|| (columnName == "Line.Job.Description" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Description)))
							|| (columnName == "Line.Job.Contact" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Contact)))
							|| (columnName == "Line.Job.PercentCompleted" && saleDataModel.Line.Job == null) 
							|| (columnName == "Line.Job.StartDate" && (saleDataModel.Line.Job == null || !saleDataModel.Line.Job.StartDate.HasValue))
							|| (columnName == "Line.Job.EndDate" && (saleDataModel.Line.Job == null || !saleDataModel.Line.Job.EndDate.HasValue))
							|| (columnName == "Line.Job.Manager" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Manager)))
							|| (columnName == "Line.Job.LinkedCustomerName" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.LinkedCustomerName)))
							|| (columnName == "Line.Job.StatusText" && saleDataModel.Line.Job == null)
							|| (columnName == "Line.Job.Reimbursable" && saleDataModel.Line.Job == null)
							|| (columnName == "ShippingMethod.Description" && (saleDataModel.ShippingMethod == null || string.IsNullOrEmpty(saleDataModel.ShippingMethod.Description)))
							|| (columnName == "Category.CategoryNumber" && (saleDataModel.Category == null || string.IsNullOrEmpty(saleDataModel.Category.CategoryNumber)))
							|| (columnName == "SalePerson.CardName" && (saleDataModel.SalePerson == null || string.IsNullOrEmpty(saleDataModel.SalePerson.CardName)))
							|| (columnName == "ReferralSource.Description" && (saleDataModel.ReferralSource == null || string.IsNullOrEmpty(saleDataModel.ReferralSource.Description)))
							|| (columnName == "Line.ItemBuyUnit" && !saleDataModel.Line.ItemBuyUnit.HasValue)
							|| (columnName == "Line.ItemSellUnit" && !saleDataModel.Line.ItemSellUnit.HasValue)
							|| (columnName == "PercentOfProfitMargin" && !saleDataModel.PercentOfProfitMargin.HasValue)))
						{
							return;
						}

						// Every column in this list opens the sale itself, and the sale's status
						// picks which transaction interface the window receives.
						uiViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.SaleEvent;
						// Voided, Released and Unreleased open as ISaleEvent, Uninvoiced as
						// ISaleOrder and Open as ISaleQuote; any other status leaves objectType
						// null when ShowUIWindow is called.
						switch (saleDataModel.Status)
						{
							case SaleReportStatus.Voided:
							case SaleReportStatus.Released:
							case SaleReportStatus.Unreleased:								
								objectType = typeof(ISaleEvent);
								break;

							case SaleReportStatus.Uninvoiced:
								objectType = typeof(ISaleOrder);
								break;

							case SaleReportStatus.Open:
								objectType = typeof(ISaleQuote);
								break;
						}
						break;

					// Opens a find-transactions view in discount-allocation mode, filtered to this
					// sale by passing its RecordId as InvoiceID. IsCellDrilldownEnable enables
					// this column on every row without checking the value.
					case "DiscountAmount":
						uiViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.FindTransaction;
						objectType = saleDataModel.GetType();
						VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter filter = new VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter()
						{
							InvoiceID = saleDataModel.RecordId
						};
						parameters = new object[] { filter, VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.DiscountAllocation };
						break;

					// Location drilldown applies only when the product profile's code is
					// ProductCode.MCE and the line has a location with a non-empty identifier.
					case "Line.Location.Identifier":
						if (!(RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.MCE && saleDataModel.Line.LocationId != null && !string.IsNullOrEmpty(saleDataModel.Line.Location.Identifier)))
						{
							return;
						}
						uiViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.Location;		
						objectType = typeof(ILocation);
						// The location window is opened by LocationId rather than the sale's
						// RecordId.
						objectID = saleDataModel.Line.LocationId;
						break;

					// The item columns open the inventory item detail window on a set tab and
					// return, so they never reach ShowUIWindow below. Buying unit and last
					// purchase price open Vendors, sale price and selling unit open Pricing, costs
					// open Costing, and description and custom values open General.
					case "Line.Item.BuyingUOM":
					case "Line.Item.LastPurchasePrice":
						if (saleDataModel.Line.Item == null)
						{
							return;
						}
						if (columnName == "Line.Item.BuyingUOM" && string.IsNullOrEmpty(saleDataModel.Item.BuyingUOM))
						{
							return;
						}
						RFDataViewModelFactory.ShowInventoryItemDetailUIView(saleDataModel.ItemId.Value, InventoryItemDetailType.Vendors);
						return;

					case "Line.Item.SalePrice":
					case "Line.Item.SellingUOM":
						if (saleDataModel.Line.Item == null)
						{
							return;
						}
						if (columnName == "Line.Item.SellingUOM" && string.IsNullOrEmpty(saleDataModel.Item.SellingUOM))
						{
							return;
						}
						RFDataViewModelFactory.ShowInventoryItemDetailUIView(saleDataModel.ItemId.Value, InventoryItemDetailType.Pricing);
						return;

					// The cost columns open the Costing tab without a value check here; the
					// Line.Item null check for them is in IsCellDrilldownEnable.
					case "Line.Item.AverageCost":
					case "Line.Item.LastCost":
						RFDataViewModelFactory.ShowInventoryItemDetailUIView(saleDataModel.ItemId.Value, InventoryItemDetailType.Costing);
						return;

					// Description and the item custom lists and fields open only when the line has
					// an item and the clicked value is non-empty.
					case "Item.Description":
					case "Item.CustomList1":
					case "Item.CustomList2":
					case "Item.CustomList3":
					case "Item.CustomField1":
					case "Item.CustomField2":
					case "Item.CustomField3":
						if (saleDataModel.Line.Item == null)
						{
							return;
						}
						if ((columnName == "Item.Description" && string.IsNullOrEmpty(saleDataModel.Item.Description))
							|| (columnName == "Item.CustomList1" && string.IsNullOrEmpty(saleDataModel.Item.CustomList1))
							|| (columnName == "Item.CustomList2" && string.IsNullOrEmpty(saleDataModel.Item.CustomList2))
							|| (columnName == "Item.CustomList3" && string.IsNullOrEmpty(saleDataModel.Item.CustomList3))
							|| (columnName == "Item.CustomField1" && string.IsNullOrEmpty(saleDataModel.Item.CustomField1))
							|| (columnName == "Item.CustomField2" && string.IsNullOrEmpty(saleDataModel.Item.CustomField2))
							|| (columnName == "Item.CustomField3" && string.IsNullOrEmpty(saleDataModel.Item.CustomField3)))
						{
							return;
						}
						RFDataViewModelFactory.ShowInventoryItemDetailUIView(saleDataModel.ItemId.Value, InventoryItemDetailType.General);
						return;

					// Columns not named above have no drilldown, matching the default branch of
					// IsCellDrilldownEnable.
					default:
						return;
				}

				// Reached only by the sale, discount and location cases. The window opens in
				// EditMode.View, and parameters stays null except for the discount search.
				RFDataViewModelFactory.ShowUIWindow(uiViewType, objectType, objectID, global::VALNEVIK.Huxley.UI.API.Base.EditMode.View, parameters);

			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFItemSaleDetailDataModel itemSaleDataModel = null;

				ReportGroupHeaderDrilldownEventArgs args = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
				// Only headers whose GroupByItem is an RFItemSummaryDataModel are handled; any
				// other header click does nothing.
				if (args != null && args.GroupByItem is VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.RFItemSummaryDataModel)
				{
					// GetDrilldownGroupHeader supplies a row model for the header's group. Without
					// one, or when that row has no ItemId, there is no item to open.
					if (!GetDrilldownGroupHeader<RFItemSaleDetailDataModel>(drillDownArgs, out itemSaleDataModel) ||
						!itemSaleDataModel.ItemId.HasValue)
					{
						return;
					}
					RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemSaleDataModel.ItemId.Value, InventoryItemDetailType.Costing);
				}
			}
		}

		/// <summary>
		/// Tells the base view whether a cell shows as drillable for a row. It returns false for
		/// rows that are not RFItemSaleDetailDataModel, for unlisted columns, and for listed
		/// columns whose value is missing, and true otherwise. Its lists and conditions largely
		/// mirror OnReportDrilldown.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFItemSaleDetailDataModel saleDataModel = dataModel as RFItemSaleDetailDataModel;
			if(saleDataModel== null)
			{
				return false;
			}

			switch (columnName)
			{
				case "EventId":
				case "Freight":
				case "Comment":
				case "DueDate":
				case "DateOccurred":
				case "DatePromised":
				case "CustomerPONo":
				case "Line.TaxCode":
				case "ProfitMargin":
				case "Status":
				case "Term":
				case "Memo":
				case "CreditLimit":
				case "TaxIdNumber":
				case "Line.Amount":
				case "VolumeDiscount":
				case "FreightTaxCode":
				case "Customer.Notes":
				case "Line.UnitCount":
				case "Line.TaxAmount":
				case "AppliedAmount":
				case "ShipToAddress":
				case "Line.Discount":
				case "Line.Job.Name":
				case "BalanceDue":
				case "Line.Price":
				case "FreightTaxAmount":
				case "Line.IncTaxPrice":
				case "Line.TotalAmount":
				case "Line.Job.Contact":
				case "Line.Job.EndDate":
				case "Line.Job.Manager":
				case "Line.ItemBuyUnit":
				case "ShippingMethod.Description":
				case "ReferralSource.Description":
				case "BillingAddress.ContactName":
				case "Category.CategoryNumber":
				case "SalePerson.CardName":
				case "Line.Job.Identifier":
				case "Line.Job.StatusText":
				case "Customer.CardName":
				case "Line.Job.SubJobOf":
				case "Line.ItemSellUnit":
				case "Customer.CardID":
				case "BillingAddress.Address":
				case "BillingAddress.Phone1":
				case "Line.Job.Reimbursable":
				case "PercentOfProfitMargin":
				case "Line.Item.SupplierItemNumber":
				case "Line.Item.QuantityOnHand":
				case "Line.Job.Description":
				case "Line.Job.PercentCompleted":
				case "Line.Job.StartDate":
				case "Line.Job.LinkedCustomerName":
					// Same empty-value rule as in OnReportDrilldown. For example, a row with no
					// Line.Job disables every Line.Job column, while EventId stays enabled on
					// every row.
					if ((columnName == "DatePromised" && !saleDataModel.DatePromised.HasValue)
						|| (columnName == "CustomerPONo" && string.IsNullOrEmpty(saleDataModel.CustomerPONo))
						|| (columnName == "Term" && !saleDataModel.TermId.HasValue)
						|| (columnName == "TaxIdNumber" && string.IsNullOrEmpty(saleDataModel.TaxIdNumber))
						|| (columnName == "Memo" && string.IsNullOrEmpty(saleDataModel.Memo))
						|| (columnName == "Comment" && string.IsNullOrEmpty(saleDataModel.Comment))
						|| (columnName == "DueDate" && !saleDataModel.DueDate.HasValue)
						|| (columnName == "ShipToAddress" && string.IsNullOrEmpty(saleDataModel.ShipToAddress))
						|| (columnName == "FreightTaxCode" && string.IsNullOrEmpty(saleDataModel.FreightTaxCode))
						|| (columnName == "Customer.CardName" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.CardName)))
						|| (columnName == "Customer.Notes" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.Notes)))
						|| (columnName == "Customer.CardID" && (saleDataModel.Customer == null || string.IsNullOrEmpty(saleDataModel.Customer.CardID)))
						|| (columnName == "BillingAddress.Address" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.Address)))
						|| (columnName == "BillingAddress.Phone1" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.Phone1)))
						|| (columnName == "BillingAddress.ContactName" && (saleDataModel.BillingAddress == null || string.IsNullOrEmpty(saleDataModel.BillingAddress.ContactName)))
						|| (columnName == "Line.TaxCode" && string.IsNullOrEmpty(saleDataModel.Line.TaxCode))
						|| (columnName == "Line.Item.SupplierItemNumber" && (saleDataModel.Line.Item == null || string.IsNullOrEmpty(saleDataModel.Line.Item.SupplierItemNumber)))
						|| (columnName == "Line.Item.QuantityOnHand" && (saleDataModel.Line.Item == null || !saleDataModel.Line.Item.QuantityOnHand.HasValue))
						|| (columnName == "Line.Job.Identifier" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Identifier)))
						|| (columnName == "Line.Job.SubJobOf" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.SubJobOf)))
						|| (columnName == "Line.Job.Name" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Name)))
						|| (columnName == "Line.Job.Description" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Description)))
						|| (columnName == "Line.Job.Contact" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Contact)))
						|| (columnName == "Line.Job.PercentCompleted" && saleDataModel.Line.Job == null)
						|| (columnName == "Line.Job.StartDate" && (saleDataModel.Line.Job == null || !saleDataModel.Line.Job.StartDate.HasValue))
						|| (columnName == "Line.Job.EndDate" && (saleDataModel.Line.Job == null || !saleDataModel.Line.Job.EndDate.HasValue))
						|| (columnName == "Line.Job.Manager" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.Manager)))
						|| (columnName == "Line.Job.LinkedCustomerName" && (saleDataModel.Line.Job == null || string.IsNullOrEmpty(saleDataModel.Line.Job.LinkedCustomerName)))
						|| (columnName == "Line.Job.StatusText" && saleDataModel.Line.Job == null)
						|| (columnName == "Line.Job.Reimbursable" && saleDataModel.Line.Job == null)
						|| (columnName == "ShippingMethod.Description" && (saleDataModel.ShippingMethod == null || string.IsNullOrEmpty(saleDataModel.ShippingMethod.Description)))
						|| (columnName == "Category.CategoryNumber" && (saleDataModel.Category == null || string.IsNullOrEmpty(saleDataModel.Category.CategoryNumber)))
						|| (columnName == "SalePerson.CardName" && (saleDataModel.SalePerson == null || string.IsNullOrEmpty(saleDataModel.SalePerson.CardName)))
						|| (columnName == "ReferralSource.Description" && (saleDataModel.ReferralSource == null || string.IsNullOrEmpty(saleDataModel.ReferralSource.Description)))
						|| (columnName == "Line.ItemBuyUnit" && !saleDataModel.Line.ItemBuyUnit.HasValue)
						|| (columnName == "Line.ItemSellUnit" && !saleDataModel.Line.ItemSellUnit.HasValue)
						|| (columnName == "PercentOfProfitMargin" && !saleDataModel.PercentOfProfitMargin.HasValue))
					{
						return false;
					}
					break;

				// Uses LocationId.HasValue where OnReportDrilldown compares LocationId with null;
				// on a nullable both test the same thing.
				case "Line.Location.Identifier":
					if (!(RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.MCE && saleDataModel.Line.LocationId.HasValue && !string.IsNullOrEmpty(saleDataModel.Line.Location.Identifier)))
					{
						return false;
					}
					break;

				// All item-backed columns need a non-null Line.Item. Unit-of-measure, description
				// and custom columns also need a non-empty value, while prices and costs are
				// enabled whenever the item exists.
				case "Item.Description":
				case "Item.CustomList1":
				case "Item.CustomList2":
				case "Item.CustomList3":
				case "Line.Item.BuyingUOM":
				case "Line.Item.SalePrice":
				case "Item.CustomField1":
				case "Item.CustomField2":
				case "Item.CustomField3":
				case "Line.Item.AverageCost":
				case "Line.Item.SellingUOM":
				case "Line.Item.LastCost":
				case "Line.Item.LastPurchasePrice":
					if (saleDataModel.Line.Item == null)
					{
						return false;
					}
					if ((columnName == "Line.Item.BuyingUOM" && string.IsNullOrEmpty(saleDataModel.Line.Item.BuyingUOM))
						|| (columnName == "Line.Item.SellingUOM" && string.IsNullOrEmpty(saleDataModel.Line.Item.SellingUOM))
						|| (columnName == "Item.Description" && string.IsNullOrEmpty(saleDataModel.Item.Description))
						|| (columnName == "Item.CustomList1" && string.IsNullOrEmpty(saleDataModel.Item.CustomList1))
						|| (columnName == "Item.CustomList2" && string.IsNullOrEmpty(saleDataModel.Item.CustomList2))
						|| (columnName == "Item.CustomList3" && string.IsNullOrEmpty(saleDataModel.Item.CustomList3))
						|| (columnName == "Item.CustomField1" && string.IsNullOrEmpty(saleDataModel.Item.CustomField1))
						|| (columnName == "Item.CustomField2" && string.IsNullOrEmpty(saleDataModel.Item.CustomField2))
						|| (columnName == "Item.CustomField3" && string.IsNullOrEmpty(saleDataModel.Item.CustomField3)))
					{
						return false;
					}
					break;

				// Enabled on every sale row regardless of its value.
				case "DiscountAmount":
					break;

				// Any column not listed is never drillable.
				default:
					return false;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Fills report-level fields for the base view. The date range is set only when the view
		/// model has both a start and an end date. The custom list and custom field column headers
		/// are always replaced with the labels configured for item custom lists and fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (DataViewModel != null)
			{
				if (ISDDataViewModel.StartDate != null && ISDDataViewModel.EndDate != null)
				{
					SetReportDateRangeField((DateTime)ISDDataViewModel.StartDate, (DateTime)ISDDataViewModel.EndDate); //set report date
				}
			}
			// GetCustomLabel returns an object whose ListName becomes the header.
			ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(CustomListTarget.ItemCustomList, CustomListIndex.CustomList1).ListName;
			ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(CustomListTarget.ItemCustomList, CustomListIndex.CustomList2).ListName;
			ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(CustomListTarget.ItemCustomList, CustomListIndex.CustomList3).ListName;
			
			// GetCustomFieldLabel returns the header text itself.
			ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldTarget.ItemCustomField, CustomFieldIndex.CustomField1);
			ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldTarget.ItemCustomField, CustomFieldIndex.CustomField2);
			ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldTarget.ItemCustomField, CustomFieldIndex.CustomField3);
		}

		/// <summary>
		/// Runs when the view's data context changes. The base handling runs first. Then the view
		/// model's ItemSaleDetailDataViewProperties decide whether the Customer group's header and
		/// footer and the GrandTotal footer are shown. Without those properties (no view model, or
		/// properties of another type) the groups keep their current visibility.
		/// </summary>
		protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
		{
			base.OnViewDataContextChanged(e);

			ItemSaleDetailDataViewProperties dataViewProperties = ISDDataViewModel != null ? ISDDataViewModel.ReportDataViewProperties as ItemSaleDetailDataViewProperties : null;
			if (dataViewProperties != null)
			{
				// SingleOrDefault returns null when no group has this property name and throws if
				// more than one does, so the group definitions may hold at most one Customer group
				// and one GrandTotal group.
				ReportGroup group = Groups.SingleOrDefault(g => g.PropertyName == "Customer");
				if (group != null)
				{
					// PrintCardTotals sets header and footer together, so turning it off hides
					// both the card header row and its totals footer.
					group.GroupHeaderVisiblity = group.GroupFooterVisiblity = dataViewProperties.PrintCardTotals ? Visibility.Visible : Visibility.Collapsed;
				}

				group = Groups.SingleOrDefault(g => g.PropertyName == "GrandTotal");
				if (group != null)
				{
					group.GroupFooterVisiblity = dataViewProperties.ShowGrandTotal ? Visibility.Visible : Visibility.Collapsed;
				}

				// UpdateGroupStyles runs after both visibility settings are made, so it works from
				// the final state of each group.
				UpdateGroupStyles(false);
			}
		}
	}
}
