namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll {
    using System.Windows;
    using System.Windows.Controls;

    using Huxley.UI.API.Enums;
    using Huxley.UI.API.Base;

    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
    using Huxley.API.Entities;

    /// <summary>
    /// Interaction logic for EmployeeEmploymentDetailsView.xaml
    /// </summary>
    public partial class EmployeeEmploymentDetailsView : NonTableBasedReportView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeEmploymentDetailsView"/> class. 
        /// </summary>
        public EmployeeEmploymentDetailsView()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles mouse clicks where underlined headings appear; drill-down to allow editing on click.
        /// </summary>
        internal override void OnReportDrilldown(
           ReportDrilldownEventArgs drillDownArgs)
        {
            // The base handler runs first, then the click also opens the employee card.
            base.OnReportDrilldown(drillDownArgs);

            // At this time there is only one type of drilldown - a data row - the others are "unused".
            if (!(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return;
            }

            var eventDataModel = ((ReportDataRecordDrilldownEventArgs)drillDownArgs).DataObject as RFEmploymentDetailsDataModel;

            if (eventDataModel == null)
            {
                return;
            }

            // Drilldown to allow editing the Card for this employee
            object[] paraContainer = new object[] { CardType.Employee, CardDetailType.Summary };
            // Opens the employee's card at its summary page, read-only, keyed by the record's Id.
            VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), eventDataModel.Id, EditMode.Read, paraContainer);
        }
    }
}
