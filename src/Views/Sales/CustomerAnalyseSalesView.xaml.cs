/*
 * Code-behind for a per-customer sales report view built on ReportView. It works out group-footer
 * totals, decides which cells allow drill-down, opens customer card details on drill-down, and
 * fills the date range and custom column headers from the data view model. The constructor
 * subscribes TotalSales.Calc, so footer totals are computed by TotalSales_Calc whenever the grid
 * asks for them. IsCellDrilldownEnable and OnReportDrilldown apply parallel column lists and
 * empty-value checks, so both must be edited together when columns change. The multi-currency flag
 * from RFDataViewModelFactory controls both the currency column and whether footer totals are
 * shown.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    ///     Interaction logic for CustomerAnalyseSalesView.xaml
    /// </summary>
    public partial class CustomerAnalyseSalesView : ReportView
    {
        /// <summary>
        /// Typed view of the base DataViewModel that yields null when the model is absent or of
        /// another type, which SetBaseReportFields checks before use.
        /// </summary>
        private CustomerAnalyseSalesDataViewModel CustomerAnalyseSalesDataViewModel
        {
            get { return DataViewModel as CustomerAnalyseSalesDataViewModel; }
        }
        #region [Constructor]

        public CustomerAnalyseSalesView()
            : base()
        {
            this.InitializeComponent();
            // Subscribing here routes every footer total request for the TotalSales column through
            // TotalSales_Calc for the lifetime of the view.
            TotalSales.Calc += TotalSales_Calc;
            // In single-currency mode the currency column is marked so the user cannot hide it; in
            // multi-currency mode its CanUserHide setting is left as declared in XAML.
            if (!RFDataViewModelFactory.UseMultiCurrency)
            {
                colCurrency.CanUserHide = false;
            }
        }
        #endregion

        #region [Events]

        /// <summary>
        /// Event for calling details screen for customer record and metadata
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {

            //Drill down to the customer record and metadata

            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs) //Drilldown on data record
            {
                RFCustomerAnalyseSalesDataModel customerAnalyseSalesDataItemData;
                string propertyName;

                //Get details about the row (customer record) and clicked cell
                if (!GetDrilldownCellDetails<RFCustomerAnalyseSalesDataModel>(drillDownArgs, out propertyName, out customerAnalyseSalesDataItemData)) return;
                // Rows without a Card get no drill-down, which also keeps the later
                // Card.CustomList and Card.CustomField reads from dereferencing null.
                if (customerAnalyseSalesDataItemData.Card == null) return;
                // propertyName is the bound path of the clicked column; standard customer fields
                // and custom card properties open different card detail types, and any column not
                // listed does nothing.
                switch (propertyName)
                {
                    case "TaxIdNumber":
                    case "ViewTotalSales":
                    case "ViewABNBranch":
                    case "ViewPercentTotalSales":
                    case "ViewCreditLimit":
                    case "CustomerTerms":
                    case "SalePersonName":
                    case "CardId":
                    case "Card.CardName":
                    case "ViewCurrency":
                    case "ABNNumber":
                        // A clicked cell with no value opens nothing, mirroring the checks in
                        // IsCellDrilldownEnable; ViewPercentTotalSales counts as empty when it
                        // holds the localized not-available text instead of a percentage.
                        // ViewTotalSales, ViewCreditLimit and Card.CardName have no check here.
                        if ((propertyName == "TaxIdNumber" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.TaxIdNumber)) ||
                            (propertyName == "ViewPercentTotalSales" && customerAnalyseSalesDataItemData.ViewPercentTotalSales == RFStrings.Report_Text_NotAvailable) ||
                            (propertyName == "CardId" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.CardId)) ||
                            (propertyName == "SalePersonName" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.SalePersonName)) ||
                            (propertyName == "CustomerTerms" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.CustomerTerms)) ||
                            (propertyName == "ViewCurrency" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.ViewCurrency)) ||
                            (propertyName == "ABNNumber" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.ABNNumber)) ||
                            (propertyName == "ViewABNBranch" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.ViewABNBranch)))
                            return;

                        // Passes the row's Id with CardType.Customer and the Standard detail type.
                        RFDataViewModelFactory.ShowCardDetailUIView(customerAnalyseSalesDataItemData.Id, CardType.Customer, CardDetailType.Standard);
                        break;
                    case "Card.CustomList1":
                    case "Card.CustomList2":
                    case "Card.CustomList3":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                        // Same empty-value rule, applied to the three custom lists and three
                        // custom fields on the card.
                        if ((propertyName == "Card.CustomList1" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomList1)) ||
                            (propertyName == "Card.CustomList2" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomList2)) ||
                            (propertyName == "Card.CustomList3" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomList3)) ||
                            (propertyName == "Card.CustomField1" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomField1)) ||
                            (propertyName == "Card.CustomField2" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomField2)) ||
                            (propertyName == "Card.CustomField3" && string.IsNullOrEmpty(customerAnalyseSalesDataItemData.Card.CustomField3)))
                            return;

                        // These columns request the CustomProperty detail type instead of
                        // Standard.
                        RFDataViewModelFactory.ShowCardDetailUIView(customerAnalyseSalesDataItemData.Id, CardType.Customer, CardDetailType.CustomProperty);
                        break;
                }
            }
        }

        /// <summary>
        /// Event enables/disables enquiry for clicked cell
        /// </summary>
        /// <param name="columnName">Name of the column in the report</param>
        /// <returns>True or False indicating whether the clicked cell has to show enquiry</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Any model that is not a customer analysis row, or a row without a Card, disables
            // drill-down for every column.
            var CustomerAnalyseSalesDataItem = dataModel as RFCustomerAnalyseSalesDataModel;

            if (CustomerAnalyseSalesDataItem == null || CustomerAnalyseSalesDataItem.Card == null) return false;

            // Columns outside this list return false through the default branch, and columns in it
            // are enabled unless their value is empty. Example: a row with CardId "C001" but empty
            // CustomerTerms enables the CardId cell and disables the CustomerTerms cell.
            switch (columnName)
            {
                case "TaxIdNumber":
                case "ViewTotalSales":
                case "ViewCurrency":
                case "ViewABNBranch":
                case "ViewPercentTotalSales":
                case "ViewCreditLimit":
                case "CustomerTerms":
                case "SalePersonName":
                case "CardId":
                case "Card.CardName":
                case "Card.CustomList1":
                case "Card.CustomList2":
                case "Card.CustomList3":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "ABNNumber":
                    // Keep these conditions in step with OnReportDrilldown, otherwise a cell may
                    // look clickable yet open nothing.
                    if ((columnName == "TaxIdNumber" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.TaxIdNumber)) ||
                        (columnName == "ViewPercentTotalSales" && CustomerAnalyseSalesDataItem.ViewPercentTotalSales == RFStrings.Report_Text_NotAvailable) ||
                        (columnName == "CardId" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.CardId)) ||
                        (columnName == "SalePersonName" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.SalePersonName)) ||
                        (columnName == "CustomerTerms" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.CustomerTerms)) ||
                        (columnName == "ViewCurrency" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.ViewCurrency)) ||
                        (columnName == "ABNNumber" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.ABNNumber)) ||
                        (columnName == "ViewABNBranch" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.ViewABNBranch)) ||
                        (columnName == "Card.CustomList1" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomList1)) ||
                        (columnName == "Card.CustomList2" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomList2)) ||
                        (columnName == "Card.CustomList3" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomList3)) ||
                        (columnName == "Card.CustomField1" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomField1)) ||
                        (columnName == "Card.CustomField2" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomField2)) ||
                        (columnName == "Card.CustomField3" && string.IsNullOrEmpty(CustomerAnalyseSalesDataItem.Card.CustomField3)))
                        return false;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Event used to calculate total sales
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">GroupFooterTextCalcEventArgs</param>
        private void TotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Only footer items belonging to a group are handled; other sources leave
            // CalculationOutput untouched.
            if (e.Group != null)
            {
                if (e.Source is FooterItem)
                {
                    // The footer item's visual parent is what gets shown or collapsed, and without
                    // a parent nothing is computed.
                    var parent = (e.Source as FooterItem).GetVisualParent();
                    // hide total when multi currency
                    if (parent != null)
                    {
                        // A total is shown when multi-currency is off, or when the sale filter
                        // holds exactly one currency, so amounts in different currencies are not
                        // added together. Under multi-currency with no currency filter, or with
                        // two or more, the footer is collapsed and no output is set.
                        if (!RFDataViewModelFactory.UseMultiCurrency ||
                            ((CustomerAnalyseSalesDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null) && (CustomerAnalyseSalesDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1)))
                        {
                            parent.Visibility = Visibility.Visible;
                            decimal totalValue = default(decimal);
                            // Sums TotalSales over the group's rows, so rows of 100.50 and 49.50
                            // give 150.00.
                            totalValue = e.Group.Items.Cast<RFCustomerAnalyseSalesDataModel>().Sum(a => a.TotalSales);
                            if (RFDataViewModelFactory.UseMultiCurrency)
                            {
                                // Under multi-currency the currency is read from the group's first
                                // row; an empty group or a row without Currency falls through to
                                // plain currency formatting.
                                RFCustomerAnalyseSalesDataModel customerSalesItem = e.Group.Items.Cast<RFCustomerAnalyseSalesDataModel>().FirstOrDefault();
                                if (customerSalesItem != null && customerSalesItem.Currency != null)
                                {
                                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(customerSalesItem.Currency, totalValue);
                                    return;
                                }
                            }
                            // The "c" format uses the current culture's currency symbol and
                            // decimal places, so 150 becomes $150.00 in an en-US culture.
                            e.CalculationOutput = totalValue.ToString("c");
                            return;
                        }
                        else
                        {
                            // Collapsing the parent hides the whole footer cell instead of only
                            // clearing its text.
                            parent.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        #endregion

        #region [Protected Method]

        /// <summary>
        /// Method to set the report and date range
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // DataViewModel may not be set yet or may be another type, and in that case the date
            // range and headers keep their existing values.
            if (CustomerAnalyseSalesDataViewModel != null)
            {
                this.SetReportDateRangeField(CustomerAnalyseSalesDataViewModel.StartDate, CustomerAnalyseSalesDataViewModel.EndDate);

                //Header of the custom columns are updated with the metadata names
                colCustomList1.Header = CustomerAnalyseSalesDataViewModel.GetCustomListTitle(0);
                // Title indexes are zero-based: 0, 1 and 2 map to the first, second and third
                // custom list and custom field columns.
                colCustomList2.Header = CustomerAnalyseSalesDataViewModel.GetCustomListTitle(1);
                colCustomList3.Header = CustomerAnalyseSalesDataViewModel.GetCustomListTitle(2);
                colCustomField1.Header = CustomerAnalyseSalesDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.Header = CustomerAnalyseSalesDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.Header = CustomerAnalyseSalesDataViewModel.GetCustomFieldTitle(2);
            }
        }
        #endregion
    }
}
