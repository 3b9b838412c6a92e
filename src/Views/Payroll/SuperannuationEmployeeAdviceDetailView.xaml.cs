/*
 * Code-behind for a superannuation employee advice detail report. It wires group-footer
 * calculations for an employee total label and a summed amount, and fills the date range field
 * from the view model. Selected data cells drill down into the employee payment event behind the
 * row. The footer handlers are attached in the constructor, after InitializeComponent creates the
 * named footer elements.
 */
using System.Windows;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationEmployeeAdviceDetailView.xaml
    /// </summary>
    public partial class SuperannuationEmployeeAdviceDetailView : Views.Base.ReportView
    {
        public SuperannuationEmployeeAdviceDetailView()
        {
            this.InitializeComponent();
            // These handlers are subscribed after InitializeComponent so the footer elements
            // exist; each Calc raise then asks them for the footer text.
            ActivityDetailFooter_Text.Calc += FooterLabel;
            ActivityDetailFooter_Amount.Calc += FooterAmount;
        }
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
            {
                return;
            }
            // The range field is made visible whenever a view model exists, even if the range
            // below is not set.
            ReportDateRangeField.Visibility = Visibility.Visible;

            // The range is set only when the view model is this type with both dates set.
            if (DataViewModel is not SuperannuationEmployeeAdviceDetailDataViewModel model ||
                model.FromDate == null || model.ToDate == null)
            {
                return;
            }
            SetReportDateRangeField(model.FromDate.Value, model.ToDate.Value);
        }
        private static void FooterLabel(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Without a group, the output is left as it was.
            if (e.Group == null )
            {
                return;
            }
            e.CalculationOutput = RFStrings.Footer_EmployeeTotal;
        }
       
        private static void FooterAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }
            // Sums the group's Amount column and formats the result as currency in the current
            // culture.
            var amount = Helper.CalcSum(e.Group, "Amount");
            e.CalculationOutput = amount.ToString("c");

        }
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Only these four columns can be drilled into; all others return false.
            return columnName == "PayrollCategoryDescription" ||
                   columnName == "PayPeriodStart" ||
                   columnName == "PayPeriodEnd" ||
                   columnName == "Amount";
        }
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Data Master Drill down
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                drillDownArgs is not ReportDataRecordDrilldownEventArgs dataArgs)
            {
                return;
            }

            // Drilldown stops if the clicked cell's column and data model cannot be resolved.
            if (!GetDrilldownCellDetails<RFSuperannuationEmployeeAdviceDetailDataModel>(drillDownArgs, out string columnName, out RFSuperannuationEmployeeAdviceDetailDataModel rfModel))
            {
                return;
            }
            RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollSuperannuationPaymentsEventDetails, typeof(IEmployeePaymentEvent), rfModel.EmployeePaymentEventId, EditMode.Update);
        }
    }
}
