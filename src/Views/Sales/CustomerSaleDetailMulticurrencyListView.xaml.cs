/*
 * Code-behind for a customer sale detail report that can show totals in local currency or in each
 * sale's original currency. The constructor adds a bold subheader block, applies localised tax
 * column headers and attaches footer handlers. Those handlers sum row amounts through nested
 * groups. When the data context changes, the view rebuilds its grouping and footer visibility from
 * the currency filter before the base class builds its views. Cell and group-header clicks open
 * detail windows, and IsCellDrilldownEnable repeats the same column and empty-value rules so that
 * only cells that can open something are clickable. Each layout pass widens the date range field
 * once and refreshes the subheader text and margin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.AccountDetail;
using VALNEVIK.Huxley.UI.Model.Facades.CardDetail;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.Model.Facades.ItemDetail;
using VALNEVIK.Huxley.Utilities;
using Binding = System.Windows.Data.Binding;
using FontWeight = System.Windows.FontWeight;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class CustomerSaleDetailMulticurrencyListView
	{
		/// <summary>
		/// Key shared by AddHeaderItem, which tags the subheader block, and UpdateSubHeader, which
		/// finds the block again; the two must match or the subheader is never filled.
		/// </summary>
		private const string SubHeaderId = "TITLE_SUBHEADER";

		/// <summary>
		/// Date range field margin as it was before UpdateSubHeader widened it; null until the
		/// first layout pass.
		/// </summary>
		private Thickness? originalDateRangeMargin;
		/// <summary>
		/// Margin that UpdateSubHeader last assigned to the date range field, used to tell whether
		/// the field still carries that shifted margin.
		/// </summary>
		private Thickness? shiftedDateRangeMargin;

		/// <summary>
		/// Null when the data view model is some other type, so members that use it check for null
		/// or run only after OnViewDataContextChanged has confirmed the type.
		/// </summary>
		private CustomerSaleDetailDataViewModel CustomerSaleDetailDVM => DataViewModel as CustomerSaleDetailDataViewModel;

		/// <summary>
		/// InitializeComponent must run first because the footer fields wired below are created by
		/// the XAML. The amount, tax and amount-plus-tax handlers are each reused at card,
		/// subtotal, grand total and original-currency levels, because Sum walks any depth of
		/// nested groups.
		/// </summary>
		public CustomerSaleDetailMulticurrencyListView()
		{
			InitializeComponent();
			AddHeaderItem();
            InitializeReportColumnHeaders();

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

			footerOriginalCurrencyCardTotal.Calc += footerCardTotal_Calc;
			footerOriginalCurrencyAmtSubTotal.Calc += GetTotalOfAmount;
			footerOriginalCurrencyTaxSubTotal.Calc += GetTotalOfTaxAmount;
			footerOriginalCurrencyAmtTaxSubTotal.Calc += GetTotalOfEventAmount;
		}

        /// <summary>
        /// The block starts with no text; UpdateSubHeader sets its text and margin on each layout
        /// pass. Weight 700 is the OpenType bold weight.
        /// </summary>
        private void AddHeaderItem()
        {
            HeaderItems.Add(new RFTextBlock
            {
                CanDelete = false,
                RFControlId = SubHeaderId,
                FontWeight = FontWeight.FromOpenTypeWeight(700)
            });
        }

        /// <summary>
        /// Each header is replaced only when the lookup returns non-empty text, so a missing
        /// resource leaves the header defined in the XAML.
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

            string amountTaxText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Amount_Tax");
            if (!string.IsNullOrEmpty(amountTaxText))
            {
                amtTaxColumn.Header = amountTaxText;
            }

            string taxIdText = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxIdText))
            {
                taxIdColumn.Header = taxIdText;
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
		/// The total treats a null UnitCount as 0, but output is set only if at least one row has a
		/// quantity, so a group where every quantity is null shows no total instead of 0. For
		/// example, 2, null and 3.5 give 5.5 for QuantityConverter. Cast needs every direct item of
		/// the group to be a sale row, so this handler suits only groups that hold rows directly.
		/// </summary>
		private void footerQtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal totalQuantity = e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Sum(s => s.UnitCount ?? 0);
			if (e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Any(s => s.UnitCount.HasValue))
			{
				e.CalculationOutput = QuantityConverter.Convert(totalQuantity, null);
			}
		}

		/// <summary>
		/// Builds the label as the card name plus " Total:", taking the name from the first row
		/// only.
		/// </summary>
		private void footerCardTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			var firstItem = e.Group.FirstDataModel<RFCustomerSaleDetailDataModel>();
			if (firstItem != null)
			{
				e.CalculationOutput = firstItem.Card.CardName + " Total:";
			}
		}

		/// <summary>
		/// A null or empty group gives 0, shown as "0.00". The "n2" format adds group separators
		/// and two decimals, so 1234.5 becomes "1,234.50" under a culture that uses commas.
		/// </summary>
		private void GetTotalOfAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			var total = Sum(e.Group, x => x.LineAmount);
			e.CalculationOutput = total.ToString("n2");
		}

		private void GetTotalOfTaxAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			var taxTotal = Sum(e.Group, x => x.LineTaxAmount);
			e.CalculationOutput = taxTotal.ToString("n2");
		}

		private void GetTotalOfEventAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			var taxAndAmountTotal = Sum(e.Group, x => x.LineTotalAmount);
			e.CalculationOutput = taxAndAmountTotal.ToString("n2");
		}

		/// <summary>
		/// Walks the group depth first with an explicit stack. A subgroup has its items pushed, and
		/// a sale row adds the selector's value. Any other item is skipped. Push order does not
		/// matter for a sum. For example, a group holding a subgroup with rows of 10 and 5 plus a
		/// row of 2.5 totals 17.5.
		/// </summary>
		private static decimal Sum(CollectionViewGroup group, Func<RFCustomerSaleDetailDataModel, decimal> selector)
		{
			if (group == null || group.Items.Count == 0)
			{
				return 0;
			}

			var total = 0m;

			// The Stack constructor takes the group's item collection, so every top-level item is
			// queued before the loop starts.
			var itemStack = new Stack(group.Items);
			while (itemStack.Count > 0)
			{
				var item = itemStack.Pop();
				var groupItem = item as CollectionViewGroup;
				if (groupItem != null)
				{
					groupItem.Items.ForEach(x => itemStack.Push(x));
				}
				else
				{
					var dataModel = item as RFCustomerSaleDetailDataModel;
					if (dataModel != null)
					{
						total += selector(dataModel);
					}
				}
			}

			return total;
		}

		/// <summary>
		/// Handles two kinds of click. For a data-record cell, each case of the column switch does
		/// one of three things: it returns early when the value is blank, opens a specific window
		/// and returns, or sets the window type, data model type and record id used by the single
		/// ShowUIWindow call at the end. For a group header, the window depends on the type of the
		/// grouped item.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
				&& drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCustomerSaleDetailDataModel saleSummary = null;
				string drilldownColumn = string.Empty;
				// GetDrilldownCellDetails supplies the clicked column's binding path and its row;
				// when it fails there is nothing to open.
				if (!GetDrilldownCellDetails<RFCustomerSaleDetailDataModel>(drillDownArgs, out drilldownColumn, out saleSummary))
				{
					return;
				}

				// Defaults to the sale's own record; the Location and item cases replace it with
				// that entity's id.
				object recordId = saleSummary.RecordId;
				var windowType = UIViewType.None;
				Type dataModelType = null;
				// Only the DiscountAmount case sets these parameters; every other path passes
				// null.
				object[] findTransactionsParameters = null;

				switch (drilldownColumn)
				{
					// Clicking any of these sale-level columns opens the sale record itself.
					case "EventId":
					case "TaxCode":
					case "Freight":
					case "Comment":
					case "DueDate":
					case "DateOccurred":
					case "Job.SubJobOf":
					case "DatePromised":
					case "UnitCount":
					case "ItemOrAccount":
					case "AppliedAmount":
					case "LineTaxAmount":
					case "Job.StartDate":
					case "ShipToAddress":
					case "Card.CardName":
					case "LineDescription":
					case "LineTotalAmount":
					case "Card.Identifier":
					case "Job.Description":
					case "PercentDiscount":
					case "LineAmount":
					case "Card.Notes":
					case "CreditTerm":
					case "BalanceDue":
					case "Status":
					case "ReferenceForCard":
					case "Job.Reimbursable":
					case "FreightTaxAmount":
					case "BillingAddress.Address":
					case "Job.LinkedCustomerName":
					case "BillingAddress.Phone1":
					case "BillingAddress.ContactName":
					case "CreditLimit":
					case "Job.Contact":
					case "Job.EndDate":
					case "Job.Manager":
					case "TotalAmount":
					case "TaxIdNumber":
					case "Card.CardID":
					case "VolumeDiscount":
					case "ShippingMethod":
					case "Job.Identifier":
					case "Job.StatusText":
					case "ReferralSource":
					case "FreightTaxCode":
					case "Memo":
					case "Job.Name":
					case "Category":
					case "Job.PercentCompleted":
					case "SalePerson.CardName":
						// A blank cell opens nothing. These checks match the ones in
						// IsCellDrilldownEnable, so a cell shown as clickable is one that opens a
						// window.
						if (drilldownColumn == "UnitCount" && !saleSummary.UnitCount.HasValue
							|| drilldownColumn == "ItemOrAccount" && string.IsNullOrEmpty(saleSummary.ItemOrAccount)
							|| drilldownColumn == "LineDescription" && string.IsNullOrEmpty(saleSummary.LineDescription)
							|| drilldownColumn == "TaxCode" && string.IsNullOrEmpty(saleSummary.TaxCode)
							|| drilldownColumn == "ReferenceForCard" && string.IsNullOrEmpty(saleSummary.ReferenceForCard)
							|| drilldownColumn == "BillingAddress.Address" && (saleSummary.BillingAddress == null || string.IsNullOrEmpty(saleSummary.BillingAddress.Address))
							|| drilldownColumn == "BillingAddress.Phone1" && (saleSummary.BillingAddress == null || string.IsNullOrEmpty(saleSummary.BillingAddress.Phone1))
							|| drilldownColumn == "BillingAddress.ContactName" && (saleSummary.BillingAddress == null || string.IsNullOrEmpty(saleSummary.BillingAddress.ContactName))
							|| drilldownColumn == "Card.Identifier" && (saleSummary.Card == null || string.IsNullOrEmpty(saleSummary.Card.Identifier))
							|| drilldownColumn == "Card.Notes" && (saleSummary.Card == null || string.IsNullOrEmpty(saleSummary.Card.Notes))
							|| drilldownColumn == "ShippingMethod" && string.IsNullOrEmpty(saleSummary.ShippingMethod)
							|| drilldownColumn == "Memo" && string.IsNullOrEmpty(saleSummary.Memo)
							|| drilldownColumn == "Comment" && string.IsNullOrEmpty(saleSummary.Comment)
							|| drilldownColumn == "Job.Identifier" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.Identifier))
							|| drilldownColumn == "Job.SubJobOf" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.SubJobOf))
							|| drilldownColumn == "Job.Name" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.Name))
							|| drilldownColumn == "Job.Description" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.Description))
							|| drilldownColumn == "Job.Contact" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.Contact))
							|| drilldownColumn == "Job.PercentCompleted" && saleSummary.Job == null
							|| drilldownColumn == "Job.StartDate" && (saleSummary.Job == null || !saleSummary.Job.StartDate.HasValue)
							|| drilldownColumn == "Job.EndDate" && (saleSummary.Job == null || !saleSummary.Job.EndDate.HasValue)
							|| drilldownColumn == "Job.Manager" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.Manager))
							|| drilldownColumn == "Job.LinkedCustomerName" && (saleSummary.Job == null || string.IsNullOrEmpty(saleSummary.Job.LinkedCustomerName))
							|| drilldownColumn == "Job.StatusText" && saleSummary.Job == null
							|| drilldownColumn == "Job.Reimbursable" && saleSummary.Job == null
							|| drilldownColumn == "DueDate" && !saleSummary.DueDate.HasValue
							|| drilldownColumn == "DatePromised" && !saleSummary.DatePromised.HasValue
							|| drilldownColumn == "TaxIdNumber" && string.IsNullOrEmpty(saleSummary.TaxIdNumber)
							|| drilldownColumn == "Category" && string.IsNullOrEmpty(saleSummary.Category)
							|| drilldownColumn == "SalePerson.CardName" && string.IsNullOrEmpty(saleSummary.SalePerson.CardName)
							|| drilldownColumn == "ReferralSource" && string.IsNullOrEmpty(saleSummary.ReferralSource)
							|| drilldownColumn == "PercentDiscount" && !saleSummary.PercentDiscount.HasValue
							|| drilldownColumn == "FreightTaxCode" && string.IsNullOrEmpty(saleSummary.FreightTaxCode)
							|| drilldownColumn == "FreightTaxAmount" && !saleSummary.FreightTaxAmount.HasValue
							|| drilldownColumn == "ShipToAddress" && string.IsNullOrEmpty(saleSummary.ShipToAddress)
							|| drilldownColumn == "Card.CardID" && string.IsNullOrEmpty(saleSummary.Card.CardID)
							|| drilldownColumn == "Card.CardName" && string.IsNullOrEmpty(saleSummary.Card.CardName))
						{
							return;
						}

						// A historical sale opens with the row's runtime type. Any other sale
						// opens a transaction window whose model type follows the status, and for
						// a status not listed below dataModelType stays null and is passed as
						// null.
						if (saleSummary.IsHistoricalSale)
						{
							windowType = UIViewType.HistoricalSaleDetail;
							dataModelType = saleSummary.GetType();
						}
						else
						{
							windowType = UIViewType.SaleTransactionDetail;
							switch (saleSummary.Status)
							{
								case SaleReportStatus.Invoice:
								case SaleReportStatus.OpenInvoiceLinkedToJob:
								case SaleReportStatus.CashInvoice:
									dataModelType = typeof(ISaleEvent);
									break;
								case SaleReportStatus.InvoiceOrder:
									dataModelType = typeof(ISaleOrder);
									break;
								case SaleReportStatus.Quote:
									dataModelType = typeof(ISaleQuote);
									break;
								default:
									break;
							}
						}
						break;
					// Opens invoice detail with a find-transactions filter set to this sale's
					// record id and limited to invoices; no blank-value check is made here.
					case "DiscountAmount":
						windowType = UIViewType.SaleInvoiceDetail;
						dataModelType = saleSummary.GetType();
						var param = new FindTransactionsSearchFilter { InvoiceID = saleSummary.RecordId };
						findTransactionsParameters = new object[] { param, FindTransactionsType.ShowInvoicesOnly };
						break;
					// Location drilldown is available only when the product code is ProV2 and a
					// location is present; it opens with LocationId rather than the sale id.
					case "Location":
						if (RFDataViewModelFactory.ProductProfile.ProductCode != ProductCode.ProV2  || string.IsNullOrEmpty(saleSummary.Location))
						{
							return;
						}
						windowType = UIViewType.VALNEVIKAdvancedSettings;
						dataModelType = typeof(ILocation); 
						recordId = saleSummary.LocationId;
						break;
					// This case opens its window directly and returns, so the shared ShowUIWindow
					// call below is skipped. Items open read-only item detail, time billing opens
					// the activity editor, and every other type opens read-only account detail.
					case "ItemOrAccountDesc":
						if (string.IsNullOrEmpty(saleSummary.ItemOrAccountDesc))
						{
							return;
						}

                        switch (saleSummary.Type)
                        {
                            case SaleReportType.Item:
                                RFDataViewModelFactory.ShowInventoryItemDetailUIView(saleSummary.Item.Id, InventoryItemDetailType.ReadOnly);
                                return;
                            case SaleReportType.Timebilling:
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivityEdit, typeof(IActivity), saleSummary.Activity.Id, EditMode.UpdateExistingRecord);
                                return;
                            default:
                                RFDataViewModelFactory.ShowAccountDetailUIView(saleSummary.Account.Id, AccountDetailType.ReadOnly);
                                return;
                        }

					// Item columns need the row to have an item and a non-empty value for the
					// clicked field; they then open item detail for Item.Id.
					case "Item.Description":
					case "Item.CustomList1":
					case "Item.CustomList2":
					case "Item.CustomList3":
					case "Item.CustomField1":
					case "Item.CustomField2":
					case "Item.CustomField3":
						if (drilldownColumn == "Item.Description" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.Description))
							|| drilldownColumn == "Item.CustomList1" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomList1))
							|| drilldownColumn == "Item.CustomList2" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomList2))
							|| drilldownColumn == "Item.CustomList3" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomList3))
							|| drilldownColumn == "Item.CustomField1" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomField1))
							|| drilldownColumn == "Item.CustomField2" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomField2))
							|| drilldownColumn == "Item.CustomField3" && (saleSummary.Item == null || string.IsNullOrEmpty(saleSummary.Item.CustomField3)))
						{
							return;
						}
						windowType = UIViewType.ItemDetail;
						dataModelType = typeof(IItem);
						recordId = saleSummary.Item.Id;
						break;
					// Card custom fields open read-only customer card detail by CardId once the
					// card exists and the clicked field is non-empty.
					case "Card.CustomListValue1":
					case "Card.CustomListValue2":
					case "Card.CustomListValue3":
					case "Card.CustomField1":
					case "Card.CustomField2":
					case "Card.CustomField3":
						if (saleSummary.Card == null)
						{
							return;
						}

						if (drilldownColumn == "Card.CustomListValue1" && string.IsNullOrEmpty(saleSummary.Card.CustomListValue1)
							|| drilldownColumn == "Card.CustomListValue2" && string.IsNullOrEmpty(saleSummary.Card.CustomListValue2)
							|| drilldownColumn == "Card.CustomListValue3" && string.IsNullOrEmpty(saleSummary.Card.CustomListValue3)
							|| drilldownColumn == "Card.CustomField1" && string.IsNullOrEmpty(saleSummary.Card.CustomField1)
							|| drilldownColumn == "Card.CustomField2" && string.IsNullOrEmpty(saleSummary.Card.CustomField2)
							|| drilldownColumn == "Card.CustomField3" && string.IsNullOrEmpty(saleSummary.Card.CustomField3))
						{
							return;
						}

						RFDataViewModelFactory.ShowCardDetailUIView(saleSummary.CardId, CardType.Customer, CardDetailType.ReadOnly);
						return;
					// Columns not listed here have no drilldown.
					default:
						return;
				}

				// Reached only by cases that break out of the switch; all of them have set
				// windowType.
				RFDataViewModelFactory.ShowUIWindow(windowType, dataModelType, recordId, EditMode.UpdateExistingRecord, findTransactionsParameters);
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader
				&& drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				// Card group headers open customer card detail in Default mode rather than
				// read-only. Customer-sale group headers open an item or activity only when its id
				// is positive. Headers for any other group type do nothing.
				RFCustomerSaleDetailDataModel saleSummary;
				var eventArg = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
				if (eventArg != null && eventArg.GroupByItem is RFCardDataModel)
				{
					if (!GetDrilldownGroupHeader(drillDownArgs, out saleSummary))
					{
						return;
					}

					RFDataViewModelFactory.ShowCardDetailUIView(saleSummary.CardId, CardType.Customer, CardDetailType.Default);
				}
				else if (eventArg != null && eventArg.GroupByItem is RFCustomerSaleGroupDataModel)
				{
					if (!GetDrilldownGroupHeader(drillDownArgs, out saleSummary))
					{
						return;
					}

					if (saleSummary.Type == SaleReportType.Item && saleSummary.Item != null && saleSummary.Item.Id > 0)
					{
						RFDataViewModelFactory.ShowUIWindow(
							UIViewType.ItemDetail,
							typeof(IItem),
							saleSummary.Item.Id,
							EditMode.UpdateExistingRecord);
					}
					else if (saleSummary.Type == SaleReportType.Timebilling && saleSummary.Activity != null && saleSummary.Activity.Id > 0)
					{
						RFDataViewModelFactory.ShowUIWindow(
							UIViewType.ActivityEdit,
							typeof(IActivity),
							saleSummary.Activity.Id,
							EditMode.UpdateExistingRecord);
					}
				}
			}
		}

		/// <summary>
		/// Decides whether a cell is shown as clickable, using the same column lists and
		/// empty-value checks as OnReportDrilldown. It returns false for a non-row object, an
		/// unlisted column or a blank value. DiscountAmount and ItemOrAccountDesc sit in the first
		/// list here, though OnReportDrilldown handles them in their own cases.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var data = dataModel as RFCustomerSaleDetailDataModel;
			if (data == null)
			{
				return false;
			}

			switch (columnName)
			{
				case "EventId":
				case "TaxCode":
				case "Freight":
				case "Comment":
				case "DueDate":
				case "DateOccurred":
				case "Job.SubJobOf":
				case "DatePromised":
				case "UnitCount":
				case "ItemOrAccount":
				case "AppliedAmount":
				case "LineTaxAmount":
				case "Job.StartDate":
				case "ShipToAddress":
				case "Card.CardName":
				case "LineDescription":
				case "LineTotalAmount":
				case "Card.Identifier":
				case "Job.Description":
				case "PercentDiscount":
				case "LineAmount":
				case "Card.Notes":
				case "CreditTerm":
				case "BalanceDue":
				case "Status":
				case "ReferenceForCard":
				case "Job.Reimbursable":
				case "FreightTaxAmount":
				case "BillingAddress.Address":
				case "Job.LinkedCustomerName":
				case "BillingAddress.Phone1":
				case "BillingAddress.ContactName":
				case "CreditLimit":
				case "Job.Contact":
				case "Job.EndDate":
				case "Job.Manager":
				case "TotalAmount":
				case "TaxIdNumber":
				case "Card.CardID":
				case "VolumeDiscount":
				case "ShippingMethod":
				case "Job.Identifier":
				case "Job.StatusText":
				case "DiscountAmount":
				case "ReferralSource":
				case "FreightTaxCode":
				case "Memo":
				case "Job.Name":
                case "Category":
				case "Job.PercentCompleted":
				case "SalePerson.CardName":
				case "ItemOrAccountDesc":
                    if (columnName == "UnitCount" && !data.UnitCount.HasValue ||
                        columnName == "ItemOrAccount" && string.IsNullOrEmpty(data.ItemOrAccount) ||
						columnName == "LineDescription" && string.IsNullOrEmpty(data.LineDescription) ||
                        columnName == "TaxCode" && string.IsNullOrEmpty(data.TaxCode) ||
                        columnName == "ReferenceForCard" && string.IsNullOrEmpty(data.ReferenceForCard) ||
                        columnName == "BillingAddress.Address" && (data.BillingAddress == null || string.IsNullOrEmpty(data.BillingAddress.Address)) ||
                        columnName == "BillingAddress.Phone1" && (data.BillingAddress == null || string.IsNullOrEmpty(data.BillingAddress.Phone1)) ||
                        columnName == "BillingAddress.ContactName" && (data.BillingAddress == null || string.IsNullOrEmpty(data.BillingAddress.ContactName)) ||
                        columnName == "Card.Identifier" && (data.Card == null || string.IsNullOrEmpty(data.Card.Identifier)) ||
                        columnName == "Card.Notes" && (data.Card == null || string.IsNullOrEmpty(data.Card.Notes)) ||
                        columnName == "ShippingMethod" && string.IsNullOrEmpty(data.ShippingMethod) ||
                        columnName == "Memo" && string.IsNullOrEmpty(data.Memo) ||
                        columnName == "Comment" && string.IsNullOrEmpty(data.Comment) ||
                        columnName == "Job.Identifier" && (data.Job == null || string.IsNullOrEmpty(data.Job.Identifier)) ||
                        columnName == "Job.SubJobOf" && (data.Job == null || string.IsNullOrEmpty(data.Job.SubJobOf)) ||
                        columnName == "Job.Name" && (data.Job == null || string.IsNullOrEmpty(data.Job.Name)) ||
                        columnName == "Job.Description" && (data.Job == null || string.IsNullOrEmpty(data.Job.Description)) ||
                        columnName == "Job.Contact" && (data.Job == null || string.IsNullOrEmpty(data.Job.Contact)) ||
                        columnName == "Job.PercentCompleted" && data.Job == null ||
                        columnName == "Job.StartDate" && (data.Job == null || !data.Job.StartDate.HasValue) ||
                        columnName == "Job.EndDate" && (data.Job == null || !data.Job.EndDate.HasValue) ||
                        columnName == "Job.Manager" && (data.Job == null || string.IsNullOrEmpty(data.Job.Manager)) ||
                        columnName == "Job.LinkedCustomerName" && (data.Job == null || string.IsNullOrEmpty(data.Job.LinkedCustomerName)) ||
                        columnName == "Job.StatusText" && data.Job == null ||
                        columnName == "Job.Reimbursable" && data.Job == null ||
                        columnName == "DueDate" && !data.DueDate.HasValue ||
                        columnName == "DatePromised" && !data.DatePromised.HasValue ||
                        columnName == "ReferenceForCard" && string.IsNullOrEmpty(data.ReferenceForCard) ||
                        columnName == "TaxIdNumber" && string.IsNullOrEmpty(data.TaxIdNumber) ||
                        columnName == "Category" && string.IsNullOrEmpty(data.Category) ||
                        columnName == "SalePerson.CardName" && string.IsNullOrEmpty(data.SalePerson.CardName) ||
                        columnName == "ReferralSource" && string.IsNullOrEmpty(data.ReferralSource) ||
                        columnName == "ShippingMethod" && string.IsNullOrEmpty(data.ShippingMethod) ||
                        columnName == "PercentDiscount" && !data.PercentDiscount.HasValue ||
                        columnName == "FreightTaxCode" && string.IsNullOrEmpty(data.FreightTaxCode) ||
                        columnName == "FreightTaxAmount" && !data.FreightTaxAmount.HasValue ||
                        columnName == "ShipToAddress" && string.IsNullOrEmpty(data.ShipToAddress) ||
                        columnName == "Card.CardID" && string.IsNullOrEmpty(data.Card.CardID) ||
						columnName == "Card.CardName" && string.IsNullOrEmpty(data.Card.CardName) ||
						columnName == "ItemOrAccountDesc" && string.IsNullOrEmpty(data.ItemOrAccountDesc))
                    {
                        return false;
                    }
					break;
				case "Location":
					// Same product-code and non-empty rule that OnReportDrilldown applies before
					// opening a location.
					return RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ProV2 && !string.IsNullOrEmpty(data.Location);
				case "Item.Description":
				case "Item.CustomList1":
				case "Item.CustomList2":
				case "Item.CustomList3":
				case "Item.CustomField1":
				case "Item.CustomField2":
				case "Item.CustomField3":
					if (data == null || data.Item == null)
					{
						return false;
					}
					if (columnName == "Item.Description" && string.IsNullOrEmpty(data.Item.Description)
						|| columnName == "Item.CustomList1" && string.IsNullOrEmpty(data.Item.CustomList1)
						|| columnName == "Item.CustomList2" && string.IsNullOrEmpty(data.Item.CustomList2)
						|| columnName == "Item.CustomList3" && string.IsNullOrEmpty(data.Item.CustomList3)
						|| columnName == "Item.CustomField1" && string.IsNullOrEmpty(data.Item.CustomField1)
						|| columnName == "Item.CustomField2" && string.IsNullOrEmpty(data.Item.CustomField2)
						|| columnName == "Item.CustomField3" && string.IsNullOrEmpty(data.Item.CustomField3))
					{
						return false;
					}
					break;
				case "Card.CustomListValue1":
				case "Card.CustomListValue2":
				case "Card.CustomListValue3":
				case "Card.CustomField1":
				case "Card.CustomField2":
				case "Card.CustomField3":
					if (data.Card == null)
					{
						return false;
					}
					if (columnName == "Card.CustomListValue1" && string.IsNullOrEmpty(data.Card.CustomListValue1)
						|| columnName == "Card.CustomListValue2" && string.IsNullOrEmpty(data.Card.CustomListValue2)
						|| columnName == "Card.CustomListValue3" && string.IsNullOrEmpty(data.Card.CustomListValue3)
						|| columnName == "Card.CustomField1" && string.IsNullOrEmpty(data.Card.CustomField1)
						|| columnName == "Card.CustomField2" && string.IsNullOrEmpty(data.Card.CustomField2)
						|| columnName == "Card.CustomField3" && string.IsNullOrEmpty(data.Card.CustomField3))
					{
						return false;
					}
					break;
				default:
					return false;
			}

			// Reached only by listed columns whose value passed the blank checks.
			return true;
		}

		/// <summary>
		/// The date range is set only when both start and end dates are present; if either is
		/// missing, the field keeps its existing value. Each item and card custom list or custom
		/// field column then takes its header from the custom-label lookup for its module and
		/// index.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (CustomerSaleDetailDVM != null)
			{
				if (CustomerSaleDetailDVM.StartDate != null)
				{
					if (CustomerSaleDetailDVM.EndDate != null)
					{
						SetReportDateRangeField(CustomerSaleDetailDVM.StartDate.Value, CustomerSaleDetailDVM.EndDate.Value);
					}
				}
			}

			ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList1).ListName;
			ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList2).ListName;
			ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList3).ListName;
			ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList1);
			ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList2);
			ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Item, CustomerSaleCustomField.CustomList3);

			CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList1).ListName;
			CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList2).ListName;
			CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList3).ListName;
			CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList1);
			CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList2);
			CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomerSaleModuleCode.Card, CustomerSaleCustomField.CustomList3);
		}

		/// <summary>
		/// Groups and footer visibility must be set before the base call so the base builds its
		/// views from them. If the view properties are not the customer-sale type, the method
		/// returns before the base call and leaves the grouping unchanged.
		/// </summary>
		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			var customerSaleDataView = CustomerSaleDetailDVM?.ReportDataViewProperties as CustomerSaleDetailDataViewProperties;
			if (customerSaleDataView == null)
			{
				return;
			}
			var showOriginatingCurrency = CustomerSaleDetailDVM.FilterPropertyProvider.IsUsingOriginalCurrency;
			AddGroups(customerSaleDataView, showOriginatingCurrency);
			SetGroupFooterVisibility(showOriginatingCurrency);
			base.OnViewDataContextChanged(e);
			UpdateGroupStyles(false); //Can't update styles until after views are created
		}

		/// <summary>
		/// Rebuilds the group list from outermost to innermost, and startIndex keeps insertion
		/// order. In local currency the result is [GrandTotal, Card] plus ItemTotal when
		/// PrintItemTotals is set; ShowGrandTotal is not consulted. In original currency it is
		/// [GrandTotal, Card, Currency] when ShowGrandTotal is set, and otherwise [Card, Currency].
		/// </summary>
		private void AddGroups(CustomerSaleDetailDataViewProperties dataView, bool showOriginatingCurrency)
		{
			Groups.Clear();

			var startIndex = 0;
			if (!showOriginatingCurrency || dataView.ShowGrandTotal)
			{
				Groups.Insert(startIndex++, groupGrandTotal);
			}

			Groups.Insert(startIndex++, groupCard);

			if (!showOriginatingCurrency && dataView.PrintItemTotals)
			{
				Groups.Insert(startIndex++, groupItemTotal);
			}

			if (showOriginatingCurrency)
			{
				Groups.Insert(startIndex++, groupCurrency);
			}
		}

		/// <summary>
		/// The variable is Visible when original currency is not in use, so the card and item-total
		/// footers are hidden only in original-currency mode.
		/// </summary>
		private void SetGroupFooterVisibility(bool showOriginatingCurrency)
		{
			Visibility originalCurrencyVisibility = !showOriginatingCurrency ? Visibility.Visible : Visibility.Collapsed;
			groupCard.GroupFooterVisiblity = originalCurrencyVisibility;
			groupItemTotal.GroupFooterVisiblity = originalCurrencyVisibility;
		}

		/// <summary>
		/// The base layout runs first so the subheader adjusts the date range margin that the base
		/// has just laid out.
		/// </summary>
		protected override void UpdateBaseReportControlsLayout()
		{
			base.UpdateBaseReportControlsLayout();
			UpdateSubHeader();
		}

		/// <summary>
		/// Does nothing until both the date range field and the tagged subheader block exist.
		/// </summary>
		private void UpdateSubHeader()
		{
			if (ReportDateRangeField == null)
			{
				return;
			}

			var subHeader = HeaderItems.OfType<RFTextBlock>().FirstOrDefault(a => a.RFControlId == SubHeaderId);
			if (subHeader == null)
			{
				return;
			}

			// Both margins are derived from the date field's margin as captured here, before it is
			// widened. For example, a right margin of 0 becomes 13 for the date field and -5 for
			// the subheader. The unshifted margin is kept while the field still has the margin set
			// here, so repeated layout passes do not shift it again.
			if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
			{
				originalDateRangeMargin = ReportDateRangeField.Margin;
			}
			// Value is never null here, because shiftedDateRangeMargin starts null and the first
			// pass always captures the field's margin above.
			var currentMargin = originalDateRangeMargin.Value;
			ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(currentMargin, rightDelta: 13);
			shiftedDateRangeMargin = ReportDateRangeField.Margin;
			// The text is recomputed on every pass, so a change between local and original
			// currency shows on the next layout.
			subHeader.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(CustomerSaleDetailDVM.FilterPropertyProvider.IsUsingOriginalCurrency, CustomerSaleDetailDVM.LocalCurrencyFormat);
			// The subheader offset uses the unshifted margin rather than the widened one.
			subHeader.Margin = MultiCurrencyViewHelper.IncreaseBounding(currentMargin, rightDelta: -5);
		}
	}
}
