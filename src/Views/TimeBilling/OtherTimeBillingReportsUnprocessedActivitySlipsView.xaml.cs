/*
 * Runs the unprocessed activity slips report view: it totals hours and amounts in each group
 * footer, decides which slip cells are clickable, and routes clicks to the right window. A slip
 * cell opens that slip read-only, while employee group headers and footers open the employee card
 * on its general or payroll earnings page. Drill-down on a record reuses IsCellDrilldownEnable, so
 * the enabling rule and the click handling stay in step. The report's date range is filled from
 * the data view model only when both of its dates are set.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    public partial class OtherTimeBillingReportsUnprocessedActivitySlipsView : ReportView
    {
        /// <summary>
        /// Returns null when DataViewModel is absent or of another type, and SetBaseReportFields
        /// checks for that before use.
        /// </summary>
        private OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel TimeBillingDataViewModel
        {
            get { return DataViewModel as OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel; }
        }

        public OtherTimeBillingReportsUnprocessedActivitySlipsView()
        {
            InitializeComponent();

            // The footer handlers are attached after InitializeComponent, because the named footer
            // elements are created by it.
            GroupHoursFooter.Calc += GroupHoursFooter_Calc;
            GroupAmountFooter.Calc += GroupAmountFooter_Calc;
        }
        
        /// <summary>
        /// Sums Amount over the group's rows and passes the total to CurrencyConverter. With no
        /// group the total is 0. Cast throws InvalidCastException if any row is not an
        /// RFActivityLogBaseDataModel.
        /// </summary>
        private void GroupAmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? result = null;

            if (e.Group != null)
            {
                result = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Amount);
            }
            e.CalculationOutput = CurrencyConverter.Convert(result ?? 0);
        }

        private void GroupHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? result = null;

            if (e.Group != null)
            {
                // For example, a group with Hours of 1.5 and 2.25 sums to 3.75 before
                // DecimalConverter formats it.
                result = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Hours);
            }

            e.CalculationOutput = DecimalConverter.Convert(result ?? 0);
        }

        /// <summary>
        /// Returns true only for a recognised column whose value on the row is present. A row that
        /// is not an RFActivityLogBaseDataModel gives false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataRecord = dataModel as RFActivityLogBaseDataModel;

            if (dataRecord == null)
            {
                return false;
            }

            var islevelDrilldownEnabled = false;

            switch (columnName)
            {
                case "Date":
                case "PayrollCategory":
                case "SlipID":
                case "Hours":
                case "ChargeableAmount":
                case "JobDetails.JobNo":
                case "CustomerDetails.Name":
                case "Activity":
                case "Selected":
                    // Hours is clickable for any row, even one with zero hours. Date and
                    // ChargeableAmount are tested through their ToString text. The job and
                    // customer columns also need their detail objects to be non-null before the
                    // inner value is checked.
                    islevelDrilldownEnabled = (columnName == "Date" && !string.IsNullOrEmpty(dataRecord.Date.ToString()))
                        || (columnName == "PayrollCategory" && !string.IsNullOrEmpty(dataRecord.PayrollCategory))
                        || (columnName == "SlipID" && !string.IsNullOrEmpty(dataRecord.SlipID))
                        || (columnName == "Hours")
                        || (columnName == "ChargeableAmount" && !string.IsNullOrEmpty(dataRecord.ChargeableAmount.ToString()))
                        || (columnName == "CustomerDetails.Name" && dataRecord.CustomerDetails != null && !string.IsNullOrEmpty(Convert.ToString(dataRecord.CustomerDetails.Name)))
                        || (columnName == "Activity" && !string.IsNullOrEmpty(dataRecord.Activity))
                        || (columnName == "JobDetails.JobNo" && dataRecord.JobDetails != null && !string.IsNullOrEmpty(dataRecord.JobDetails.JobNo));
                    break;
            }

            return islevelDrilldownEnabled;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Record clicks always return inside this block, whether or not a window opened, so
            // they never reach the group handling below.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel dataModel;
                var propertyName = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out propertyName, out dataModel))
                {
                    return;
                }

                // Rechecks the cell with the same rule the grid used, then opens the slip by its
                // Id in read-only mode.
                if (IsCellDrilldownEnable(propertyName, dataModel))
                {
                    RFDataViewModelFactory.ShowUIWindow(
                        UIViewType.Edit_ActivitySlips,
                        typeof (IActivitySlip),
                        dataModel.Id,
                        EditMode.ReadOnly,
                        null);
                }
                return;
            }

            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                var sender = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).Sender as RFTextBlock;
                // Group header clicks act only on an RFTextBlock whose IsDrillDownEnabled is set,
                // so plain header text stays inert.
                if (sender == null || sender.IsDrillDownEnabled == false)
                {
                    return;
                }

                RFEmployeeSlipDetailParentDataModel employeeSlipDetailDataModel = null;
                if ((drillDownArgs as ReportGroupHeaderDrilldownEventArgs) != null && (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).GroupByItem is RFEmployeeSlipDetailParentDataModel)
                {
                    employeeSlipDetailDataModel = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).GroupByItem as RFEmployeeSlipDetailParentDataModel;
                    // The EmpHourlyRate header field leads to the employee's payroll earnings
                    // page. Any other enabled header field leads to the general card page.
                    if (sender.Name != "EmpHourlyRate")
                    {
                        RFDataViewModelFactory.ShowCardDetailUIView(employeeSlipDetailDataModel.Id, CardType.Employee, CardDetailType.General);
                    }
                    else
                    {
                        RFDataViewModelFactory.ShowCardDetailUIView(employeeSlipDetailDataModel.Id, CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.Earnings);
                    }
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter && drillDownArgs is ReportGroupFooterDrilldownEventArgs)
            {
                // A footer click opens payroll earnings for the group's employee, keyed by that
                // group item's Id.
                var employeeSlipDetailDataModel = (drillDownArgs as ReportGroupFooterDrilldownEventArgs).GroupByItem as RFEmployeeSlipDetailParentDataModel;
                RFDataViewModelFactory.ShowCardDetailUIView(employeeSlipDetailDataModel.Id, CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.Earnings);
            }
        }

        protected override void SetBaseReportFields()
        {
            if (TimeBillingDataViewModel != null)
            {
                // SetReportDateRangeField is called only when both StartDate and EndDate have
                // values, so an open-ended range sets no date range.
                if (TimeBillingDataViewModel.StartDate.HasValue)
                {
                    if (TimeBillingDataViewModel.EndDate.HasValue)
                    {
                        SetReportDateRangeField(TimeBillingDataViewModel.StartDate.Value, TimeBillingDataViewModel.EndDate.Value);
                    }
                }
            }
        }
    }
}
