/*
 * Drives a payroll liabilities report grouped by payroll category. Each category's group footer
 * label is filled with a total caption taken from the group's first row. Cells in six row columns
 * can drill down when they hold a value, and a drilldown on any of them opens the payroll payment
 * event for the row's ParentId. The report header shows the view model's date range and a title
 * that includes the liability type. Text export adds a blank line after each group footer.
 */
using System;
using System.Windows.Markup;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollLiabilitiesByCatategoryView.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class PayrollLiabilitiesByCategoryView : ReportView
    {
        /// <summary>
        /// Returns null whenever the current DataViewModel is of another type, so callers check it
        /// before use.
        /// </summary>
        private PayrollLiabilityByCategoryDataViewModel PayrollDataViewModel
        {
            get { return DataViewModel as PayrollLiabilityByCategoryDataViewModel; }
        }

        public PayrollLiabilitiesByCategoryView()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, which creates CategoryTotalLabel; the handler
            // supplies the footer caption for each category group.
            CategoryTotalLabel.Calc += CategoryTotalLabel_Calc;
        }

        private void CategoryTotalLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group leaves CalculationOutput unchanged, since there is no row to
            // read the category from.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // The first row is read as the group's header. With a CategoryDescription of Leave,
            // the caption becomes "Total Leave:"; a row of another type leaves the output
            // unchanged.
            RFPayrollLiabilityByCategoryDataModel categoryHeader = e.Group.Items[0] as RFPayrollLiabilityByCategoryDataModel;

            if (categoryHeader != null)
            {
                e.CalculationOutput = string.Format("Total {0}:", categoryHeader.PayrollCategory.CategoryDescription);
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // A model of another type, including null, never drills down.
            RFPayrollLiabilityByCategoryDataModel rowDataModel = dataModel as RFPayrollLiabilityByCategoryDataModel;

            if (rowDataModel == null)
                return false;

            // Only these six columns can drill down, and each only when its value is present. For
            // example, a row with a null Amount gives false for Amount but can still give true for
            // EmpName. Any other column gives false.
            if (columnName == "EmpName" || columnName == "PayPeriodStart" || columnName == "PayPeriodEnd"
                || columnName == "Amount" || columnName == "Status" || columnName == "PayrollPaymentDate")
            {
                if (columnName == "EmpName" && string.IsNullOrEmpty(rowDataModel.EmpName))
                    return false;

                if (columnName == "PayPeriodStart" && !rowDataModel.PayPeriodStart.HasValue)
                    return false;

                if (columnName == "PayPeriodEnd" && !rowDataModel.PayPeriodEnd.HasValue)
                    return false;

                if (columnName == "Amount" && !rowDataModel.Amount.HasValue)
                    return false;

                if (columnName == "Status" && string.IsNullOrEmpty(rowDataModel.Status))
                    return false;

                if (columnName == "PayrollPaymentDate" && !rowDataModel.PayrollPaymentDate.HasValue)
                    return false;

                return true;
            }

            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName;
            RFPayrollLiabilityByCategoryDataModel dataModel;
            // Stops when the event does not resolve to a column name and a row model.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
            {
                return;
            }

            // The same presence checks as IsCellDrilldownEnable guard the drilldown, so a click on
            // an empty cell does nothing.
            if (IsCellDrilldownEnable(columnName, dataModel))
            {
                // nameof yields the same six strings tested in IsCellDrilldownEnable, so a column
                // added to one list has to be added to the other.
                if (columnName == nameof(RFPayrollLiabilityByCategoryDataModel.EmpName) ||
                    columnName == nameof(RFPayrollLiabilityByCategoryDataModel.PayPeriodStart) ||
                    columnName == nameof(RFPayrollLiabilityByCategoryDataModel.PayPeriodEnd) ||
                    columnName == nameof(RFPayrollLiabilityByCategoryDataModel.Amount) ||
                    columnName == nameof(RFPayrollLiabilityByCategoryDataModel.Status) ||
                    columnName == nameof(RFPayrollLiabilityByCategoryDataModel.PayrollPaymentDate))
                {
                    // Every drillable column opens the same detail window, keyed by the row's
                    // ParentId rather than by a target chosen per column.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollPaymentEvent,
                                                        typeof(IEmployeePaymentEvent),
                                                        dataModel.ParentId,
                                                        EditMode.Detail,
                                                        null);
                }
            }
        }

        protected override void SetBaseReportFields()
        {
            // Runs the base setup first, so the date range and title written below are the last
            // values set here.
            base.SetBaseReportFields();

            if (PayrollDataViewModel != null)
            {
                SetReportDateRangeField(PayrollDataViewModel.StartDate, PayrollDataViewModel.EndDate);

                // The title adds the liability type in brackets, for example "Name (Type)".
                ReportTitleField.Text = WorkspaceViewModel.Name +
                                        " (" + PayrollDataViewModel.LiablityType + ")";
            }
        }

        public override void OnExportTextRow(TextExportEventArgs args)
        {
            if (args.Type == ContentTypes.GroupFooter) //break after each category lines
            {
                // Rows of other content types add nothing in this handler.
                args.TextBuilder.AppendLine();
            }
        }


    }
}
