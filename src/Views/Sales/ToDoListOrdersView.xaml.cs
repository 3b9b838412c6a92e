/*
 * Code-behind for the to-do list report of open orders: it sets the report date and column labels
 * from the data view model, decides which cells are clickable, and opens the underlying order when
 * one is clicked. The view model's EventType drives both the reference column header and which
 * order window a drilldown opens. A drilldown first checks the cell with IsCellDrilldownEnable and
 * then uses the record's OrderId.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ToDoListOrdersView.xaml
    /// </summary>
    public partial class ToDoListOrdersView : ReportView
    {
        /// <summary>
        /// Get ToDoListOrderDataViewModel
        /// </summary>
        private ToDoListOrdersDataViewModel ToDoListOrderDataViewModel
        {
            get
            {
                return this.DataViewModel as ToDoListOrdersDataViewModel;
            }
        }

        public ToDoListOrdersView()
        {
            this.InitializeComponent();

            //when multi currency is switched on, then group total will be hidden, and only group header will be shown.
            this.groupTotal.GroupFooterVisiblity = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Acts only when the view model is present and has an AsOf date; without AsOf, neither the
        /// report date nor the labels are updated.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.ToDoListOrderDataViewModel != null)
            {
                if (this.ToDoListOrderDataViewModel.AsOf != null)
                {
                    this.SetReportDateField(this.ToDoListOrderDataViewModel.AsOf.Value);
                    // For orders the reference column is labelled as the customer's PO; every
                    // other event type gets the supplier invoice label.
                    this.lblReferenceForCard.Header = this.ToDoListOrderDataViewModel.EventType == BusinessEventOfType.Order ? "Customer PO" : "Supplier Inv";

                    // The column's visibility is read before setting IsEnabled and written back
                    // afterwards. This way, disabling the salesperson column for non-order lists
                    // does not change whether it is shown.
                    var isVisible = this.lblSalesperson.IsVisible;
                    this.lblSalesperson.IsEnabled = this.ToDoListOrderDataViewModel.EventType == BusinessEventOfType.Order;
                    this.lblSalesperson.IsVisible = isVisible;
                }
            }
        }

        /* Drilldown section start */

        /// <summary>
        /// Check cell drilldown enable
        /// </summary>
        /// <param name="columnName">The name of the corresponding column. This name also be used as the definition
        /// key to get detail drilldown behavior.</param>
        /// <param name="dataModel">The model that please handle drill down on this cell.</param>
        /// <returns></returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Records of any other type, including null, are never drillable.
            var reportRecord = dataModel as RFToDoListOrdersDataModel;
            if (reportRecord == null)
                return false;

            // Column names are matched exactly as given, with no dotted path trimming. The core
            // columns are always enabled; the rest only when they hold a value.
            switch (columnName)
            {
                case "Name":
                case "IdNumber":
                case "DueDate":
                case "BalanceDue":
                case "AmountPaid":
                case "OriginalAmount":
                    return true;
                case "PromisedDate":
                    return reportRecord.PromisedDate.HasValue;
                case "Address":
                    return string.IsNullOrEmpty(reportRecord.Address) == false;
                case "Phone":
                    return string.IsNullOrEmpty(reportRecord.Phone) == false;
                case "Contact":
                    return string.IsNullOrEmpty(reportRecord.Contact) == false;
                case "ReferenceForCard":
                    return string.IsNullOrEmpty(reportRecord.ReferenceForCard) == false;
                case "CardIdentifier":
                    return string.IsNullOrEmpty(reportRecord.CardIdentifier) == false;
                case "Terms":
                    return string.IsNullOrEmpty(reportRecord.Terms) == false;
                case "Salesperson":
                    return string.IsNullOrEmpty(reportRecord.Salesperson) == false;
                case "ShipVia":
                    return string.IsNullOrEmpty(reportRecord.ShipVia) == false;
                case "ShippingAddress":
                    return string.IsNullOrEmpty(reportRecord.ShippingAddress) == false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Overide OnReportDrilldown to implement the drill down behaviors of this report
        /// </summary>
        /// <param name="drillDownArgs">The drill down event args</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data record drilldowns are handled; other drilldown types are ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var dataRecordArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (dataRecordArgs != null)
                {
                    string columnName;
                    RFToDoListOrdersDataModel dataModel;
                    // GetDrilldownCellDetails resolves the clicked column and record; when it
                    // fails, nothing opens.
                    if (this.GetDrilldownCellDetails(dataRecordArgs, out columnName, out dataModel) == false)
                        return;

                    if (this.IsCellDrilldownEnable(columnName, dataModel))
                    {
                        // Every enabled column opens the same order, chosen by OrderId: a sales
                        // order window for orders, a purchase order window for purchase orders,
                        // and nothing for any other event type.
                        if (this.ToDoListOrderDataViewModel.EventType == BusinessEventOfType.Order)
                        {
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.SalesOrderService, typeof(ISaleOrder), dataModel.OrderId, EditMode.Edit, null);
                        }
                        else if (this.ToDoListOrderDataViewModel.EventType == BusinessEventOfType.PurchaseOrder)
                        {
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.PurchasesOrderMerchandise, typeof(IPurchaseOrder), dataModel.OrderId, EditMode.Edit, null);
                        }
                    }
                }
            }
        }

        /* Drilldown section end */
    }
}
