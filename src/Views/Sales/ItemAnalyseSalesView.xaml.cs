using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    public partial class ItemAnalyseSalesView : ReportView
    {
        /// <summary>
        /// The data view model.
        /// </summary>
        protected new ItemAnalyseSalesDataViewModel DataViewModel
        {
            // This is null when the base view model is of another type, which is why
            // SetBaseReportFields checks it first.
            get { return base.DataViewModel as ItemAnalyseSalesDataViewModel; }
        }

        /// <summary>
        /// The group's gross profit
        /// </summary>
        private decimal _groupTotalGrossProfit;

        /// <summary>
        /// The group's total sales
        /// </summary>
        private decimal _groupTotalSales;

        /// <summary>
        /// The group's total cost of sales
        /// </summary>
        private decimal _groupTotalCostOfSales;

        /// <summary>
        /// The decimal percentage
        /// </summary>
        private string _decimalPercentage;

        /// <summary>
        /// Initialises a new instance of the ItemAnalyseSalesView class
        /// </summary>
        public ItemAnalyseSalesView()
        {
            this.InitializeComponent();

            // Each hidden calculation column stores a group total in a field, and the matching
            // Display column formats that field. This means the Calc columns must be evaluated
            // before the Display columns of the same footer. The subscription order here does not
            // decide the evaluation order.
            this.TotalSales.Calc += this.OnTotalSalesCalc;
            this.CostOfSales.Calc += this.OnCostOfSalesCalc;
            this.GrossProfit.Calc += this.OnGrossProfitCalc;
            this.PercentMargin.Calc += this.OnPercentMarginCalc;
            this.DisplayTotalSales.Calc += this.OnDisplayTotalSalesCalc;
            this.DisplayCostOfSales.Calc += this.OnDisplayCostOfSalesCalc;
            this.DisplayGrossProfit.Calc += this.OnDisplayGrossProfitCalc;
            this.DisplayPercentMargin.Calc += this.OnDisplayPercentMarginCalc;
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnDisplayPercentMarginCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // This shows whatever OnPercentMarginCalc last stored. Before the first footer item is
            // calculated, the value is null.
            e.CalculationOutput = this._decimalPercentage;
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnDisplayGrossProfitCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // This shows the last total stored by OnGrossProfitCalc. Before any group is
            // calculated, that total is zero.
            e.CalculationOutput = this._groupTotalGrossProfit.FormatCurrency(false);
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnDisplayCostOfSalesCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this._groupTotalCostOfSales.FormatCurrency(false);
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnDisplayTotalSalesCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this._groupTotalSales.FormatCurrency(false);
        }

        /// <summary>
        /// Performed when the report is drilled down via double click.
        /// </summary>
        /// <param name="drillDownArgs">
        /// The {@link ReportDrilldownEventArgs} used with the drilldown.
        /// </param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Drilldown is handled only for data record cells whose arguments carry the record.
            // Every other drilldown is ignored.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return;
            }

            RFItemAnalyseSalesDataModel itemAnalyseSalesDataModel;
            string columnName;
            bool isDrillDownOk = this.GetDrilldownCellDetails(drillDownArgs, out columnName, out itemAnalyseSalesDataModel);
            if (!isDrillDownOk)
            {
                return;
            }

            // Every column case below reads ItemSummary, so a row without it cannot open item
            // details.
            if (itemAnalyseSalesDataModel.ItemSummary == null)
            {
                return;
            }

            switch (columnName)
            {
                case "ItemSummary.Description":
                case "ItemSummary.CustomList1":
                case "ItemSummary.CustomList2":
                case "ItemSummary.CustomList3":
                case "ItemSummary.CustomField1":
                case "ItemSummary.CustomField2":
                case "ItemSummary.CustomField3":
                    // A blank text cell opens nothing. This matches IsCellDrilldownEnable, which
                    // reports these cells as not drillable when they are empty.
                    if ((columnName == "ItemSummary.Description" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.Description))
                        || (columnName == "ItemSummary.CustomList1" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList1))
                        || (columnName == "ItemSummary.CustomList2" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList2))
                        || (columnName == "ItemSummary.CustomList3" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList3))
                        || (columnName == "ItemSummary.CustomField1" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField1))
                        || (columnName == "ItemSummary.CustomField2" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField2))
                        || (columnName == "ItemSummary.CustomField3" && string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField3)))
                    {
                        return;
                    }

                    RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemAnalyseSalesDataModel.Id, InventoryItemDetailType.ItemSummary);
                    break;
                // The standard cost cell opens the item on its standard cost section, and only
                // when the cell shows a value.
                case "ViewStandardCost":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ViewStandardCost))
                    {
                        return;
                    }

                    RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemAnalyseSalesDataModel.Id, InventoryItemDetailType.StandardCost);
                    break;
                case "ViewBaseSellingPrice":
                case "ItemDetail.SellingUnitOfMeasure":
                    // Both the price and the unit of measure must be present before either column
                    // opens the selling price section. ItemDetail is not null-checked here.
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemDetail.SellingUnitOfMeasure)
                        || string.IsNullOrEmpty(itemAnalyseSalesDataModel.ViewBaseSellingPrice))
                    {
                        return;
                    }

                    RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemAnalyseSalesDataModel.Id, InventoryItemDetailType.SellingPrice);
                    break;
                // Any other drillable column opens the full item detail view.
                default:
                    RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemAnalyseSalesDataModel.Id, InventoryItemDetailType.All);
                    break;
            }
        }

        /// <summary>
        /// Gets if cell drilldown enable.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataModel">The data row.</param>
        /// <returns>Drilldown is enabled or not.</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows of another type, or rows without ItemSummary, are never drillable. This mirrors
            // the early returns in OnReportDrilldown.
            RFItemAnalyseSalesDataModel itemAnalyseSalesDataModel = dataModel as RFItemAnalyseSalesDataModel;
            if (itemAnalyseSalesDataModel == null || itemAnalyseSalesDataModel.ItemSummary == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "ItemSummary.Description":
                case "ItemSummary.CustomList1":
                case "ItemSummary.CustomList2":
                case "ItemSummary.CustomList3":
                case "ItemSummary.CustomField1":
                case "ItemSummary.CustomField2":
                case "ItemSummary.CustomField3":
                // SellingUnitOfMeasure appears here, but ViewStandardCost and ViewBaseSellingPrice
                // do not. Those two fall to the default and are reported as drillable even when
                // empty, and OnReportDrilldown then ignores the click.
                case "ItemDetail.SellingUnitOfMeasure":
                    // A text column can be drilled only when its value is non-empty, so blank
                    // cells do not show drilldown.
                    if ((columnName == "ItemSummary.Description" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.Description))
                        || (columnName == "ItemSummary.CustomList1" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList1))
                        || (columnName == "ItemSummary.CustomList2" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList2))
                        || (columnName == "ItemSummary.CustomList3" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList3))
                        || (columnName == "ItemSummary.CustomField1" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField1))
                        || (columnName == "ItemSummary.CustomField2" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField2))
                        || (columnName == "ItemSummary.CustomField3" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField3))
                        || (columnName == "ItemDetail.SellingUnitOfMeasure" && !string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemDetail.SellingUnitOfMeasure)))
                    {
                        return true;
                    }

                    return false;
            }

            // Columns not listed above are always drillable for a valid row.
            return true;
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnTotalSalesCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Get the group
            var group = e.Group;
            if (group == null)
            {
                return;
            }

            // Only footer items update the stored total. Calls from other sources leave the
            // previous group's value in place.
            if (!(e.Source is FooterItem))
            {
                return;
            }

            // Cast throws if a group item is not an RFItemAnalyseSalesDataModel. An empty group
            // gives a total of zero.
            this._groupTotalSales = group.Items.Cast<RFItemAnalyseSalesDataModel>().Sum(a => a.TotalSales);
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnCostOfSalesCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Get the group
            var group = e.Group;
            if (group == null)
            {
                return;
            }

            if (!(e.Source is FooterItem))
            {
                return;
            }

            this._groupTotalCostOfSales = group.Items.Cast<RFItemAnalyseSalesDataModel>().Sum(a => a.CostOfSales);
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnGrossProfitCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Get the group
            var group = e.Group;
            if (group == null)
            {
                return;
            }

            if (!(e.Source is FooterItem))
            {
                return;
            }

            this._groupTotalGrossProfit = group.Items.Cast<RFItemAnalyseSalesDataModel>().Sum(a => a.GrossProfit);
        }

        /// <summary>
        /// Performed when the report footer calculation is invoked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The GroupFooterTextCalcEventArgs to use.</param>
        private void OnPercentMarginCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Get the group
            var group = e.Group;
            if (group == null)
            {
                return;
            }

            if (!(e.Source is FooterItem))
            {
                return;
            }

            // The margin reads the gross profit and sales totals that the other footer handlers
            // stored in fields, so it is only correct when OnGrossProfitCalc and OnTotalSalesCalc
            // have already run for the same group. If the margin footer is calculated first, it
            // uses the previous group's totals. Example: with gross profit 250 and sales 1000,
            // CalcPercentage receives (250, 1000).
            this._decimalPercentage = CalculationUtility.CalcPercentage(this._groupTotalGrossProfit, this._groupTotalSales);
        }

        /// <summary>
        /// Sets the base report fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Headers cannot be set until the data view model is attached. Until then the column
            // headers stay as they are.
            if (this.DataViewModel == null)
            {
                return;
            }

            SetReportDateRangeField(this.DataViewModel.StartDate, this.DataViewModel.EndDate);

            if (this.DataViewModel.CustomListDataModel != null)
            {
                // Indexes 0 to 2 select the first three item custom list labels, in column order.
                this.colCustomList1.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 0);
                this.colCustomList2.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 1);
                this.colCustomList3.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 2);
            }

            // Returning here skips only the custom field headers. The date range and custom list
            // headers have already been set.
            if (this.DataViewModel.CustomFieldDataModel == null)
            {
                return;
            }

            // Indexes 0 to 2 select the first three inventory item custom field labels, in column
            // order.
            this.colCustomField1.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.InventoryItem, 0);
            this.colCustomField2.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.InventoryItem, 1);
            this.colCustomField3.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.InventoryItem, 2);
        }
    }
}
