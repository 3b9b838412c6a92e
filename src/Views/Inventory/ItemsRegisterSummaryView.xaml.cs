/*
 * Items register summary report view. SetBaseReportFields labels the report date from the filter's
 * AsAt value and titles the three custom-list and three custom-field columns with labels from
 * RFDataViewModelFactory. When a data-record cell is drilled into, OnReportDrilldown resolves the
 * clicked column and row. It stops if a text column is empty, then picks an item window by column:
 * a read-only average view with the as-of date, or the inventory item service window in edit mode
 * on the Item, Purchasing or Sales detail. IsCellDrilldownEnable applies the same emptiness test
 * per cell, so empty text cells are not offered as drill targets.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class ItemsRegisterSummaryView : ReportView
    {
        /// <summary>
        /// Typed view of the base view model; the "as" cast yields null when the base model is a
        /// different type, so callers here dereference it without a check.
        /// </summary>
        protected ItemsRegisterSummaryDataViewModel DataViewModel { get { return base.DataViewModel as ItemsRegisterSummaryDataViewModel; } }
        
        public ItemsRegisterSummaryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets all base report fields, those that are found in the base report view. Derived
        /// views should override and set any other fields they have
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // The report date shown comes from the filter provider's AsAt value; the drill-down
            // below reads its date from DateFilter instead.
            SetReportDateField(DataViewModel.FilterPropertyProvider.AsAt);
            // The second argument is the zero-based slot, 0 to 2, matching ItemCustomList1 to 3;
            // list headers take the ListName of the returned label, while the custom-field headers
            // below use the returned value directly.
            this.ItemCustomList1.Header = ((RFDataViewModelFactory.GetCustomLabel(1, 0)).ListName);
            this.ItemCustomList2.Header = ((RFDataViewModelFactory.GetCustomLabel(1, 1)).ListName);
            this.ItemCustomList3.Header = ((RFDataViewModelFactory.GetCustomLabel(1, 2)).ListName);
            this.ItemCustomField1.Header = ((RFDataViewModelFactory.GetCustomFieldLabel(1, 0)));
            this.ItemCustomField2.Header = ((RFDataViewModelFactory.GetCustomFieldLabel(1, 1)));
            this.ItemCustomField3.Header = ((RFDataViewModelFactory.GetCustomFieldLabel(1, 2)));
        }

        /// <summary>
        /// handle the report Drill down events
        /// </summary>
        /// <param name="drillDownArgs">report drill down arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs are handled; any other drill-down type leaves the
            // report unchanged.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                            drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFItemsRegisterSummaryDataModel dataModel;
                var columnName = string.Empty;
                // GetDrilldownCellDetails fills in the clicked column and its row model; if it
                // fails or the column name is blank there is nothing to open.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel) || columnName.IsBlank())
                {
                    return;
                }

                // Text columns whose cell is null or empty end the drill-down here, so clicking an
                // empty custom list, custom field or description opens no window; columns not
                // listed fall through to the dispatch below.
                switch (columnName)
                {
                    case "CustomList1":
                        if (string.IsNullOrEmpty(dataModel.CustomList1))
                        {
                            return;
                        }
                        break;
                    case "CustomList2":
                        if (string.IsNullOrEmpty(dataModel.CustomList2))
                        {
                            return;
                        }
                        break;
                    case "CustomList3":
                        if (string.IsNullOrEmpty(dataModel.CustomList3))
                        {
                            return;
                        }
                        break;
                    case "CustomField1":
                        if (string.IsNullOrEmpty(dataModel.CustomField1))
                        {
                            return;
                        }
                        break;
                    case "CustomField2":
                        if (string.IsNullOrEmpty(dataModel.CustomField2))
                        {
                            return;
                        }
                        break;
                    case "CustomField3":
                        if (string.IsNullOrEmpty(dataModel.CustomField3))
                        {
                            return;
                        }
                        break;
                    case "ItemDescription":
                        if (string.IsNullOrEmpty(dataModel.ItemDescription))
                        {
                            return;
                        }
                        break;
                }
                object[] parameters = null;

                // ObjectDescriber.GetName turns the property lambda into its name, so these
                // comparisons follow the model's property names; the switch above relies on
                // literal strings instead.
                if (columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, double?>(dm => dm.OnHandQuantity) ||
                    columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, decimal?>(dm => dm.CurrentValue))
                {
                    // The average view receives the as-of date as its single parameter, so the
                    // quantity and value it shows match the report's date filter.
                    parameters = new object[] { this.DataViewModel.DateFilter.AsOfDate };
                    // Quantity and value cells open the item in view-only mode, unlike the other
                    // branches, which open in Edit mode.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.AddEditItemAverage, typeof(IItem),dataModel.ItemId, EditMode.ViewOnly, parameters);
                }
                else if (columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.ItemNumber) ||
                            columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.ItemName) ||
                            columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.AverageCost))
                {
                    // Number, name and average-cost cells open the item service window on its Item
                    // detail.
                    parameters = new object[] { InventoryItemDetailType.Item };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.InventoryItemService, typeof(IItem), dataModel.ItemId, EditMode.Edit, parameters);
                }
                else if (columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.ItemDescription) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomList1) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomList2) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomList3) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomField1) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomField2) ||
                         columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, string>(dm => dm.CustomField3))
                {
                    // Description and all six custom columns open the item service window on its
                    // Purchasing detail; these are the columns already checked for empty text
                    // above.
                    parameters = new object[] {InventoryItemDetailType.Purchasing };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.InventoryItemService, typeof(IItem), dataModel.ItemId, EditMode.Edit, parameters);
                }
                else if (columnName == ObjectDescriber.GetName<RFItemsRegisterSummaryDataModel, decimal?>(dm => dm.StandardCost))
                {
                    // Standard cost opens the Sales detail; any column not matched by one of these
                    // branches does nothing.
                    parameters = new object[] { InventoryItemDetailType.Sales };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.InventoryItemService, typeof(IItem), dataModel.ItemId, EditMode.Edit, parameters);
                }
            }
        }

        /// <summary>
        /// Text columns are drillable only when their value is non-empty; for example, a row with
        /// CustomList2 = "" gives false for "CustomList2", while any other column of a matching row
        /// gives true, and an object that is not this row model gives false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFItemsRegisterSummaryDataModel dm = dataModel as RFItemsRegisterSummaryDataModel;
            if (dm != null)
            {
                switch (columnName)
                {
                    case "CustomList1":
                        return !string.IsNullOrEmpty(dm.CustomList1);
                    case "CustomList2":
                        return !string.IsNullOrEmpty(dm.CustomList2);
                    case "CustomList3":
                        return !string.IsNullOrEmpty(dm.CustomList3);
                    case "ItemDescription":
                        return !string.IsNullOrEmpty(dm.ItemDescription);
                    case "CustomField1":
                        return !string.IsNullOrEmpty(dm.CustomField1);
                    case "CustomField2":
                        return !string.IsNullOrEmpty(dm.CustomField2);
                    case "CustomField3":
                        return !string.IsNullOrEmpty(dm.CustomField3);
                    default:
                        return true;
                }
            }
            return false;
        }
        
    }
}
