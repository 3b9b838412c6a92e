/*
 * Handles drilldown for a report of unprocessed timesheet entries grouped by employee. Every cell
 * is reported as drillable, and OnReportDrilldown decides by the kind of event. A group header
 * opens the employee's timesheet card, a data record opens the timesheet entry, and a group footer
 * opens the employee's unpaid clock summary. Header and footer clicks are first checked against
 * their own drilldown flags. The date range field is bound to the view model's PeriodString.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollTimesheetUnprocessedView.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class PayrollTimesheetUnprocessedView : ReportView
    {

        public PayrollTimesheetUnprocessedView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            // With no data view model, the date range field is left as it was. Otherwise it is
            // shown and tracks PeriodString through a binding.
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("PeriodString") { Source = DataViewModel });
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Every cell is accepted here; the header and footer flags checked in
            // OnReportDrilldown do the gating.
            return true;
        }
        /// <summary>
        /// Called when report drill down taking place
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                ReportGroupHeaderDrilldownEventArgs hdr = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

                // The sender must be an RFTextBlock, and its IsDrillDownEnabled flag lets a header
                // label turn drilldown off.
                RFTextBlock txtBlock = (RFTextBlock)hdr.Sender;
                if (!txtBlock.IsDrillDownEnabled)
                {
                    return;
                }

                // A header grouped on anything other than an employee model opens nothing.
                RFPayrollEmployeeDataModel emp = hdr.GroupByItem as RFPayrollEmployeeDataModel;

                if (emp != null)
                {
                    RFDataViewModelFactory.ShowCardDetailUIView(emp.Id, CardType.Employee, CardDetailType.Timesheet);
                }
            }
            else if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // Records of other types are ignored.
                RFPayrollTimesheetUnprocessedDataModel usp = (drillDownArgs as ReportDataRecordDrilldownEventArgs).DataObject as RFPayrollTimesheetUnprocessedDataModel;
                if (usp != null)
                {
                    // Passes the entry id for the window, plus the employee id and entry date as
                    // extra arguments, so Employee must be non-null here.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Timesheet,
                                                        typeof(IActivitySlip),
                                                        usp.Id,
                                                        EditMode.Detail,
                                                        usp.Employee.Id,
                                                        usp.EntryDate);
                }
            }
            else if (drillDownArgs is ReportGroupFooterDrilldownEventArgs)
            {
                RFPayrollEmployeeDataModel emp;
                string columnName;
                ReportGroup group;
                // Skipped when the footer cannot be resolved to a column, an employee and a group.
                if (GetDrilldownGroupFooter(drillDownArgs, out columnName, out emp, out group))
                {
                    if (!group.IsFooterDrilldownEnabled)
                    {
                        return;
                    }
                    if (emp != null)
                    {
                        // Footers open the payroll card at its unpaid clock summary, not the
                        // timesheet card that headers open.
                        RFDataViewModelFactory.ShowCardDetailUIView(emp.Id, CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.UnpaidClockSummary);
                    }
                }

            }
        }
    }
}
