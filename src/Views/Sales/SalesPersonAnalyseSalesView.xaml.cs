/*
 * Code-behind for a per-sales-person sales report view that follows the same pattern as the
 * customer analysis view but opens employee cards. The constructor hooks the TotalSales footer
 * calculation. IsCellDrilldownEnable decides which cells are clickable, and OnReportDrilldown
 * opens Standard or CustomProperty employee card detail for the clicked row. SetBaseReportFields
 * copies the date range and custom column titles from the view model. Unlike the customer view,
 * the constructor does not change any column's CanUserHide setting.
 */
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
    /// Interaction logic for Sales Person Analyse Sales Report
    /// </summary>
    public partial class SalesPersonAnalyseSalesView : ReportView
    {
        /// <summary>
        /// Null when DataViewModel is absent or not a SalesPersonAnalyseSalesDataViewModel;
        /// SetBaseReportFields guards against that.
        /// </summary>
        private SalesPersonAnalyseSalesDataViewModel SaleDataViewModel
        {
            get { return DataViewModel as SalesPersonAnalyseSalesDataViewModel; }
        }
        #region [Constructor]
        public SalesPersonAnalyseSalesView()
            : base()
        {
            this.InitializeComponent();
            // Routes footer total requests for the TotalSales column to TotalSales_Calc.
            TotalSales.Calc += TotalSales_Calc;
        }
        #endregion

        #region [Events]

        /// <summary>
        /// Event for calling details screen for sales person record and metadata
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            //Drill down to the sales person record and metadata
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs) //Drilldown on data record
            {
                RFSalesPersonAnalyseSalesDataModel salesDataItemData;
                string propertyName;

                //Get details about the row (sales person record) and clicked cell
                if (!GetDrilldownCellDetails<RFSalesPersonAnalyseSalesDataModel>(drillDownArgs, out propertyName,
                                                                                out salesDataItemData))
                    return;

                // Rows without a Card are ignored, which also protects the Card.Custom* reads
                // below.
                if (salesDataItemData.Card == null) return;

                switch (propertyName)
                {
                    case "ViewTotalSales":
                    case "ViewPercentTotalSales":
                    case "CardId":
                    case "Notes":
                    case "Card.CardName":
                    case "ViewBillingRate":
                    case "ViewCostPerHour":
                        // Only ViewPercentTotalSales (when it shows the localized not-available
                        // text), CardId and Notes are checked for empty values. ViewTotalSales,
                        // Card.CardName, ViewBillingRate and ViewCostPerHour open the card
                        // whenever the row has a Card.
                        if ((propertyName == "ViewPercentTotalSales" && salesDataItemData.ViewPercentTotalSales == RFStrings.Report_Text_NotAvailable) ||
                            (propertyName == "CardId" && string.IsNullOrEmpty(salesDataItemData.CardId)) ||
                            (propertyName == "Notes" && string.IsNullOrEmpty(salesDataItemData.Notes)))
                            return;
                        // Passes the row's Id with CardType.Employee and the Standard detail type.
                        RFDataViewModelFactory.ShowCardDetailUIView(salesDataItemData.Id, CardType.Employee, CardDetailType.Standard);
                        break;
                    case "Card.CustomList1":
                    case "Card.CustomList2":
                    case "Card.CustomList3":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                        // Custom list and custom field cells with no value open nothing, and
                        // filled ones request the CustomProperty detail type.
                        if ((propertyName == "Card.CustomList1" && string.IsNullOrEmpty(salesDataItemData.Card.CustomList1)) ||
                            (propertyName == "Card.CustomList2" && string.IsNullOrEmpty(salesDataItemData.Card.CustomList2)) ||
                            (propertyName == "Card.CustomList3" && string.IsNullOrEmpty(salesDataItemData.Card.CustomList3)) ||
                            (propertyName == "Card.CustomField1" && string.IsNullOrEmpty(salesDataItemData.Card.CustomField1)) ||
                            (propertyName == "Card.CustomField2" && string.IsNullOrEmpty(salesDataItemData.Card.CustomField2)) ||
                            (propertyName == "Card.CustomField3" && string.IsNullOrEmpty(salesDataItemData.Card.CustomField3)))
                            return;
                        RFDataViewModelFactory.ShowCardDetailUIView(salesDataItemData.Id, CardType.Employee, CardDetailType.CustomProperty);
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
            // Non-matching models and rows without a Card disable drill-down for every column.
            var salesDataItem = dataModel as RFSalesPersonAnalyseSalesDataModel;

            if (salesDataItem == null || salesDataItem.Card == null) return false;

            // Listed columns are clickable unless their value is empty, and any other column falls
            // to default and is not clickable. Example: a row whose Notes is empty but CardId is
            // set enables CardId and disables Notes.
            switch (columnName)
            {
                case "ViewTotalSales":
                case "ViewPercentTotalSales":
                case "CardId":
                case "Notes":
                case "Card.CardName":
                case "Card.CustomList1":
                case "Card.CustomList2":
                case "Card.CustomList3":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "ViewBillingRate":
                case "ViewCostPerHour":
                    // These checks must match those in OnReportDrilldown so that a clickable cell
                    // leads somewhere.
                    if ((columnName == "ViewPercentTotalSales" && salesDataItem.ViewPercentTotalSales == RFStrings.Report_Text_NotAvailable) ||
                        (columnName == "CardId" && string.IsNullOrEmpty(salesDataItem.CardId)) ||
                        (columnName == "Notes" && string.IsNullOrEmpty(salesDataItem.Notes)) ||
                        (columnName == "Card.CustomList1" && string.IsNullOrEmpty(salesDataItem.Card.CustomList1)) ||
                        (columnName == "Card.CustomList2" && string.IsNullOrEmpty(salesDataItem.Card.CustomList2)) ||
                        (columnName == "Card.CustomList3" && string.IsNullOrEmpty(salesDataItem.Card.CustomList3)) ||
                        (columnName == "Card.CustomField1" && string.IsNullOrEmpty(salesDataItem.Card.CustomField1)) ||
                        (columnName == "Card.CustomField2" && string.IsNullOrEmpty(salesDataItem.Card.CustomField2)) ||
                        (columnName == "Card.CustomField3" && string.IsNullOrEmpty(salesDataItem.Card.CustomField3)))
                        return false;
                    break;
                default: return false;
            }

            return true;
        }

        /// <summary>
        /// Computes the group footer total for TotalSales, or collapses the footer when
        /// multi-currency is on and the currency filter is missing or holds more than one currency.
        /// </summary>
        private void TotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                if (e.Source is FooterItem)
                {
                    var parent = (e.Source as FooterItem).GetVisualParent();
                    // hide total when multi currency
                    if (parent != null)
                    {
                        // The footer is visible when multi-currency is off or exactly one currency
                        // filter is set; a null CurrencyFilters under multi-currency collapses it.
                        if (!RFDataViewModelFactory.UseMultiCurrency ||
                            ((SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null) && (SaleDataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1)))
                        {
                            parent.Visibility = Visibility.Visible;
                            decimal totalValue = default(decimal);
                            // Adds TotalSales over all rows in the group, so rows of 200 and 300
                            // yield 500.
                            totalValue = e.Group.Items.Cast<RFSalesPersonAnalyseSalesDataModel>().Sum(a => a.TotalSales);
                            if (RFDataViewModelFactory.UseMultiCurrency)
                            {
                                // In multi-currency mode the first row's Currency formats the
                                // amount; if there is none, the culture currency format below is
                                // used.
                                RFSalesPersonAnalyseSalesDataModel SalesPersonItem = e.Group.Items.Cast<RFSalesPersonAnalyseSalesDataModel>().FirstOrDefault();
                                if (SalesPersonItem != null && SalesPersonItem.Currency != null)
                                {
                                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(SalesPersonItem.Currency, totalValue);
                                    return;
                                }
                            }

                            // "c" applies the current culture's currency symbol and decimal
                            // places.
                            e.CalculationOutput = totalValue.ToString("c");
                            return;
                        }
                        else
                        {
                            // A collapsed footer receives no CalculationOutput.
                            parent.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        #endregion

        #region [Protected Method]
        protected override void SetBaseReportFields()
        {
            // Header and date updates are skipped until a matching view model is available.
            if (SaleDataViewModel != null)
            {
                this.SetReportDateRangeField(SaleDataViewModel.StartDate, SaleDataViewModel.EndDate);

                //Header of the custom columns are updated with the metadata names
                colCustomList1.Header = SaleDataViewModel.GetCustomListTitle(0);
                // Indexes 0 to 2 select the first to third custom list and custom field titles.
                colCustomList2.Header = SaleDataViewModel.GetCustomListTitle(1);
                colCustomList3.Header = SaleDataViewModel.GetCustomListTitle(2);
                colCustomField1.Header = SaleDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.Header = SaleDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.Header = SaleDataViewModel.GetCustomFieldTitle(2);
            }
        }
        #endregion
    }
}
