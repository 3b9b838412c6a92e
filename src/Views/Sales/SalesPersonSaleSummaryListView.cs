using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class SalesPersonSaleSummaryListView : ReportView
	{
		private SalesPersonSaleSummaryDataViewModel SalesPersonSaleSummaryDataViewModel => base.DataViewModel as SalesPersonSaleSummaryDataViewModel;

		public SalesPersonSaleSummaryListView()
		{
			InitializeComponent();
			ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
			InitializeReportColumnHeaders();
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				groupGrandTotal.GroupFooterVisiblity = Visibility.Collapsed;
				groupSubTotal.GroupFooterVisiblity = Visibility.Collapsed;
			}
			footerCardSaleAmount.Calc += GetTotalOfSaleAmount;
			footerCardTaxAmount.Calc += GetTotalOfTaxAmount;
			footerCardBalanceDue.Calc += GetTotalOfBalanceDue;
			footerSalePersonSaleAmount.Calc += GetTotalOfSaleAmount;
			footerSalePersonTaxAmount.Calc += GetTotalOfTaxAmount;
			footerSalePersonBalanceDue.Calc += GetTotalOfBalanceDue;
			footerGrandSaleAmount.Calc += GetTotalOfSaleAmount;
			footerGrandTaxAmount.Calc += GetTotalOfTaxAmount;
			footerGrandBalanceDue.Calc += GetTotalOfBalanceDue;
		}

		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			if (e.Row.Item is RFCustomerSaleSummaryDataModel rFCustomerSaleSummaryDataModel)
			{
				rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency = SalesPersonSaleSummaryDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
			}
		}

		private void InitializeReportColumnHeaders()
		{
			string rFLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
			if (!string.IsNullOrEmpty(rFLocalisedText))
			{
				taxColumn.Header = rFLocalisedText;
			}
		}

		private void GetTotalOfBalanceDue(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group != null && e.Group.Items.Count != 0)
			{
				decimal num = Sum(e.Group, "BalanceDue");
				if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
				{
					RFCustomerSaleSummaryDataModel rFCustomerSaleSummaryDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel);
					if (rFCustomerSaleSummaryDataModel != null)
					{
						if (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency && !CustomerSaleSummaryListView.HasSingleCurrency(e.Group, rFCustomerSaleSummaryDataModel))
						{
							return;
						}
						e.CalculationOutput = (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rFCustomerSaleSummaryDataModel.Currency, num) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, num));
						return;
					}
				}
				e.CalculationOutput = num.ToString("c");
			}
		}

		private void GetTotalOfTaxAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group != null && e.Group.Items.Count != 0)
			{
				decimal num = Sum(e.Group, "TaxAmount");
				if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
				{
					RFCustomerSaleSummaryDataModel rFCustomerSaleSummaryDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel);
					if (rFCustomerSaleSummaryDataModel != null)
					{
						if (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency && !CustomerSaleSummaryListView.HasSingleCurrency(e.Group, rFCustomerSaleSummaryDataModel))
						{
							return;
						}
						e.CalculationOutput = (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rFCustomerSaleSummaryDataModel.Currency, num) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, num));
						return;
					}
				}
				e.CalculationOutput = num.ToString("c");
			}
		}

		private void GetTotalOfSaleAmount(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group != null && e.Group.Items.Count != 0)
			{
				decimal num = Sum(e.Group, "SaleAmount");
				if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
				{
					RFCustomerSaleSummaryDataModel rFCustomerSaleSummaryDataModel = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel);
					if (rFCustomerSaleSummaryDataModel != null)
					{
						if (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency && !CustomerSaleSummaryListView.HasSingleCurrency(e.Group, rFCustomerSaleSummaryDataModel))
						{
							return;
						}
						e.CalculationOutput = (rFCustomerSaleSummaryDataModel.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rFCustomerSaleSummaryDataModel.Currency, num) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, num));
						return;
					}
				}
				e.CalculationOutput = num.ToString("c");
			}
		}

		private decimal Sum(CollectionViewGroup group, string fieldName)
		{
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}
			decimal num = default(decimal);
			foreach (object item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					num += Sum(item as CollectionViewGroup, fieldName);
				}
				else if (item is RFCustomerSaleSummaryDataModel)
				{
					num = ((!(fieldName == "SaleAmount")) ? ((!(fieldName == "TaxAmount")) ? ((!(fieldName == "BalanceDue")) ? num : (num + (item as RFCustomerSaleSummaryDataModel).BalanceDue)) : (num + (item as RFCustomerSaleSummaryDataModel).TaxAmount)) : (num + (item as RFCustomerSaleSummaryDataModel).SaleAmount));
				}
			}
			return num;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				if (!GetDrilldownCellDetails<RFCustomerSaleSummaryDataModel>(drillDownArgs, out var columnName, out var cellData))
				{
					return;
				}
				int recordId = cellData.RecordId;
				Type type = null;
				UIViewType viewType = UIViewType.UNKNOWN;
				object[] args = null;
				switch (columnName)
				{
				case "EventId":
				case "DueDate":
				case "DateOccurred":
				case "DatePromised":
				case "SaleAmountString":
				case "BalanceDueString":
				case "ReferenceForCard":
				case "TaxAmountString":
				case "Status":
				case "TotalAmountString":
				case "ReferralSource":
				case "ShippingMethod":
				case "AppliedAmountString":
					if ((columnName == "DueDate" && !cellData.DueDate.HasValue) || (columnName == "DatePromised" && !cellData.DatePromised.HasValue) || (columnName == "ReferenceForCard" && string.IsNullOrEmpty(cellData.ReferenceForCard)) || (columnName == "ReferralSource" && string.IsNullOrEmpty(cellData.ReferralSource)) || (columnName == "ShippingMethod" && string.IsNullOrEmpty(cellData.ShippingMethod)))
					{
						return;
					}
					if (cellData.IsHistoricalSale)
					{
						viewType = UIViewType.SALES_STAT_HISTORY_DETAIL;
						type = cellData.GetType();
						break;
					}
					viewType = UIViewType.SALES;
					EnterSalesFormType enterSalesFormType = EnterSalesFormType.ESAF_INVOICE_DETAIL;
					switch (cellData.Status)
					{
					case SaleReportStatus.Unpaid:
					case SaleReportStatus.PartPaid:
					case SaleReportStatus.Paid:
						enterSalesFormType = EnterSalesFormType.ESAF_INVOICE_DETAIL;
						type = typeof(ISaleEvent);
						break;
					case SaleReportStatus.Order:
						enterSalesFormType = EnterSalesFormType.ESAF_ORDER_DETAIL;
						type = typeof(ISaleOrder);
						break;
					case SaleReportStatus.Quote:
						enterSalesFormType = EnterSalesFormType.ESAF_QUOTE_DETAIL;
						type = typeof(ISaleQuote);
						break;
					}
					args = new object[1] { enterSalesFormType };
					break;
				case "DiscountAmountString":
				{
					viewType = UIViewType.FIND_TRANSACTIONS;
					type = cellData.GetType();
					FindTransactionsSearchFilter searchFilter = new FindTransactionsSearchFilter
					{
						InvoiceID = cellData.RecordId
					};
					args = new object[2] { searchFilter, FindTransactionsType.Sales };
					break;
				}
				case "Card.CardID":
				case "Card.CardName":
					if (cellData.Card == null)
					{
						return;
					}
					DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(cellData.CardId, VALNEVIK.Huxley.API.Entities.CardType.Customer, CardDetailType.Details);
					return;
				case "SalePerson.CardID":
				case "SalePerson.CustomListValue1":
				case "SalePerson.CustomListValue2":
				case "SalePerson.CustomListValue3":
				case "SalePerson.CustomField1":
				case "SalePerson.CustomField2":
				case "SalePerson.CustomField3":
					if (cellData.SalePerson == null)
					{
						return;
					}
					if ((columnName == "SalePerson.CustomListValue1" && string.IsNullOrEmpty(cellData.SalePerson.CustomListValue1)) || (columnName == "SalePerson.CustomListValue2" && string.IsNullOrEmpty(cellData.SalePerson.CustomListValue2)) || (columnName == "SalePerson.CustomListValue3" && string.IsNullOrEmpty(cellData.SalePerson.CustomListValue3)) || (columnName == "SalePerson.CustomField1" && string.IsNullOrEmpty(cellData.SalePerson.CustomField1)) || (columnName == "SalePerson.CustomField2" && string.IsNullOrEmpty(cellData.SalePerson.CustomField2)) || (columnName == "SalePerson.CustomField3" && string.IsNullOrEmpty(cellData.SalePerson.CustomField3)))
					{
						return;
					}
					DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(cellData.SalePersonId, VALNEVIK.Huxley.API.Entities.CardType.SalesPerson, (!(columnName == "SalePerson.CardID")) ? CardDetailType.CustomDetail : CardDetailType.Details);
					return;
				}
				DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, type, recordId, EditMode.View, args);
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs && GetDrilldownGroupHeader<RFCustomerSaleSummaryDataModel>(drillDownArgs, out var groupHeaderData) && groupHeaderData.SalePersonId != 0)
			{
				DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(groupHeaderData.SalePersonId, VALNEVIK.Huxley.API.Entities.CardType.SalesPerson, CardDetailType.Details);
			}
		}

		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			if (!(dataModel is RFCustomerSaleSummaryDataModel rFCustomerSaleSummaryDataModel))
			{
				return false;
			}
			switch (columnName)
			{
			case "EventId":
			case "DueDate":
			case "DateOccurred":
			case "DatePromised":
			case "SaleAmountString":
			case "BalanceDueString":
			case "ReferenceForCard":
			case "TaxAmountString":
			case "Status":
			case "DiscountAmountString":
			case "TotalAmountString":
			case "ReferralSource":
			case "ShippingMethod":
			case "AppliedAmountString":
				if ((columnName == "DueDate" && !rFCustomerSaleSummaryDataModel.DueDate.HasValue) || (columnName == "DatePromised" && !rFCustomerSaleSummaryDataModel.DatePromised.HasValue) || (columnName == "ReferenceForCard" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.ReferenceForCard)) || (columnName == "ReferralSource" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.ReferralSource)) || (columnName == "ShippingMethod" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.ShippingMethod)))
				{
					return false;
				}
				return true;
			case "Card.CardID":
			case "Card.CardName":
				return rFCustomerSaleSummaryDataModel.Card != null;
			case "SalePerson.CardID":
			case "SalePerson.CustomListValue1":
			case "SalePerson.CustomListValue2":
			case "SalePerson.CustomListValue3":
			case "SalePerson.CustomField1":
			case "SalePerson.CustomField2":
			case "SalePerson.CustomField3":
				if (rFCustomerSaleSummaryDataModel.SalePerson == null)
				{
					return false;
				}
				if ((columnName == "SalePerson.CustomListValue1" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomListValue1)) || (columnName == "SalePerson.CustomListValue2" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomListValue2)) || (columnName == "SalePerson.CustomListValue3" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomListValue3)) || (columnName == "SalePerson.CustomField1" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomField1)) || (columnName == "SalePerson.CustomField2" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomField2)) || (columnName == "SalePerson.CustomField3" && string.IsNullOrEmpty(rFCustomerSaleSummaryDataModel.SalePerson.CustomField3)))
				{
					return false;
				}
				return true;
			default:
				return false;
			}
		}

		protected override void SetBaseReportFields()
		{
			if (SalesPersonSaleSummaryDataViewModel != null && SalesPersonSaleSummaryDataViewModel.StartDate.HasValue && SalesPersonSaleSummaryDataViewModel.EndDate.HasValue)
			{
				SetReportDateRangeField(SalesPersonSaleSummaryDataViewModel.StartDate.Value, SalesPersonSaleSummaryDataViewModel.EndDate.Value);
			}
			CardCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 0).ListName;
			CardCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 1).ListName;
			CardCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 2).ListName;
			CardCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 0);
			CardCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 1);
			CardCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 2);
		}

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnViewDataContextChanged(e);
			if (!DataModelsService.RFDataViewModelFactory.UseMultiCurrency || !(SalesPersonSaleSummaryDataViewModel?.ReportDataViewProperties is SalesPersonSaleSummaryDataViewProperties salesPersonSaleSummaryDataViewProperties))
			{
				return;
			}
			ReportGroup reportGroup = Groups.SingleOrDefault((ReportGroup g) => g.PropertyName == "GrandTotal");
			if (reportGroup != null)
			{
				reportGroup.GroupFooterVisiblity = (salesPersonSaleSummaryDataViewProperties.ShowGrandTotal ? Visibility.Visible : Visibility.Collapsed);
			}
			groupGrandTotal.GroupFooterVisiblity = (salesPersonSaleSummaryDataViewProperties.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible);
			groupSubTotal.GroupFooterVisiblity = (salesPersonSaleSummaryDataViewProperties.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible);
			UpdateGroupStyles(false);
		}
	}
}
