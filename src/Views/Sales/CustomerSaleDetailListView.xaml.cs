/*
 * Drives a WPF report grid of customer sale detail rows: it sets localised column headers, fills
 * group footer totals, and opens detail windows when a user drills into a cell or a group header.
 * When the data context changes, the group list is rebuilt from the view properties (grand total,
 * card, optional item totals) before the base handler runs, and SetBaseReportFields refreshes the
 * date range and the custom-field headers. As each row loads it is given the filter's
 * original-currency flag. The amount, tax and amount-with-tax footer handlers later read that flag
 * from the first row of a group to choose how the total is formatted. OnReportDrilldown and
 * IsCellDrilldownEnable repeat the same per-column emptiness checks, so a change to one column's
 * rule has to be made in both methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Cards;
using VALNEVIK.Huxley.API.Entities.Contracted;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using ReportColumn = VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportColumn;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using ProductCode = VALNEVIK.Huxley.API.Configuration.ProductCode;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.TimeBilling;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class CustomerSaleDetailListView
	{
		#region Properties

		/// <summary>
		/// Typed cast of the base DataViewModel that yields null when the model is of any other
		/// type; SetBaseReportFields and OnViewDataContextChanged test for that null before using
		/// it.
		/// </summary>
		private RF.Reports.Data.ViewModels.Sales.CustomerSaleDetailDataViewModel CustomerSaleDetailDVM
		{
			get { return DataViewModel as RF.Reports.Data.ViewModels.Sales.CustomerSaleDetailDataViewModel; }
		}

		#endregion

		#region Constructors

		public CustomerSaleDetailListView()
		{
			// Must run first, because the event wiring, header text and footer visibility set
			// below all refer to controls created by InitializeComponent.
			InitializeComponent();

			// Each row loaded into the grid receives the filter's original-currency flag through
			// this handler, and the footer total handlers read that flag back from the rows.
			ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

			InitializeReportColumnHeaders();

			// The grand total footer is collapsed whenever multi-currency is on; AddGroups can
			// still insert the grand total group in that mode when ShowGrandTotal is set, but its
			// footer stays hidden.
			groupGrandTotal.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency
																		? Visibility.Collapsed
																		: Visibility.Visible;

			// Quantity and card-label footers have their own handlers. The amount, tax and
			// amount-with-tax footers at the card, sub and grand levels share one handler per
			// figure, so editing one handler changes that figure at all three levels.
			footerQtyTotal.Calc += footerQtyTotal_Calc;
			footerAmtTotal.Calc += GetTotalOfAmount;
			footerCardTotal.Calc += footerCardTotal_Calc;
			footerTaxTotal.Calc += GetTotalOfTaxAmount;
			footerAmtTaxTotal.Calc += GetTotalOfEventAmount;
			footerAmtSubTotal.Calc += GetTotalOfAmount;
			footerTaxSubTotal.Calc += GetTotalOfTaxAmount;
			footerAmtTaxSubTotal.Calc += GetTotalOfEventAmount;
			footerAmtGrandTotal.Calc += GetTotalOfAmount;
			footerTaxGrandTotal.Calc += GetTotalOfTaxAmount;
			footerAmtTaxGrandTotal.Calc += GetTotalOfEventAmount;
		}

		void ReportDataListView_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
		{
			// Rows whose item is not a sale detail model are left as they are.
			var rowItem = e.Row.Item as RFCustomerSaleDetailDataModel;
			if (rowItem == null)
			{
				return;
			}

			// The flag is copied each time a row loads, so a changed filter setting reaches rows
			// as they are loaded again.
			rowItem.IsUsingOriginalCurrency = CustomerSaleDetailDVM.FilterPropertyProvider.IsUsingOriginalCurrency;
		}

		#endregion

		#region Event Handlers and Methods

		/// <summary>
		/// Each header is replaced only when the localisation lookup returns non-empty text;
		/// otherwise the column keeps the header it already had.
		/// </summary>
		private void InitializeReportColumnHeaders()
		{
			string taxText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
			if (!string.IsNullOrEmpty(taxText))
			{
				taxColumn.Header = taxText;
			}

			string taxAmountText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
			if (!string.IsNullOrEmpty(taxAmountText))
			{
				taxAmtColumn.Header = taxAmountText;
			}

			string amtTaxText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Amount_Tax");
			if(!string.IsNullOrEmpty(amtTaxText))
			{
				amtTaxColumn.Header = amtTaxText;
			}

			const string taxIdKey = "Report_CustomerSale_TaxID";
			string taxIdCaptionText = RFLocalisationUtil.GetRFLocalisedText(taxIdKey);
			if (!string.IsNullOrEmpty(taxIdCaptionText))
			{
				taxIdColumn.Header = taxIdCaptionText;
			}

			const string freightTaxCodeKey = "Report_CustomerSale_Freight_TaxCode";
			string freightTaxCodeText = RFLocalisationUtil.GetRFLocalisedText(freightTaxCodeKey);
			if (!string.IsNullOrEmpty(freightTaxCodeText))
			{
				freightTaxCodeColumn.Header = freightTaxCodeText;
			}

			const string frieghtTaxAmtKey = "Report_CustomerSale_Freight_TaxAmount";
			string frieghtTaxAmtText = RFLocalisationUtil.GetRFLocalisedText(frieghtTaxAmtKey);
			if (!string.IsNullOrEmpty(frieghtTaxAmtText))
			{
				freightTaxAmtColumn.Header = frieghtTaxAmtText;
			}
		}

		/// <summary>
		/// Handles the Qty calculation.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The group footer calculation event args.</param>
		private void footerQtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A missing or empty group leaves the footer output untouched.
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			// Rows with no unit count add zero; for example, counts 2, null and 3 sum to 5.
			decimal value = e.Group.Items.Cast<RFCustomerSaleDetailDataModel>()
				.Sum(s => !s.UnitCount.HasValue ? 0 : s.UnitCount.Value);

			// Output is set only when at least one row has a count, so a group whose counts are
			// all null shows nothing instead of a zero.
			if (e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Any(s => s.UnitCount.HasValue))
			{
				e.CalculationOutput = QuantityConverter.Convert(value, null);
			}
		}

		/// <summary>
		/// Handles the Card Total calculation.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The group footer calculation event args.</param>
		private void footerCardTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A missing or empty group produces no label.
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			// When the group key is a card model, the footer reads "<CardName> Total:"; groups
			// keyed by anything else get no output.
			if (e.Group.Name is RFCardDataModel cardDataModel)
			{
				e.CalculationOutput = String.Format("{0} Total:", cardDataModel.CardName);
			}
		}

		/// <summary>
		/// Gets the total for amount..
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The group footer calculation event args.</param>
		private void GetTotalOfAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Sum walks nested subgroups, so a grand total or card group adds up every detail row
			// beneath it, however deep.
			decimal total = Sum(e.Group, x => x.LineAmount);

			// In multi-currency mode the total is formatted through the factory, using settings
			// taken from one detail row.
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				// Finds the first detail row at most three levels down: the group's own first
				// item, else the first item of its first subgroup, else one level deeper again.
				// The whole group total is then formatted with that one row's flag and currency.
				RFCustomerSaleDetailDataModel saleDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;

				if (saleDataModel != null)
				{
					// With the original-currency flag set, the row's own currency is passed in;
					// otherwise a null currency is passed to the same factory method.
					e.CalculationOutput = saleDataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(saleDataModel.Currency, total)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, total);
					return;
				}
			}

			// Single-currency mode, or no row found, uses the standard "c" format of the current
			// culture; for example, 1234.5 becomes "$1,234.50" under en-US.
			e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// Same steps as GetTotalOfAmount, but it sums LineTaxAmount; it serves the tax footers at
		/// all three group levels.
		/// </summary>
		private void GetTotalOfTaxAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = Sum(e.Group, x => x.LineTaxAmount);

			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFCustomerSaleDetailDataModel saleDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;

				if (saleDataModel != null)
				{
					e.CalculationOutput = saleDataModel.IsUsingOriginalCurrency
											? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(saleDataModel.Currency, total)
											: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, total);
					return;
				}
			}

			e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// Same steps as GetTotalOfAmount, but it sums LineTotalAmount; it serves the
		/// amount-with-tax footers at all three levels.
		/// </summary>
		private void GetTotalOfEventAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = Sum(e.Group, x => x.LineTotalAmount);
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFCustomerSaleDetailDataModel saleDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel
					?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;

				if (saleDataModel != null)
				{
					e.CalculationOutput = saleDataModel.IsUsingOriginalCurrency
											? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(saleDataModel.Currency, total)
											: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, total);
					return;
				}
			}

			e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// Adds the selector's value over every detail row under a group, using an explicit stack
		/// instead of recursion. Order does not matter for the sum: a group holding subgroup A
		/// (rows 10 and 5) and subgroup B (row 2.5) gives 17.5.
		/// </summary>
		private decimal Sum(CollectionViewGroup group, Func<RFCustomerSaleDetailDataModel, decimal> selector)
		{
			// A null or empty group sums to zero.
			if (group == null || group.Items.Count == 0)
			{
				return 0;
			}

			decimal returnValue = 0;
			// The stack starts with the group's direct items, which may be detail rows, subgroups
			// or a mix of both.
			Stack itemStack = new Stack(group.Items);
			while (itemStack.Count > 0)
			{
				object groupItem = itemStack.Pop();

				CollectionViewGroup viewGroup = groupItem as CollectionViewGroup;
				if (viewGroup != null)
				{
					// A subgroup is replaced on the stack by its children, so any depth of nesting
					// is flattened.
					viewGroup.Items.ForEach(x => itemStack.Push(x));
					continue;
				}

				// Items that are neither a subgroup nor a detail row are skipped without adding
				// anything.
				RFCustomerSaleDetailDataModel saleDetail = groupItem as RFCustomerSaleDetailDataModel;
				if (saleDetail != null)
				{
					returnValue += selector(saleDetail);
				}
			}

			return returnValue;
		}

		#endregion



		#region Drill Down Override

		/// <summary>
		/// Handles two drilldown kinds. For a data cell it either opens a window directly, or
		/// collects a view type, target type, id and arguments for one shared ShowUIWindow call.
		/// For a group header it opens the card, item or activity that the group stands for.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCustomerSaleDetailDataModel dataModel = null;
				string fieldName = string.Empty;

				// Supplies the bound field name and the row that was clicked; when it fails,
				// nothing opens.
				if (!GetDrilldownCellDetails(drillDownArgs, out fieldName, out dataModel))
				{
					return;
				}

				// find out the record ID (not journal transID) for the selected item
				object id = dataModel.RecordId;

				// Cases that end in break fill these three values for the shared ShowUIWindow call
				// after the switch. Cases that open their own window return instead.
				UIViewType viewType = 0;
				Type targetType = null;
				object[] args = null;

				// Field names are binding paths, so nested members appear as "Job.Name" or
				// "Card.CardID".
				switch (fieldName)
				{
					case "EventId":
					case "DateOccurred":
					case "UnitCount":
					case "ItemOrAccount":
					case "LineDescription":
					case "LineAmountString":
					case "TaxCode":
					case "Status":
					case "ReferenceForCard":
					case "BillingAddress.Address":
					case "BillingAddress.Phone1":
					case "BillingAddress.ContactName":
					case "Card.Identifier":
					case "Card.Notes":
					case "CreditTerm":
					case "CreditLimitString":
					case "VolumeDiscount":
					case "AppliedAmountString":
					case "BalanceDueString":
					case "LineTaxAmountString":
					case "LineTotalAmountString":
					case "ShippingMethod":
					case "Memo":
					case "FreightString":
					case "Comment":
					case "Job.Identifier":
					case "Job.SubJobOf":
					case "Job.Name":
					case "Job.Description":
					case "Job.Contact":
					case "Job.PercentCompleted":
					case "Job.StartDate":
					case "Job.EndDate":
					case "Job.Manager":
					case "Job.LinkedCustomerName":
					case "Job.StatusText":
					case "Job.Reimbursable":
					case "DueDate":
					case "DatePromised":
					case "TotalAmountString":
					case "TaxIdNumber":
					case "Category":
					case "SalePerson.CardName":
					case "ReferralSource":
					case "PercentDiscount":
					case "FreightTaxCode":
					case "FreightTaxAmountString":
					case "ShipToAddress":
					case "Card.CardID":
					case "Card.CardName":
						// Each check below applies only to its own field and returns early when
						// the clicked cell has no value, so an empty cell opens nothing. These
						// checks match the ones in IsCellDrilldownEnable.
						if (fieldName == "UnitCount" && !dataModel.UnitCount.HasValue)
						{
							return;
						}

						if (fieldName == "ItemOrAccount" && string.IsNullOrEmpty(dataModel.ItemOrAccount))
						{
							return;
						}

						if (fieldName == "LineDescription" && string.IsNullOrEmpty(dataModel.LineDescription))
						{
							return;
						}

						if (fieldName == "TaxCode" && string.IsNullOrEmpty(dataModel.TaxCode))
						{
							return;
						}

						if (fieldName == "ReferenceForCard" && string.IsNullOrEmpty(dataModel.ReferenceForCard))
						{
							return;
						}

						if (fieldName == "BillingAddress.Address"
							&& (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.Address)))
						{
							return;
						}

						if (fieldName == "BillingAddress.Phone1"
							&& (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.Phone1)))
						{
							return;
						}

						if (fieldName == "BillingAddress.ContactName"
							&& (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.ContactName)))
						{
							return;
						}

						if (fieldName == "Card.Identifier"
							&& (dataModel.Card == null || string.IsNullOrEmpty(dataModel.Card.Identifier)))
						{
							return;
						}

						if (fieldName == "Card.Notes"
							&& (dataModel.Card == null || string.IsNullOrEmpty(dataModel.Card.Notes)))
						{
							return;
						}

						if (fieldName == "ShippingMethod" && string.IsNullOrEmpty(dataModel.ShippingMethod))
						{
							return;
						}

						if (fieldName == "Memo" && string.IsNullOrEmpty(dataModel.Memo))
						{
							return;
						}

						if (fieldName == "Comment" && string.IsNullOrEmpty(dataModel.Comment))
						{
							return;
						}

						if (fieldName == "Job.Identifier"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Identifier)))
						{
							return;
						}

						if (fieldName == "Job.SubJobOf"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.SubJobOf)))
						{
							return;
						}

						if (fieldName == "Job.Name"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Name)))
						{
							return;
						}

						if (fieldName == "Job.Description"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Description)))
						{
							return;
						}

						if (fieldName == "Job.Contact"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Contact)))
						{
							return;
						}

						// For PercentCompleted, StatusText and Reimbursable, only the presence of
						// the job is checked, not the value itself.
						if (fieldName == "Job.PercentCompleted"
							&& dataModel.Job == null)
						{
							return;
						}

						if (fieldName == "Job.StartDate"
							&& (dataModel.Job == null || dataModel.Job.StartDate == null))
						{
							return;
						}

						if (fieldName == "Job.EndDate"
							&& (dataModel.Job == null || dataModel.Job.EndDate == null))
						{
							return;
						}

						if (fieldName == "Job.Manager"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Manager)))
						{
							return;
						}

						if (fieldName == "Job.LinkedCustomerName"
							&& (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.LinkedCustomerName)))
						{
							return;
						}

						if (fieldName == "Job.StatusText"
							&& dataModel.Job == null)
						{
							return;
						}

						if (fieldName == "Job.Reimbursable"
							&& dataModel.Job == null)
						{
							return;
						}

						if (fieldName == "DueDate" && !dataModel.DueDate.HasValue)
						{
							return;
						}

						if (fieldName == "DatePromised" && !dataModel.DatePromised.HasValue)
						{
							return;
						}

						if (fieldName == "TaxIdNumber" && string.IsNullOrEmpty(dataModel.TaxIdNumber))
						{
							return;
						}

						if (fieldName == "Category" && string.IsNullOrEmpty(dataModel.Category))
						{
							return;
						}

						if (fieldName == "SalePerson.CardName" && string.IsNullOrEmpty(dataModel.SalePerson.CardName))
						{
							return;
						}

						if (fieldName == "ReferralSource" && string.IsNullOrEmpty(dataModel.ReferralSource))
						{
							return;
						}

						if (fieldName == "PercentDiscount" && !dataModel.PercentDiscount.HasValue)
						{
							return;
						}

						if (fieldName == "FreightTaxCode" && string.IsNullOrEmpty(dataModel.FreightTaxCode))
						{
							return;
						}

						if (fieldName == "FreightTaxAmountString" && !dataModel.FreightTaxAmount.HasValue)
						{
							return;
						}

						if (fieldName == "ShipToAddress" && string.IsNullOrEmpty(dataModel.ShipToAddress))
						{
							return;
						}

						if (fieldName == "Card.CardID" && string.IsNullOrEmpty(dataModel.Card.CardID))
						{
							return;
						}

						if (fieldName == "Card.CardName" && string.IsNullOrEmpty(dataModel.Card.CardName))
						{
							return;
						}

						// Historical sales open their edit view, keyed by the row's runtime type.
						// Other rows open sale events, with the target interface chosen by status;
						// for example, an Order status picks ISaleOrder.
						if (dataModel.IsHistoricalSale)
						{
							viewType = UIViewType.HistoricalSaleEdit;
							targetType = dataModel.GetType();
						}
						else
						{
							viewType = UIViewType.SalesTransactionEvents;
							// Statuses other than the five listed leave targetType null.
							switch (dataModel.Status)
							{
								case SaleReportStatus.Item:
								case SaleReportStatus.Charge:
								case SaleReportStatus.Payment:
									targetType = typeof(ISaleEvent);
									break;
								case SaleReportStatus.Order:
									targetType = typeof(ISaleOrder);
									break;
								case SaleReportStatus.Quote:
									targetType = typeof(ISaleQuote);
									break;
							}
						}
						break;

					// This column has no emptiness check. It opens posted events filtered on an
					// invoice id equal to the row's RecordId, limited to tax events.
					case "DiscountAmountString":
						viewType = UIViewType.PostedEvents;
						targetType = dataModel.GetType();

						FindTransactionsSearchFilter searchFilter = new FindTransactionsSearchFilter { InvoiceID = dataModel.RecordId };

						args = new object[] { searchFilter, FindTransactionsType.TaxEvents }; // Tax Event Only
						break;

					case "Location":
						// Location drilldown runs only when the active product code is the one
						// tested here and the row has a location.
						if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode != ProductCode.MobilePayroll
							 || string.IsNullOrEmpty(dataModel.Location))
						{
							return;
						}
						viewType = UIViewType.Location;
						targetType = typeof(ILocation);
						id = dataModel.LocationId;	// the record id instead of redundant name
						break;

					case "ItemOrAccountDesc":
						// An empty description opens nothing.
						if (string.IsNullOrEmpty(dataModel.ItemOrAccountDesc))
						{
							return;
						}

						// Each branch opens its window directly and returns, bypassing the shared
						// call. Any type other than Product or Activity, including unlisted ones,
						// is treated as an account.
						switch (dataModel.Type)
						{
							case SaleReportType.Product:
								DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.Item.Id,
									InventoryItemDetailType.InventoryItemEdit);
								return;
							case SaleReportType.Activity:
								DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Activity, typeof(IActivity), dataModel.Activity.Id,
									EditMode.ReadOnly);
								return;
							case SaleReportType.Account:
							case SaleReportType.FreightAccount:
							default:
								DataModelsService.RFDataViewModelFactory.ShowAccountDetailUIView(dataModel.Account.Id, AccountDetailType.Normal);
								return;
						}

					case "Item.Description":
					case "Item.CustomList1":
					case "Item.CustomList2":
					case "Item.CustomList3":
					case "Item.CustomField1":
					case "Item.CustomField2":
					case "Item.CustomField3":
						// Without an item there is nothing to open, so every Item.* column stops
						// here.
						if (dataModel == null || dataModel.Item == null)
						{
							return;
						}
						if ((fieldName == "Item.Description") && string.IsNullOrEmpty(dataModel.Item.Description))
						{
							return;
						}
						if ((fieldName == "Item.CustomList1") && (string.IsNullOrEmpty(dataModel.Item.CustomList1)))
						{
							return;
						}
						if ((fieldName == "Item.CustomList2") && (string.IsNullOrEmpty(dataModel.Item.CustomList2)))
						{
							return;
						}
						if ((fieldName == "Item.CustomList3") && (string.IsNullOrEmpty(dataModel.Item.CustomList3)))
						{
							return;
						}
						if ((fieldName == "Item.CustomField1") && (string.IsNullOrEmpty(dataModel.Item.CustomField1)))
						{
							return;
						}
						if ((fieldName == "Item.CustomField2") && (string.IsNullOrEmpty(dataModel.Item.CustomField2)))
						{
							return;
						}
						if ((fieldName == "Item.CustomField3") && (string.IsNullOrEmpty(dataModel.Item.CustomField3)))
						{
							return;
						}

						// Opens the item itself, using the item's id in place of the sale record
						// id.
						viewType = UIViewType.InventoryItemEdit;
						targetType = typeof(IItem);
						id = dataModel.Item.Id;
						break;

					case "Card.CustomListValue1":
					case "Card.CustomListValue2":
					case "Card.CustomListValue3":
					case "Card.CustomField1":
					case "Card.CustomField2":
					case "Card.CustomField3":
						// Every Card.* custom column needs a card before its own value is checked.
						if (dataModel.Card == null)
						{
							return;
						}

						if (fieldName == "Card.CustomListValue1"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomListValue1)))
						{
							return;
						}
						if (fieldName == "Card.CustomListValue2"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomListValue2)))
						{
							return;
						}
						if (fieldName == "Card.CustomListValue3"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomListValue3)))
						{
							return;
						}
						if (fieldName == "Card.CustomField1"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomField1)))
						{
							return;
						}
						if (fieldName == "Card.CustomField2"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomField2)))
						{
							return;
						}
						if (fieldName == "Card.CustomField3"
							&& (string.IsNullOrEmpty(dataModel.Card.CustomField3)))
						{
							return;
						}

						// Opens the customer card detail for the row's CardId and returns, so the
						// shared call is not reached.
						DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId,
								(CardType) ReportCardType.Customer, CardDetailType.Details);
						return;

					// Columns not listed above have no cell drilldown.
					default:
						return;
				}

				// args is non-null only in the discount case; every other case passes it as null.
				DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, targetType, id, EditMode.ReadOnly, args);
				return;
			}

			// double clicks on drill down
			if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				// Double-clicking a group header opens the entity behind that group.
				RFCustomerSaleDetailDataModel dataModel = null;
				var groupheader = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
				if (groupheader != null && groupheader.GroupByItem is RFCardDataModel)
				{
					// A card group opens the card detail view in Normal mode for the card found
					// under the header.
					if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
					{
						return;
					}
					DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId,
						(CardType) ReportCardType.Customer, CardDetailType.Normal);
				}
				else if (groupheader != null && groupheader.GroupByItem is RFCustomerSaleGroupDataModel)

				{
					// Sale groups open an item or an activity, depending on the row type found
					// under the header.
					if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
					{
						return;
					}
					// The id must be positive, so an item or activity with id zero or below opens
					// nothing.
					if (dataModel.Type == SaleReportType.Product && dataModel.Item != null && dataModel.Item.Id > 0)
					{
						DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.InventoryItemEdit, typeof(IItem), dataModel.Item.Id, EditMode.ReadOnly);
					}
					else if (dataModel.Type == SaleReportType.Activity
						&& dataModel.Activity != null && dataModel.Activity.Id > 0)
					{
						DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Activity, typeof(IActivity), dataModel.Activity.Id,
							EditMode.ReadOnly);
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when the cell holds a sale detail row and the column has a value to
		/// drill into. For example, a UnitCount column on a row with a null count returns false.
		/// The column lists and checks match OnReportDrilldown, so the two methods should change
		/// together.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFCustomerSaleDetailDataModel detailDataModel = dataModel as RFCustomerSaleDetailDataModel;
			if (detailDataModel == null)
			{
				return false;
			}

			switch (columnName)
			{
				// Every column in this list is enabled unless its own check below finds the value
				// empty.
				case "EventId":
				case "DateOccurred":
				case "UnitCount":
				case "ItemOrAccount":
				case "LineDescription":
				case "LineAmountString":
				case "TaxCode":
				case "Status":
				case "ReferenceForCard":
				case "BillingAddress.Address":
				case "BillingAddress.Phone1":
				case "BillingAddress.ContactName":
				case "Card.Identifier":
				case "Card.Notes":
				case "CreditTerm":
				case "CreditLimitString":
				case "VolumeDiscount":
				case "AppliedAmountString":
				case "BalanceDueString":
				case "LineTaxAmountString":
				case "LineTotalAmountString":
				case "ShippingMethod":
				case "Memo":
				case "FreightString":
				case "Comment":
				case "Job.Identifier":
				case "Job.SubJobOf":
				case "Job.Name":
				case "Job.Description":
				case "Job.Contact":
				case "Job.PercentCompleted":
				case "Job.StartDate":
				case "Job.EndDate":
				case "Job.Manager":
				case "Job.LinkedCustomerName":
				case "Job.StatusText":
				case "Job.Reimbursable":
				case "DueDate":
				case "DatePromised":
				case "DiscountAmountString":
				case "TotalAmountString":
				case "TaxIdNumber":
				case "Category":
				case "SalePerson.CardName":
				case "ReferralSource":
				case "PercentDiscount":
				case "FreightTaxCode":
				case "FreightTaxAmountString":
				case "ShipToAddress":
				case "Card.CardID":
				case "Card.CardName":
				case "ItemOrAccountDesc":
					if ((columnName == "UnitCount") && (!detailDataModel.UnitCount.HasValue))
					{
						return false;
					}
					if ((columnName == "ItemOrAccount") && string.IsNullOrEmpty(detailDataModel.ItemOrAccount))
					{
						return false;
					}
					if ((columnName == "LineDescription") && string.IsNullOrEmpty(detailDataModel.LineDescription))
					{
						return false;
					}
					if ((columnName == "TaxCode") && string.IsNullOrEmpty(detailDataModel.TaxCode))
					{
						return false;
					}

					if ((columnName == "ReferenceForCard") && string.IsNullOrEmpty(detailDataModel.ReferenceForCard))
					{
						return false;
					}

					if ((columnName == "BillingAddress.Address")
						&& (detailDataModel.BillingAddress == null || string.IsNullOrEmpty(detailDataModel.BillingAddress.Address)))
					{
						return false;
					}

					if ((columnName == "BillingAddress.Phone1")
						&& (detailDataModel.BillingAddress == null || string.IsNullOrEmpty(detailDataModel.BillingAddress.Phone1)))
					{
						return false;
					}

					if ((columnName == "BillingAddress.ContactName")
						&& (detailDataModel.BillingAddress == null || string.IsNullOrEmpty(detailDataModel.BillingAddress.ContactName)))
					{
						return false;
					}

					if ((columnName == "Card.Identifier")
						&& (detailDataModel.Card == null || string.IsNullOrEmpty(detailDataModel.Card.Identifier)))
					{
						return false;
					}

					if ((columnName == "Card.Notes")
						&& (detailDataModel.Card == null || string.IsNullOrEmpty(detailDataModel.Card.Notes)))
					{
						return false;
					}

					if ((columnName == "ShippingMethod")
						&& (string.IsNullOrEmpty(detailDataModel.ShippingMethod)))
					{
						return false;
					}

					if ((columnName == "Memo")
							&& (string.IsNullOrEmpty(detailDataModel.Memo)))
					{
						return false;
					}

					if ((columnName == "Comment")
							&& (string.IsNullOrEmpty(detailDataModel.Comment)))
					{
						return false;
					}

					if ((columnName == "Job.Identifier")
							&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Identifier)))
					{
						return false;
					}

					if ((columnName == "Job.SubJobOf")
							&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.SubJobOf)))
					{
						return false;
					}

					if ((columnName == "Job.Name")
							&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Name)))
					{
						return false;
					}

					if ((columnName == "Job.Description")
							&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Description)))
					{
						return false;
					}

					if ((columnName == "Job.Contact")
							&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Contact)))
					{
						return false;
					}

					if ((columnName == "Job.PercentCompleted")
							&& (detailDataModel.Job == null))
					{
						return false;
					}

					if ((columnName == "Job.StartDate")
							&& (detailDataModel.Job == null || detailDataModel.Job.StartDate == null))
					{
						return false;
					}

					if ((columnName == "Job.EndDate")
							&& (detailDataModel.Job == null || detailDataModel.Job.EndDate == null))
					{
						return false;
					}

					if ((columnName == "Job.Manager")
						&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Manager)))
					{
						return false;
					}

					if ((columnName == "Job.LinkedCustomerName")
						&& (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.LinkedCustomerName)))
					{
						return false;
					}

					if ((columnName == "Job.StatusText")
						&& (detailDataModel.Job == null))
					{
						return false;
					}

					if ((columnName == "Job.Reimbursable")
						&& (detailDataModel.Job == null))
					{
						return false;
					}

					if ((columnName == "DueDate")
						&& !detailDataModel.DueDate.HasValue)
					{
						return false;
					}

					if ((columnName == "DatePromised")
						&& !detailDataModel.DatePromised.HasValue)
					{
						return false;
					}
					if ((columnName == "ReferenceForCard")
							&& string.IsNullOrEmpty(detailDataModel.ReferenceForCard))
					{
						return false;
					}

					if ((columnName == "TaxIdNumber")
							&& string.IsNullOrEmpty(detailDataModel.TaxIdNumber))
					{
						return false;
					}

					if ((columnName == "Category")
							&& string.IsNullOrEmpty(detailDataModel.Category))
					{
						return false;
					}
					if ((columnName == "SalePerson.CardName")
							&& string.IsNullOrEmpty(detailDataModel.SalePerson.CardName))
					{
						return false;
					}
					if ((columnName == "ReferralSource")
							&& string.IsNullOrEmpty(detailDataModel.ReferralSource))
					{
						return false;
					}
					if ((columnName == "ShippingMethod")
							&& string.IsNullOrEmpty(detailDataModel.ShippingMethod))
					{
						return false;
					}
					if ((columnName == "PercentDiscount")
						&& detailDataModel.PercentDiscount == null)
					{
						return false;
					}
					if ((columnName == "FreightTaxCode")
							&& string.IsNullOrEmpty(detailDataModel.FreightTaxCode))
					{
						return false;
					}
					if ((columnName == "FreightTaxAmountString")
							&& !detailDataModel.FreightTaxAmount.HasValue)
					{
						return false;
					}
					if ((columnName == "ShipToAddress")
							&& string.IsNullOrEmpty(detailDataModel.ShipToAddress))
					{
						return false;
					}
					if ((columnName == "Card.CardID")
							&& string.IsNullOrEmpty(detailDataModel.Card.CardID))
					{
						return false;
					}
					if ((columnName == "Card.CardName")
							&& string.IsNullOrEmpty(detailDataModel.Card.CardName))
					{
						return false;
					}
					if ((columnName == "ItemOrAccountDesc")
							&& string.IsNullOrEmpty(detailDataModel.ItemOrAccountDesc))
					{
						return false;
					}
					return true;
				// Same condition as the Location case in OnReportDrilldown: only the tested
				// product code, and only a non-empty location.
				case "Location":
					return DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.MobilePayroll
													   && !string.IsNullOrEmpty(detailDataModel.Location);
				// item
				case "Item.Description":
				case "Item.CustomList1":
				case "Item.CustomList2":
				case "Item.CustomList3":
				case "Item.CustomField1":
				case "Item.CustomField2":
				case "Item.CustomField3":
					// Item.* columns are disabled when the row has no item, and then when the
					// selected custom value is empty.
					if (detailDataModel == null || detailDataModel.Item == null)
					{
						return false;
					}
					if ((columnName == "Item.Description") && string.IsNullOrEmpty(detailDataModel.Item.Description))
					{
						return false;
					}
					if ((columnName == "Item.CustomList1") && (string.IsNullOrEmpty(detailDataModel.Item.CustomList1)))
					{
						return false;
					}
					if ((columnName == "Item.CustomList2") && (string.IsNullOrEmpty(detailDataModel.Item.CustomList2)))
					{
						return false;
					}
					if ((columnName == "Item.CustomList3") && (string.IsNullOrEmpty(detailDataModel.Item.CustomList3)))
					{
						return false;
					}
					if ((columnName == "Item.CustomField1") && (string.IsNullOrEmpty(detailDataModel.Item.CustomField1)))
					{
						return false;
					}
					if ((columnName == "Item.CustomField2") && (string.IsNullOrEmpty(detailDataModel.Item.CustomField2)))
					{
						return false;
					}
					if ((columnName == "Item.CustomField3") && (string.IsNullOrEmpty(detailDataModel.Item.CustomField3)))
					{
						return false;
					}
					return true;
				// card
				case "Card.CustomListValue1":
				case "Card.CustomListValue2":
				case "Card.CustomListValue3":
				case "Card.CustomField1":
				case "Card.CustomField2":
				case "Card.CustomField3":
					// Card.* custom columns are disabled when the row has no card, and then when
					// the selected value is empty.
					if (detailDataModel.Card == null)
					{
						return false;
					}
					if ((columnName == "Card.CustomListValue1") && string.IsNullOrEmpty(detailDataModel.Card.CustomListValue1))
					{
						return false;
					}
					if ((columnName == "Card.CustomListValue2") && string.IsNullOrEmpty(detailDataModel.Card.CustomListValue2))
					{
						return false;
					}
					if ((columnName == "Card.CustomListValue3") && string.IsNullOrEmpty(detailDataModel.Card.CustomListValue3))
					{
						return false;
					}
					if ((columnName == "Card.CustomField1") && string.IsNullOrEmpty(detailDataModel.Card.CustomField1))
					{
						return false;
					}
					if ((columnName == "Card.CustomField2") && string.IsNullOrEmpty(detailDataModel.Card.CustomField2))
					{
						return false;
					}
					if ((columnName == "Card.CustomField3") && string.IsNullOrEmpty(detailDataModel.Card.CustomField3))
					{
						return false;
					}
					return true;
			}

			// Any column not named in the switch is never drillable.
			return false;
		}
		/// <summary>
		/// Rebuilds the report grouping in outer-to-inner order: grand total, card, then item
		/// totals. For example, with multi-currency on, ShowGrandTotal false and PrintItemTotals
		/// true, the result is [groupCard, groupItemTotal].
		/// </summary>
		private void AddGroups(RF.Reports.Data.ViewModels.Sales.CustomerSaleDetailDataViewProperties dataView)
		{
			// Cleared first so that a repeated data-context change does not insert the same groups
			// twice.
			Groups.Clear();
			int index = 0;
			// Outside multi-currency mode the grand total group is always present; in
			// multi-currency mode it appears only when ShowGrandTotal is set.
			if (!DataModelsService.RFDataViewModelFactory.UseMultiCurrency || dataView.ShowGrandTotal)
			{
				Groups.Insert(index++, groupGrandTotal);
			}

			Groups.Insert(index++, groupCard);

			if (dataView.PrintItemTotals)
			{
				Groups.Insert(index++, groupItemTotal);
			}
		}

		#endregion

		// Override
		protected override void SetBaseReportFields()
		{
			// Required to get the date range for report heading
			if (CustomerSaleDetailDVM != null)
			{
				// The heading date range is set only when both start and end dates are present.
				if (CustomerSaleDetailDVM.StartDate != null && CustomerSaleDetailDVM.EndDate != null)
				{
					SetReportDateRangeField(CustomerSaleDetailDVM.StartDate.Value, CustomerSaleDetailDVM.EndDate.Value);
				}
			}

			// Reset the column header
			ItemCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
			// Custom list headers use each label's ListName, while custom field headers use the
			// label text directly. The second argument (0, 1, 2) picks which of the three columns
			// a header belongs to.
			ItemCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
			ItemCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
			ItemCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
			ItemCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
			ItemCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
			// Card custom columns read the same two lookups, with first argument 2 instead of 1.
			CardCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 0).ListName;
			CardCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 1).ListName;
			CardCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 2).ListName;
			CardCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 0);
			CardCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 1);
			CardCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 2);

		}

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			// dataView is null when the view model is missing or its properties are of another
			// type. In that case no grouping is built and the base handler is not called.
			RF.Reports.Data.ViewModels.Sales.CustomerSaleDetailDataViewProperties dataView = CustomerSaleDetailDVM?.ReportDataViewProperties
				as RF.Reports.Data.ViewModels.Sales.CustomerSaleDetailDataViewProperties;
			if (dataView != null)
			{
				// Add grouping
				this.AddGroups(dataView);
				// Runs after AddGroups, so the base handler sees the rebuilt group list. The style
				// update follows it.
				base.OnViewDataContextChanged(e);
				// style should be updated after Card column inserted 
				UpdateGroupStyles(false);
			}
		}
	}
}
