using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ToDoListReceivablesView.xaml
    /// </summary>
    public partial class ToDoListReceivablesView : ReportView
    {
        /// <summary>
        /// Get DataViewModel
        /// </summary>
        protected ToDoListReceivablesDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as ToDoListReceivablesDataViewModel;
            }
        }

        /// <summary>
        /// Constructor of ToDoListReceivablesView.
        /// </summary>
        public ToDoListReceivablesView()
        {
            this.InitializeComponent();

            //when multi currency is switched on, then group total will be hidden, and only group header will be shown.
            this.groupTotal.GroupFooterVisiblity = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Set report date.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                if (this.DataViewModel.AsOf != null)
                {
                    this.SetReportDateField(this.DataViewModel.AsOf.Value);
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
            // Rows of any other type, including group and total rows, are never clickable.
            var reportRecord = dataModel as RFToDoListReceivablesDataModel;
            if (reportRecord == null)
                return false;

            switch (columnName)
            {
                // These columns always hold a value; the others are clickable only when their text
                // is not null or empty.
                case "Name":
                case "IdNumber":
                case "FormattedDueDate":
                case "BalanceDue":
                case "AmountPaid":
                case "OriginalAmount":
                    return true;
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
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var dataRecordArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (dataRecordArgs != null)
                {
                    string columnName = string.Empty;
                    RFToDoListReceivablesDataModel dataModel = null;
                    if (this.GetDrilldownCellDetails(dataRecordArgs, out columnName, out dataModel) == false)
                        return;

                    // Every clickable cell opens the same invoice, using the row Id as the
                    // business event id.
                    if (this.IsCellDrilldownEnable(columnName, dataModel))
                    {
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
                    }
                }
            }
        }

        /* Drilldown section end */
    }
}
