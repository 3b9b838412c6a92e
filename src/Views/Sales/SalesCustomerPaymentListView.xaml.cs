/*
 * Backs a sales customer payment report grid. It copies the filter's currency mode onto each row
 * as the grid loads it, fills the report date range and custom column headers, totals sale amount,
 * tax and amount paid in each group footer, and sends drilldown clicks to a business event or a
 * card detail view. All three footer handlers read the currency filters from the same view model
 * and hide their footer panel unless a single total can be shown. IsCellDrilldownEnable and
 * OnReportDrilldown keep overlapping column lists with similar empty-value checks, so a column
 * added to one usually needs a matching change in the other.
 */
#region Using Directives

using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Framework;
using VALNEVIK.Huxley.RF.API.Reference;
using VALNEVIK.Huxley.RF.Core.Presentation.Common;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Setup;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Properties;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.Filter;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.UI.Framework.CustomTypeDescriptor;
using VALNEVIK.Huxley.UI.API.Navigation;
using VALNEVIK.Huxley.RF.Resources.Properties;
using CommonHelpers = VALNEVIK.Huxley.RF.Core.Services.CommonHelpers;

#endregion


namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
  /// <summary>
  /// Interaction logic for SalesCustomerPaymentView.xaml
  /// </summary>
  public partial class SalesCustomerPaymentListView : ReportView
  {

    #region Properties

    /// <summary>
    /// Uses an `as` cast, so it is null when DataViewModel is any other type. SetBaseReportFields
    /// checks for that before use.
    /// </summary>
    private SalesCustomerPaymentDataViewModel SaleDataViewModel
    {
      get { return DataViewModel as SalesCustomerPaymentDataViewModel; }
    }

    #endregion


    #region Constructor and Initialisation

    /// <summary>
    /// Initializes a new instance of <see cref="SalesCustomerPaymentListView"/> class.
    /// </summary>
    public SalesCustomerPaymentListView()
    {
      // The named controls used below are created here, so the event subscriptions must come after
      // this call.
      this.InitializeComponent();
      // Each loaded row gets the filter's currency flag, so cell formatting and footer totals read
      // the same setting from the row models.
      ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

      // Each footer control raises Calc once per group. The three handlers differ only in the
      // property they sum.
      TotalSalesAmount.Calc += TotalSalesAmount_Calc;
      TotalTaxAmount.Calc += TotalTaxAmount_Calc;
      TotalPaid.Calc += TotalPaid_Calc;
    }

    /// <summary>
    /// Rows whose item is not a payment data model are left unchanged.
    /// </summary>
    private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      var sale = e.Row.Item as RFSalesCustomerPaymentDataModel;
      if (sale == null)
      {
        return;
      }
      // Set each time a row loads, so a changed filter setting reaches rows as they are loaded
      // again, not rows already loaded.
      sale.IsUsingOriginalCurrency = SaleDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
    }


    #endregion


    #region Base overrides for Add report fields

    /// <summary>
    /// Sets the report date range and the custom list and custom field column headers.
    /// </summary>
    protected override void SetBaseReportFields()
    {
      // When the view model is missing or of another type, the date range and headers keep
      // whatever they already had.
      if (SaleDataViewModel != null)
      {
        //Htb Report Fields
        SetReportDateRangeField(
          SaleDataViewModel.StartDate.Value,
          SaleDataViewModel.EndDate.Value);

        // All six calls pass 2 as the first argument. The second argument picks the slot: 0 to 2
        // map to columns 1 to 3.
        colCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(2, 0).ListName;
        colCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(2, 1).ListName;
        colCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(2, 2).ListName;

        // Custom field headers use the returned label directly, while custom list headers read
        // ListName from the returned object.
        colCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 0);
        colCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 1);
        colCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 2);
      }
    }

    /// <summary>
    /// This calculates the total tax amount on invoices
    /// </summary>
    private void TotalTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // With no group there is nothing to sum, so CalculationOutput is left unset.
      if (e.Group == null)
      {
        return;
      }

      // Only a FooterItem source can supply the panel below. Any other source is ignored.
      if (!(e.Source is FooterItem))
      {
        return;
      }

      // If there is no visual parent panel, neither visibility nor output is changed.
      Panel panel = (e.Source as FooterItem).GetVisualParent();

      if (panel != null)
      {
        // Show the panel only when multi-currency is off or exactly one currency is selected.
        if (!RFDataViewModelFactory.UseMultiCurrency ||
            (SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null &&
             SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
        {
          panel.Visibility = Visibility.Visible;
          // Every item in the group must be a payment data model, or Cast throws. An empty group
          // sums to zero.
          var subTotal = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>()
                                 .Sum(a => a.Tax);

          if (RFDataViewModelFactory.UseMultiCurrency)
          {
            // The first row's currency and currency flag stand for the whole group.
            RFSalesCustomerPaymentDataModel dataModel = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>().FirstOrDefault();

            if (dataModel != null && dataModel.Currency != null)
            {
              // Same currency choice as the sale and paid totals.
              e.CalculationOutput = ((RFDataModel)dataModel).IsUsingOriginalCurrency
                                      ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, subTotal)
                                      : RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, subTotal); // Pass null so the display currency will be the home currency.
              return;
            }
          }

          // Used when multi-currency is off or the first row has no currency. "c" formats with the
          // current culture, so 1234.5 shows as "$1,234.50" under en-US.
          e.CalculationOutput = subTotal.ToString("c");
        }
        else
        {
          // Example: multi-currency on with two currencies selected gives a count of 2, so the
          // panel is hidden and CalculationOutput is not set. A null filter list also hides it.
          panel.Visibility = Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// This calculates the total sales amount on invoices
    /// </summary>
    private void TotalSalesAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Same guards, visibility rule and formatting as the tax total. Only the summed property
      // differs.
      if (e.Group == null)
      {
        return;
      }

      if (!(e.Source is FooterItem))
      {
        return;
      }

      Panel panel = (e.Source as FooterItem).GetVisualParent();

      if (panel != null)
      {
        // Show the panel only when multi-currency is off or exactly one currency is selected.
        if (!RFDataViewModelFactory.UseMultiCurrency ||
            (SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null &&
             SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
        {
          panel.Visibility = Visibility.Visible;
          // Sums SaleAmount over the group's rows.
          var subTotal = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>()
                                 .Sum(a => a.SaleAmount);

          if (RFDataViewModelFactory.UseMultiCurrency)
          {
            RFSalesCustomerPaymentDataModel dataModel = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>().FirstOrDefault();

            if (dataModel != null && dataModel.Currency != null)
            {
              e.CalculationOutput = ((RFDataModel)dataModel).IsUsingOriginalCurrency
                                      ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, subTotal)
                                      : RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, subTotal);  // Pass null so the display currency will be the home currency.
              return;
            }
          }

          e.CalculationOutput = subTotal.ToString("c");
        }
        else
        {
          panel.Visibility = Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// This calculates the total amount paid on invoices
    /// </summary>
    private void TotalPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Same flow as the tax and sales totals, summing AmountPaid instead.
      if (e.Group == null)
      {
        return;
      }

      if (!(e.Source is FooterItem))
      {
        return;
      }

      Panel panel = (e.Source as FooterItem).GetVisualParent();

      if (panel != null)
      {
        // Show the panel only when multi-currency is off or exactly one currency is selected.
        if (!RFDataViewModelFactory.UseMultiCurrency ||
            (SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null &&
             SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
        {
          panel.Visibility = Visibility.Visible;
          // Sums AmountPaid over the group's rows.
          var subTotal = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>()
                                 .Sum(a => a.AmountPaid);

          if (RFDataViewModelFactory.UseMultiCurrency)
          {
            RFSalesCustomerPaymentDataModel dataModel = e.Group.Items.Cast<RFSalesCustomerPaymentDataModel>().FirstOrDefault();

            if (dataModel != null && dataModel.Currency != null)
            {
              e.CalculationOutput = ((RFDataModel)dataModel).IsUsingOriginalCurrency
                                      ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, subTotal)
                                      : RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, subTotal); // Pass null so the display currency will be the home currency.
              return;
            }
          }

          e.CalculationOutput = subTotal.ToString("c");
        }
        else
        {
          panel.Visibility = Visibility.Collapsed;
        }
      }
    }

    #endregion


    #region Drilldown


    /// <summary>
    /// This handles all our drilldown requirements
    /// </summary>
    internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
    {
      // Is this a recodrd drilldown request
      if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
        && drillDownArgs is ReportDataRecordDrilldownEventArgs)
      {
        // We know we have a datarecord drilldown request, lets get the business object and the column values
        RFSalesCustomerPaymentDataModel dataModel = null;
        // Placeholder value only. The out parameters overwrite it.
        string columnName = string.Empty;

        // When the clicked cell cannot be resolved to a column and payment model, nothing happens.
        if (GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
        {
          // Rows without a card never drill down. The card branches below also read Card.Id, so
          // they depend on this check.
          if (dataModel.Card == null)
          {
            return;
          }

          // Column names are binding paths such as "Card.CardName". Names not listed fall through
          // and open nothing.
          switch (columnName)
          {
            case "ReceiptNo":
            case "AccountNo":
            case "InvoiceNo":
            case "DateOccurred":
            case "PromisedDate":
            case "PaymentNotes":
            case "CreditCardNo":
            case "Memo":
            case "ViewSaleAmount":
            case "ViewAmountPaid":
            case "CreditCardName":
            case "ViewTax":
            case "DueDate":
            case "ShipVia":
            case "ReferenceForCard":
            case "ViewCustomerBalance":
            case "ViewFrieght":
            case "SalesLayout":
            case "AccountName":
            case "Comments":
            case "AuthCode":
            case "ChequeNo":
            case "ViewDiscountAmount":
            case "PaymentMethod":
            case "InvoiceStatus":
            case "BSB":

              // An empty cell opens nothing. Listed columns with no check here, such as ReceiptNo,
              // InvoiceNo, ViewSaleAmount and SalesLayout, always open the business event.
              if (columnName == "Memo" && string.IsNullOrEmpty(dataModel.Memo)
                || columnName == "ReferenceForCard" && string.IsNullOrEmpty(dataModel.ReferenceForCard)
                || columnName == "PromisedDate" && !dataModel.PromisedDate.HasValue
                || columnName == "DueDate" && !dataModel.DueDate.HasValue
                || columnName == "Comments" && string.IsNullOrEmpty(dataModel.Comments)
                || columnName == "ShipVia" && string.IsNullOrEmpty(dataModel.ShipVia)
                || columnName == "ViewDiscountAmount" && string.IsNullOrEmpty(dataModel.ViewDiscountAmount)
                || columnName == "PaymentMethod" && string.IsNullOrEmpty(dataModel.PaymentMethod)
                || columnName == "PaymentNotes" && string.IsNullOrEmpty(dataModel.PaymentNotes)
                || columnName == "CreditCardName" && string.IsNullOrEmpty(dataModel.CreditCardName)
                || columnName == "CreditCardNo" && string.IsNullOrEmpty(dataModel.CreditCardNo)
                || columnName == "AuthCode" && string.IsNullOrEmpty(dataModel.AuthCode)
                || columnName == "ChequeNo" && string.IsNullOrEmpty(dataModel.ChequeNo)
                || columnName == "BSB" && string.IsNullOrEmpty(dataModel.BSB)
                || columnName == "AccountNo" && string.IsNullOrEmpty(dataModel.AccountNo)
                || (columnName == "AccountName" && string.IsNullOrEmpty(dataModel.AccountName)))
              {
                return;
              }

              // Opens the business event identified by the row's RecordID, using the App-level
              // factory named in full.
              VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.RecordID);
              break;

            case "Card.CardIdentifier":
            case "Card.CardName":
            case "BillingAddress.Address":
            case "BillingAddress.Phone1":
            case "BillingAddress.ContactName":

              // BillingAddress is checked for null before its fields are read. CardIdentifier and
              // CardName have no empty check here, so they always open the card.
              if (columnName == "BillingAddress.Address" && (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.Address))
                || columnName == "BillingAddress.Phone1" && (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.Phone1))
                || columnName == "BillingAddress.ContactName" && (dataModel.BillingAddress == null || string.IsNullOrEmpty(dataModel.BillingAddress.ContactName)))
              {
                return;
              }

              // Opens the customer card on its General page.
              RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.General);
              break;

            case "Card.CustomList1":
            case "Card.CustomList2":
            case "Card.CustomList3":
            case "Notes":
            case "Card.CustomField1":
            case "Card.CustomField2":
            case "Card.CustomField3":
              // Notes is read from the row model itself, while the custom lists and fields are
              // read from its Card. All of them lead to the Notes page.
              if (columnName == "Notes" && string.IsNullOrEmpty(dataModel.Notes)
                || columnName == "Card.CustomList1" && string.IsNullOrEmpty(dataModel.Card.CustomList1)
                || columnName == "Card.CustomList2" && string.IsNullOrEmpty(dataModel.Card.CustomList2)
                || columnName == "Card.CustomList3" && string.IsNullOrEmpty(dataModel.Card.CustomList3)
                || columnName == "Card.CustomField1" && string.IsNullOrEmpty(dataModel.Card.CustomField1)
                || columnName == "Card.CustomField2" && string.IsNullOrEmpty(dataModel.Card.CustomField2)
                || (columnName == "Card.CustomField3" && string.IsNullOrEmpty(dataModel.Card.CustomField3)))
              {
                return;
              }

              // Opens the customer card on its Notes page.
              RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.Notes);
              break;

            case "VolumeDiscount":
            case "Terms":
            case "TaxID":
            case "ViewCreditLimit":
              // VolumeDiscount and ViewCreditLimit have no empty check and always open the Credit
              // page.
              if (columnName == "Terms" && string.IsNullOrEmpty(dataModel.Terms)
                || columnName == "TaxID" && string.IsNullOrEmpty(dataModel.TaxID))
              {
                return;
              }

              // Opens the customer card on its Credit page.
              RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.Credit);
              break;
          }
        }
      }
      else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader
        && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
      {
        // We know we have a group header drilldown request, lets get the business object.
        // Let the salesperson drilldown into the person object.
        RFTextBlock txtBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;

        // Only a text block with drilldown enabled in a group header can navigate.
        if (txtBlock == null || !txtBlock.IsDrillDownEnabled)
        {
          return;
        }

        RFSalesCustomerPaymentDataModel dataModel = null;

        // On success, the group's payment model supplies the salesperson, whose Id is read
        // directly and opened as an employee card.
        if (GetDrilldownGroupHeader(drillDownArgs, out dataModel))
        {
          RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SalePerson.Id, CardType.Employee, CardDetailType.General);
        }
      }
    }

    /// <summary>
    /// This method defines what columns for the specific report are drill-down enabled
    /// </summary>
    protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
    {
      // Anything other than a payment model with a card is never drill-down enabled. This matches
      // the early return in OnReportDrilldown.
      var salesDataModel = dataModel as RFSalesCustomerPaymentDataModel;
      if (salesDataModel == null || salesDataModel.Card == null)
      {
        return false;
      }

      // Columns not listed, such as ViewSaleAmount, ReceiptNo or VolumeDiscount, reach the final
      // return and are always enabled.
      switch (columnName)
      {
        case "Memo":
        case "ReferenceForCard":
        case "Card.CustomList1":
        case "Card.CustomList2":
        case "Card.CustomList3":
        case "BillingAddress.Address":
        case "BillingAddress.Phone1":
        case "BillingAddress.ContactName":
        case "Notes":
        case "Terms":
        case "TaxID":
        case "SalesLayout":
        case "AccountName":
        case "PromisedDate":
        case "PaymentNotes":
        case "CreditCardNo":
        case "DueDate":
        case "ShipVia":
        case "Comments":
        case "AuthCode":
        case "ChequeNo":
        case "Card.CardIdentifier":
        case "Card.CardName":
        case "PaymentMethod":
        case "Card.CustomField1":
        case "Card.CustomField2":
        case "Card.CustomField3":
        case "ViewDiscountAmount":
        case "CreditCardName":
        case "BSB":
        case "AccountNo":
        case "InvoiceNo":

          // A listed column is enabled only when its value is present. For example, Memo ""
          // returns false, while Memo "abc" breaks out and returns true. A null BillingAddress
          // disables all three address columns.
          if (columnName == "Memo" && string.IsNullOrEmpty(salesDataModel.Memo)
              || columnName == "ReferenceForCard" && string.IsNullOrEmpty(salesDataModel.ReferenceForCard)
              || columnName == "BillingAddress.Address" && (salesDataModel.BillingAddress == null || string.IsNullOrEmpty(salesDataModel.BillingAddress.Address))
              || columnName == "BillingAddress.Phone1" && (salesDataModel.BillingAddress == null || string.IsNullOrEmpty(salesDataModel.BillingAddress.Phone1))
              || columnName == "BillingAddress.ContactName" && (salesDataModel.BillingAddress == null || string.IsNullOrEmpty(salesDataModel.BillingAddress.ContactName))
              || columnName == "Notes" && string.IsNullOrEmpty(salesDataModel.Notes)
              || columnName == "Terms" && string.IsNullOrEmpty(salesDataModel.Terms)
              || columnName == "TaxID" && string.IsNullOrEmpty(salesDataModel.TaxID)
              || columnName == "SalesLayout" && string.IsNullOrEmpty(salesDataModel.SalesLayout)
              || columnName == "PromisedDate" && !salesDataModel.PromisedDate.HasValue
              || columnName == "DueDate" && !salesDataModel.DueDate.HasValue
              || columnName == "Comments" && string.IsNullOrEmpty(salesDataModel.Comments)
              || columnName == "ShipVia" && string.IsNullOrEmpty(salesDataModel.ShipVia)
              || columnName == "Card.CardIdentifier" && string.IsNullOrEmpty(salesDataModel.Card.CardIdentifier)
              || columnName == "Card.CardName" && string.IsNullOrEmpty(salesDataModel.Card.CardName)
              || columnName == "Card.CustomList1" && string.IsNullOrEmpty(salesDataModel.Card.CustomList1)
              || columnName == "Card.CustomList2" && string.IsNullOrEmpty(salesDataModel.Card.CustomList2)
              || columnName == "Card.CustomList3" && string.IsNullOrEmpty(salesDataModel.Card.CustomList3)
              || columnName == "Card.CustomField1" && string.IsNullOrEmpty(salesDataModel.Card.CustomField1)
              || columnName == "Card.CustomField2" && string.IsNullOrEmpty(salesDataModel.Card.CustomField2)
              || columnName == "Card.CustomField3" && string.IsNullOrEmpty(salesDataModel.Card.CustomField3)
              || columnName == "ViewDiscountAmount" && string.IsNullOrEmpty(salesDataModel.ViewDiscountAmount)
              || columnName == "PaymentMethod" && string.IsNullOrEmpty(salesDataModel.PaymentMethod)
              || columnName == "PaymentNotes" && string.IsNullOrEmpty(salesDataModel.PaymentNotes)
              || columnName == "CreditCardName" && string.IsNullOrEmpty(salesDataModel.CreditCardName)
              || columnName == "CreditCardNo" && string.IsNullOrEmpty(salesDataModel.CreditCardNo)
              || columnName == "AuthCode" && string.IsNullOrEmpty(salesDataModel.AuthCode)
              || columnName == "ChequeNo" && string.IsNullOrEmpty(salesDataModel.ChequeNo)
              || columnName == "BSB" && string.IsNullOrEmpty(salesDataModel.BSB)
              || columnName == "AccountNo" && string.IsNullOrEmpty(salesDataModel.AccountNo)
              || columnName == "AccountName" && string.IsNullOrEmpty(salesDataModel.AccountName)
              || (columnName == "InvoiceNo" && string.IsNullOrEmpty(salesDataModel.InvoiceNo)))
          {
            return false;
          }

          break;
      }

      // Reached by every unlisted column and by each listed column whose value is present.
      return true;
    }

    #endregion
  }
}
