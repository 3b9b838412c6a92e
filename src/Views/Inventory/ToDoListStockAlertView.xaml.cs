/*
 * Stock alert to-do list report view. Column headers come from the view model's own custom list
 * and custom field data models, and each group is skipped when its model is null.
 * IsCellDrilldownEnable decides per column and row whether a cell can be drilled.
 * OnReportDrilldown reuses that check, then opens the stock alert to-do list window in edit mode
 * for the row's Id with the LowQuantity list type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class ToDoListStockAlertView : ReportView
    {
        public ToDoListStockAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The "as" cast returns null when the base view model is another type, which
        /// SetBaseReportFields checks for.
        /// </summary>
        protected ToDoListStockAlertDataViewModel DataViewModel { get { return base.DataViewModel as ToDoListStockAlertDataViewModel; } }


        /// <summary>
        /// Sets all base report fields, those that are found in the base report view. Derived
        /// views should override and set any other fields they have
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Without a view model of this type the headers are left unchanged.
            var viewModal = DataViewModel;
            if (viewModal == null)
            {
                return;
            }

            // Custom-list and custom-field labels are checked separately, so one group can be
            // titled while the other keeps its existing headers; slots 0 to 2 map to columns 1 to
            // 3.
            if (viewModal.CustomListDataModel != null)
            {
                this.ItemCustomList1.Header = ( viewModal.CustomListDataModel.GetLabel(CustomListType.Item, 0));
                this.ItemCustomList2.Header = ( viewModal.CustomListDataModel.GetLabel(CustomListType.Item, 1));
                this.ItemCustomList3.Header = ( viewModal.CustomListDataModel.GetLabel(CustomListType.Item, 2));
            }

            if (viewModal.CustomFieldDataModel != null)
            {
                this.ItemCustomField1.Header = ( viewModal.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 0));
                this.ItemCustomField2.Header = ( viewModal.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 1));
                this.ItemCustomField3.Header =( viewModal.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 2));
            }

        }

        /// <summary>
        /// Item number, name and the three quantity columns are always drillable. Supplier, contact
        /// and custom text columns only count when non-empty. Any unlisted column, or an object
        /// that is not this row model, gives false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dm = dataModel as RFToDoListStockAlertDataModel;
            if (dm == null) return false;
            switch (columnName)
            {
                case ("ItemNumber"):
                case ("Name"):
                case ("OnHand"):
                case ("OnOrder"):
                case ("Committed"):
                    return true;
                case ("SupplierName"):
                    return !string.IsNullOrEmpty(dm.SupplierName);
                case ("Contact"):
                    return !string.IsNullOrEmpty(dm.Contact);
                case ("Phone"):
                    return !string.IsNullOrEmpty(dm.Phone);
                case ("Fax"):
                    return !string.IsNullOrEmpty(dm.Fax);
                case ("Notes"):
                    return !string.IsNullOrEmpty(dm.Notes);
                case ("Terms"):
                    return !string.IsNullOrEmpty(dm.Terms);
                case ("Description"):
                    return !string.IsNullOrEmpty(dm.Description);
                case ("CustomList1"):
                    return !string.IsNullOrEmpty(dm.CustomList1);
                case ("CustomList2"):
                    return !string.IsNullOrEmpty(dm.CustomList2);
                case ("CustomList3"):
                    return !string.IsNullOrEmpty(dm.CustomList3);
                case ("CustomField1"):
                    return !string.IsNullOrEmpty(dm.CustomField1);
                case ("CustomField2"):
                    return !string.IsNullOrEmpty(dm.CustomField2);
                case ("CustomField3"):
                    return !string.IsNullOrEmpty(dm.CustomField3);
            }
            return false;
        }

        /// <summary>
        /// handle the report Drill down events
        /// </summary>
        /// <param name="drillDownArgs">report drill down arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs are handled; other types are ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName;
                RFToDoListStockAlertDataModel dataModel;
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }
                // Running the same check as the cell highlighting means an empty text cell or an
                // unlisted column opens nothing, even if the click reaches here.
                if (!IsCellDrilldownEnable(columnName, dataModel))
                {
                    return;
                }
                // The type argument passed is null; only the row Id and the view type identify
                // what to open.
                var type = default(System.Type);
                var id = dataModel.Id;
                // The window opens on the LowQuantity to-do list whichever column was clicked.
                object[] parameters = { ToDoListType.LowQuantity };
                RFDataViewModelFactory.ShowUIWindow(UIViewType.StockAlertToDoList, type, id, EditMode.Edit, parameters);
            }
        }
    }
}
