/*
 * Drives a grouped report of employee activity slips: it groups the rows of the view model's
 * collection view under two fixed groups and at most one optional subtotal group, fills the group
 * and grand-total footer cells, and opens an editor when a data cell is drilled into. The
 * constructor attaches a handler to each footer cell's Calc event and parks the customer, activity
 * and job subtotal groups in a dictionary outside Groups. SetSubTotalGroup later adds back the one
 * named by SubtotalBy whenever the data context or the subtotal settings change. Footer handlers
 * decide from the filter's activity type and the group's parent model whether to show a value,
 * then call the recursive Sum, which walks nested groups and adds only the rows each field counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.UI.Model.Editors;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling {
    public partial class EmployeeSlipDetailView : ReportView {
        /// <summary>
        /// Holds the three optional subtotal groups keyed by SubtotalBy; they stay here while out
        /// of Groups, so SetSubTotalGroup can add one back without rebuilding it.
        /// </summary>
        private readonly Dictionary<SubtotalBy, ReportGroup> _subTotalGroups = new Dictionary<SubtotalBy, ReportGroup>();

        public EmployeeSlipDetailView() {
            InitializeComponent();
            // Calc handlers are attached once, after InitializeComponent has created the footer
            // cells; each shared handler serves several groups and tells them apart by the type of
            // e.Group.Name.
            ActivityGroupFooterCalc();
            CustomerGroupFooterCalc();
            EmployeeGroupFooterCalc();
            JobGroupFooterCalc();
            FooterGrandTotalCalc();

            // Each subtotal group is recorded and then taken out of Groups, so a new view shows
            // only the fixed groups until SetSubTotalGroup adds the selected one.
            _subTotalGroups.Add(SubtotalBy.Customer, customerSubTotalGroup);
            Groups.Remove(customerSubTotalGroup);
            _subTotalGroups.Add(SubtotalBy.Activity, activitySubTotalGroup);
            Groups.Remove(activitySubTotalGroup);
            _subTotalGroups.Add(SubtotalBy.Job, jobSubTotalGroup);
            Groups.Remove(jobSubTotalGroup);
        }

        /// <summary>
        /// Get the DataViewModel for EmployeeSlipDetailView
        /// </summary>
        protected EmployeeSlipDetailDataViewModel DataViewModel => (EmployeeSlipDetailDataViewModel)base.DataViewModel;

        /// <summary>
        /// Returns True if the data set contains Hourly Activity Type
        /// </summary>
        private bool IsHourly => ((EmployeeSlipFilterProperties)DataViewModel.FilterPropertyProvider).ActivityType == ActivityType.Hourly;

        /// <summary>
        /// Handle DataView Properties changes and update the groupings
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event Data.</param>
        protected override void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e) {

            // A null or empty tag names no property, so neither regrouping nor the style refresh
            // runs.
            if (string.IsNullOrEmpty(e.PropertyTag)) return;

            // Only these two tags can change which subtotal group applies; other tagged changes
            // keep the current grouping.
            if (e.PropertyTag == "SubtotalByGroup" || e.PropertyTag == "ShowSubtotal") {
                SetSubTotalGroup();
            } //end if


            // Styles are refreshed after every tagged change, even when the grouping stayed the
            // same.
            UpdateGroupStyles(false); // do not update decription font weight
        }

        /// <summary>
        /// Sets Teh Groupings when the viewd dataContext is changed
        /// </summary>
        /// <param name="e">Event Arguments.</param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e) {
            // Regrouping runs after the base handler, so a new data context always gets its group
            // descriptions and visible columns rebuilt from the current SubtotalBy value.
            base.OnViewDataContextChanged(e);
            SetSubTotalGroup();
            UpdateGroupStyles(false); // do not update description font weight
        }

        /// <summary>
        /// Rebuilds the grouping of DataCollectionView from scratch, with the two fixed groups
        /// first and then at most one subtotal group. It then collapses whichever Activity,
        /// Customer or Job column the subtotal group already covers. It needs at least two groups
        /// left in Groups after construction, and view properties of type
        /// TimeBillingDataViewProperties, because the cast throws otherwise.
        /// </summary>
        private void SetSubTotalGroup() {
            DataViewModel.DataCollectionView.GroupDescriptions.Clear();
            // Groups[0] and Groups[1] are read before the subtotal groups are removed; a subtotal
            // group is only ever appended with Add, so these first two slots hold the fixed
            // groups. The order of these Adds is the nesting order of the grouping.
            DataViewModel.DataCollectionView.GroupDescriptions.Add(Groups[0]);
            DataViewModel.DataCollectionView.GroupDescriptions.Add(Groups[1]);

            // Removing all three first keeps repeated calls from leaving an earlier selection in
            // Groups.
            _subTotalGroups.Values.ForEach(group => Groups.Remove(group));

            SubtotalBy subtotalBy = ((TimeBillingDataViewProperties)DataViewModel.DataViewProperties).SubtotalBy;
            // FirstOrDefault on the dictionary yields a default KeyValuePair when no key matches,
            // and its Value is null. So any SubtotalBy value other than Customer, Activity or Job
            // adds no subtotal group.
            ReportGroup groupingToAdd = _subTotalGroups.FirstOrDefault(group => @group.Key == subtotalBy).Value;
            if (groupingToAdd != null) {
                Groups.Add(groupingToAdd);
                // Styles are refreshed once the group is back in Groups so it picks them up;
                // description font weight is left alone, as in the other calls.
                UpdateGroupStyles(false); //do not update description font weight
                // Added last, the subtotal group becomes the innermost grouping level under the
                // two fixed groups.
                DataViewModel.DataCollectionView.GroupDescriptions.Add(groupingToAdd);
            }

            // The column already shown by the subtotal group is collapsed and its header cleared;
            // e.g. SubtotalBy.Job hides Job No. and shows Customer and Activity. The default
            // branch, reached when no subtotal group applies, shows all three.
            switch (subtotalBy) {
                case SubtotalBy.Activity:
                    ActivityColumn.Header = string.Empty;
                    ActivityColumn.Visibility = Visibility.Collapsed;
                    CustColumn.Header = "Customer";
                    CustColumn.Visibility = Visibility.Visible;
                    JobColumn.Header = "Job No.";
                    JobColumn.Visibility = Visibility.Visible;
                    break;
                case SubtotalBy.Customer:
                    CustColumn.Header = string.Empty;
                    CustColumn.Visibility = Visibility.Collapsed;
                    ActivityColumn.Header = "Activity";
                    ActivityColumn.Visibility = Visibility.Visible;
                    JobColumn.Header = "Job No.";
                    JobColumn.Visibility = Visibility.Visible;
                    break;
                case SubtotalBy.Job:
                    JobColumn.Header = string.Empty;
                    JobColumn.Visibility = Visibility.Collapsed;
                    CustColumn.Header = "Customer";
                    CustColumn.Visibility = Visibility.Visible;
                    ActivityColumn.Header = "Activity";
                    ActivityColumn.Visibility = Visibility.Visible;
                    break;
                default:
                    JobColumn.Header = "Job No.";
                    JobColumn.Visibility = Visibility.Visible;
                    CustColumn.Header = "Customer";
                    CustColumn.Visibility = Visibility.Visible;
                    ActivityColumn.Header = "Activity";
                    ActivityColumn.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// To check whether the current cell popup drilldown should be enabled or not
        /// </summary>
        /// <param name="columnName">column Name</param>
        /// <param name="dataModel">current cells data model</param>
        /// <returns>true/false</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel) {
            // Only activity log rows can drill down; any other model, null included, returns false
            // before the helper is asked.
            RFActivityLogBaseDataModel data = dataModel as RFActivityLogBaseDataModel;
            if (data == null) return false;
            return (TimeBillingHelper.CheckCellDrilldownEnable(columnName, data));
        }

        /// <summary>
        /// Drilldown functionality when click on the cell.
        /// </summary>
        /// <param name="drillDownArgs">events args</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs) {

            // Only data-record drilldowns carrying record-level event args are handled; any other
            // drilldown type, or a DataRecord type with other args, is ignored.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs)) return;

            RFActivityLogBaseDataModel objectDataModel;
            string fieldName;
            // GetDrilldownCellDetails supplies the clicked column name and row model, and nothing
            // opens when it fails. The enable check is applied again here, so a cell the helper
            // rejects never opens an editor.
            if (!GetDrilldownCellDetails(drillDownArgs, out fieldName, out objectDataModel)) return;
            if (!IsCellDrilldownEnable(fieldName, objectDataModel)) return;

            // The two paycheque columns open the payroll wages editor for the row's
            // BusinessEventId. Every other enabled column opens the activity slip editor for
            // ActivitySlipRecordId; both editors open in update mode.
            if (fieldName == "Paychequedate" || fieldName == "PaychequeNo") {
                RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollWagesEditor, typeof(IEmployeePaymentEvent), objectDataModel.BusinessEventId , EditMode.Update, null);
            } else {
                RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlipEditor, typeof(IActivitySlip), objectDataModel.ActivitySlipRecordId, EditMode.Update, null);
            } // end if
        }

        /// <summary>
        /// Get the date range and insert it into the Report Date Range field
        /// </summary>
        protected override void SetBaseReportFields() {

            // The date range field is set only when a view model exists and both StartDate and
            // EndDate have values; otherwise it is left unchanged.
            if (DataViewModel != null) {

                if (DataViewModel.StartDate != null) {
                    if (DataViewModel.EndDate != null) {
                        SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                    }
                }
            }   
        }

        #region Grand Total
        /// <summary>
        /// Units and the four count cells (BillableNo, AdjustNo, BilledNo, BalanceNo) use
        /// grand-only handlers that leave the cell unset unless the filter is hourly. The other
        /// grand cells share the group footer handlers. No total-text handler is attached for the
        /// grand total.
        /// </summary>
        private void FooterGrandTotalCalc() {
            footerGrandUnits.Calc += footerGrandUnits_Calc;
            footerGrandBillableNo.Calc += footerGrandBillableNo_Calc;
            footerGrandBillableAmt.Calc += BillableAmtFooter_Calc;
            footerGrandBilledAmt.Calc += BilledAmtFooter_Calc;
            footerGrandBalanceAmt.Calc += BalanceAmtFooter_Calc;
            footerGrandAmount.Calc += AmountFooter_Calc;
            footerGrandAdjustNo.Calc += footerGrandAdjustNo_Calc;
            footerGrandAdjustAmt.Calc += AdjustAmtFooter_Calc;
            footerGrandBilledNo.Calc += footerGrandBilledNo_Calc;
            footerGrandBalanceNo.Calc += footerGrandBalanceNo_Calc;
            footerGrandEstCost.Calc += EstCostFooter_Calc;
            footerGrandEstProfit.Calc += EstProfitFooter_Calc;
            footerGrandDaysOpen.Calc += DaysOpenFooter_Calc;
            footerGrandHours.Calc += HoursFooter_Calc;
            footerGrandAdjustHours.Calc += AdjustHoursFooter_Calc;
            footerGrandBilledHours.Calc += BilledHoursFooter_Calc;
            footerGrandBalanceHours.Calc += BalanceHoursFooter_Calc;
        }
        #endregion Grand Total

        #region Job Group
        /// <summary>
        /// The total text names the job; every other cell shares the handlers also used by the
        /// employee, customer and activity group footers.
        /// </summary>
        private void JobGroupFooterCalc() {
            JobGroupTotalTextFooter.Calc += JobTotalTextFooter_Calc;
            JobGroupUnitsFooter.Calc += UnitsFooter_Calc;
            JobGroupBillableNoFooter.Calc += BillableNoFooter_Calc;
            JobGroupBillableAmtFooter.Calc += BillableAmtFooter_Calc;
            JobGroupBilledAmtFooter.Calc += BilledAmtFooter_Calc;
            JobGroupBalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            JobGroupAmountFooter.Calc += AmountFooter_Calc;
            JobGroupAdjustNoFooter.Calc += AdjustNoFooter_Calc;
            JobGroupAdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            JobGroupBilledNoFooter.Calc += BilledNoFooter_Calc;
            JobGroupBalanceNoFooter.Calc += BalanceNoFooter_Calc;
            JobGroupEstCostFooter.Calc += EstCostFooter_Calc;
            JobGroupEstProfitFooter.Calc += EstProfitFooter_Calc;
            JobGroupDaysOpenFooter.Calc += DaysOpenFooter_Calc;
            JobGroupHoursFooter.Calc += HoursFooter_Calc;
            JobGroupAdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            JobGroupBilledHoursFooter.Calc += BilledHoursFooter_Calc;
            JobGroupBalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }
        #endregion Job Group

        #region Employee Group
        /// <summary>
        /// Wired like the other group footers, with the employee name as total text.
        /// </summary>
        private void EmployeeGroupFooterCalc() {
            EmpGroupTotalTextFooter.Calc += EmpTotalTextFooter_Calc;
            EmpGroupUnitsFooter.Calc += UnitsFooter_Calc;
            EmpGroupBillableNoFooter.Calc += BillableNoFooter_Calc;
            EmpGroupBillableAmtFooter.Calc += BillableAmtFooter_Calc;
            EmpGroupBilledAmtFooter.Calc += BilledAmtFooter_Calc;
            EmpGroupBalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            EmpGroupAmountFooter.Calc += AmountFooter_Calc;
            EmpGroupAdjustNoFooter.Calc += AdjustNoFooter_Calc;
            EmpGroupAdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            EmpGroupBilledNoFooter.Calc += BilledNoFooter_Calc;
            EmpGroupBalanceNoFooter.Calc += BalanceNoFooter_Calc;
            EmpGroupEstCostFooter.Calc += EstCostFooter_Calc;
            EmpGroupEstProfitFooter.Calc += EstProfitFooter_Calc;
            EmpGroupDaysOpenFooter.Calc += DaysOpenFooter_Calc;
            EmpGroupHoursFooter.Calc += HoursFooter_Calc;
            EmpGroupAdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            EmpGroupBilledHoursFooter.Calc += BilledHoursFooter_Calc;
            EmpGroupBalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }
        #endregion Employee Group

        #region Customer Group
        /// <summary>
        /// Wired like the other group footers, with the customer name as total text.
        /// </summary>
        private void CustomerGroupFooterCalc() {
            CustGroupTotalTextFooter.Calc += CustTotalTextFooter_Calc;
            CustGroupUnitsFooter.Calc += UnitsFooter_Calc;
            CustGroupBillableNoFooter.Calc += BillableNoFooter_Calc;
            CustGroupBillableAmtFooter.Calc += BillableAmtFooter_Calc;
            CustGroupBilledAmtFooter.Calc += BilledAmtFooter_Calc;
            CustGroupBalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            CustGroupAmountFooter.Calc += AmountFooter_Calc;
            CustGroupAdjustNoFooter.Calc += AdjustNoFooter_Calc;
            CustGroupAdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            CustGroupBilledNoFooter.Calc += BilledNoFooter_Calc;
            CustGroupBalanceNoFooter.Calc += BalanceNoFooter_Calc;
            CustGroupEstCostFooter.Calc += EstCostFooter_Calc;
            CustGroupEstProfitFooter.Calc += EstProfitFooter_Calc;
            CustGroupDaysOpenFooter.Calc += DaysOpenFooter_Calc;
            CustGroupHoursFooter.Calc += HoursFooter_Calc;
            CustGroupAdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            CustGroupBilledHoursFooter.Calc += BilledHoursFooter_Calc;
            CustGroupBalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }
        #endregion Customer Group

        #region activity group
        /// <summary>
        /// An activity parent model as group name is what turns on the ActivityStatus and
        /// ActivityType checks inside the shared handlers.
        /// </summary>
        private void ActivityGroupFooterCalc() {
            ActivityGroupTotalTextFooter.Calc += TotalTextFooter_Calc;
            ActivityGroupUnitsFooter.Calc += UnitsFooter_Calc;
            ActivityGroupBillableNoFooter.Calc += BillableNoFooter_Calc;
            ActivityGroupBillableAmtFooter.Calc += BillableAmtFooter_Calc;
            ActivityGroupBilledAmtFooter.Calc += BilledAmtFooter_Calc;
            ActivityGroupBalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            ActivityGroupAmountFooter.Calc += AmountFooter_Calc;
            ActivityGroupAdjustNoFooter.Calc += AdjustNoFooter_Calc;
            ActivityGroupAdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            ActivityGroupBilledNoFooter.Calc += BilledNoFooter_Calc;
            ActivityGroupBalanceNoFooter.Calc += BalanceNoFooter_Calc;
            ActivityGroupEstCostFooter.Calc += EstCostFooter_Calc;
            ActivityGroupEstProfitFooter.Calc += EstProfitFooter_Calc;
            ActivityGroupDaysOpenFooter.Calc += DaysOpenFooter_Calc;
            ActivityGroupHoursFooter.Calc += HoursFooter_Calc;
            ActivityGroupAdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            ActivityGroupBilledHoursFooter.Calc += BilledHoursFooter_Calc;
            ActivityGroupBalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }
        #endregion activity group

        /// <summary>
        /// Writes the job label, e.g. JobNo J100 gives "J100 Total:"; a group whose Name is not a
        /// job parent model gets no text.
        /// </summary>
        private static void JobTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || !(e.Group.Name is RFJobSlipDetailParentDataModel)) return;
            RFJobSlipDetailParentDataModel jobName = e.Group.Name as RFJobSlipDetailParentDataModel;
            e.CalculationOutput = string.Format("{0} Total:", jobName.JobNo);
        }

        /// <summary>
        /// Labels the group with EmpName followed by " Total:"; groups of any other kind are
        /// skipped.
        /// </summary>
        private static void EmpTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || !(e.Group.Name is RFEmployeeSlipDetailParentDataModel)) return;
            RFEmployeeSlipDetailParentDataModel empName = e.Group.Name as RFEmployeeSlipDetailParentDataModel;
            e.CalculationOutput = string.Format("{0} Total:", empName.EmpName);

        }

        /// <summary>
        /// Labels the group with CustomerName followed by " Total:"; groups of any other kind are
        /// skipped.
        /// </summary>
        private static void CustTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || !(e.Group.Name is RFCustomerSlipDetailParentDataModel)) return;
            RFCustomerSlipDetailParentDataModel custName = e.Group.Name as RFCustomerSlipDetailParentDataModel;
            e.CalculationOutput = string.Format("{0} Total:", custName.CustomerName);
        }

        /// <summary>
        /// Labels an activity group with its Activity value followed by " Total:"; other groups are
        /// skipped.
        /// </summary>
        private static void TotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || !(e.Group.Name is RFActivitySlipDetailParentDataModel)) return;
            RFActivitySlipDetailParentDataModel activityType = e.Group.Name as RFActivitySlipDetailParentDataModel;
            e.CalculationOutput = string.Format("{0} Total:", activityType.Activity);
        }

        /// <summary>
        /// Units are summed over every row regardless of status. The cell is filled only when the
        /// filter is hourly or the group is an activity group, and otherwise stays unset.
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (IsHourly || e.Group.Name is RFActivitySlipDetailParentDataModel) {
                decimal value = Sum(e.Group, "Units");
                e.CalculationOutput = DecimalConverter.Convert(value);
            }
        }

        /// <summary>
        /// Count cells use the same gate as Units. An activity group whose parent ActivityStatus is
        /// false shows the not-available text instead of a sum.
        /// </summary>
        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (IsHourly || e.Group.Name is RFActivitySlipDetailParentDataModel) {
                // This is the parent model's flag; the per-row Invoiced check is applied
                // separately inside Sum.
                if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                } else {
                    decimal value = Sum(e.Group, "BillableNo");
                    e.CalculationOutput = DecimalConverter.Convert(value);
                }
            }

        }

        /// <summary>
        /// Amount cells have no hourly gate. An activity group with ActivityStatus false shows not
        /// available, and any other group shows the sum of invoiced rows in the current culture's
        /// currency format.
        /// </summary>
        private static void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "BillableAmount");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// Same rule as the billable amount, applied to BilledAmount.
        /// </summary>
        private static void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "BilledAmount");
                e.CalculationOutput = value.ToString("c");
            }

        }

        /// <summary>
        /// Same rule as the billable amount, applied to BalanceAmount.
        /// </summary>
        private static void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "BalanceAmount");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// Same rule as the billable amount, applied to Amount.
        /// </summary>
        private static void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "Amount");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// AdjustNo uses the same hourly-or-activity gate and ActivityStatus check as BillableNo.
        /// </summary>
        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (IsHourly || e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                } else {
                    decimal value = Sum(e.Group, "AdjustNo");
                    e.CalculationOutput = DecimalConverter.Convert(value);
                }
            }
        }

        /// <summary>
        /// The field key is "AdjustAmt", which Sum maps to each row's AdjustAmount.
        /// </summary>
        private static void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "AdjustAmt");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// BilledNo follows the BillableNo rules.
        /// </summary>
        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (IsHourly || e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                } else {
                    decimal value = Sum(e.Group, "BilledNo");
                    e.CalculationOutput = DecimalConverter.Convert(value);
                }
            }
        }

        /// <summary>
        /// BalanceNo follows the BillableNo rules.
        /// </summary>
        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (IsHourly || e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                } else {
                    decimal value = Sum(e.Group, "BalanceNo");
                    e.CalculationOutput = DecimalConverter.Convert(value);
                }
            }
        }

        /// <summary>
        /// Estimated cost is gated on the activity parent's ActivityType flag instead of
        /// ActivityStatus. Sum adds only hourly rows, so in other groups non-hourly rows add zero.
        /// </summary>
        private static void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "EstCost");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// Same ActivityType gate as estimated cost, applied to EstProfit.
        /// </summary>
        private static void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "EstProfit");
                e.CalculationOutput = value.ToString("c");
            }
        }

        /// <summary>
        /// Days open has no status or type gate; rows with no DaysOpen value add zero.
        /// </summary>
        private static void DaysOpenFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal value = Sum(e.Group, "DaysOpen");
            // The custom format has no zero placeholder, so 1234.5 shows as "1,234.5" while a
            // total of 0 shows as an empty string.
            e.CalculationOutput = value.ToString("#,###.##");
        }

        /// <summary>
        /// Hours use the ActivityType gate; Sum counts hours only from hourly rows, invoiced or
        /// not.
        /// </summary>
        private static void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            } else {
                decimal value = Sum(e.Group, "Hours");
                e.CalculationOutput = DecimalConverter.Convert(value);
            }
        }

        /// <summary>
        /// An activity group needs both ActivityStatus and ActivityType true, or it shows not
        /// available and returns. Other groups sum only rows that are both hourly and invoiced.
        /// </summary>
        private static void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus || !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                    return;
                }
            }
            decimal value = Sum(e.Group, "AdjustHours");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Same gating as AdjustHoursFooter_Calc, applied to BilledHours.
        /// </summary>
        private static void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus || !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                    return;
                }
            }
            decimal value = Sum(e.Group, "BilledHours");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Same gating as AdjustHoursFooter_Calc, applied to BalanceHours.
        /// </summary>
        private static void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            if (e.Group.Name is RFActivitySlipDetailParentDataModel) {
                if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus || !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) {
                    e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                    return;
                }
            }
            decimal value = Sum(e.Group, "BalanceHours");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        #region Grand Total Calc
        /// <summary>
        /// Grand units appear only for an hourly filter; unlike UnitsFooter_Calc there is no
        /// activity-group exception, so otherwise the cell stays unset.
        /// </summary>
        private void footerGrandUnits_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly) return;
            decimal value = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Grand billable count appears only for an hourly filter and sums invoiced rows.
        /// </summary>
        private void footerGrandBillableNo_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly) return;
            decimal value = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Grand adjust count appears only for an hourly filter and sums invoiced rows.
        /// </summary>
        private void footerGrandAdjustNo_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly) return;
            decimal value = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Grand billed count appears only for an hourly filter and sums invoiced rows.
        /// </summary>
        private void footerGrandBilledNo_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly) return;
            decimal value = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }

        /// <summary>
        /// Grand balance count appears only for an hourly filter and sums invoiced rows.
        /// </summary>
        private void footerGrandBalanceNo_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly) return;
            decimal value = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(value);
        }
        #endregion Grand Total Calc

        /// <summary>
        /// Adds one field over a group and all its subgroups. Nested CollectionViewGroups are
        /// summed recursively, and rows of type RFActivityLogBaseDataModel contribute by per-field
        /// rules. Other items add nothing, and an unrecognised field name yields zero.
        /// </summary>
        private static decimal Sum(CollectionViewGroup group, string fieldName) {
            // A null or empty group sums to zero; this also ends the recursion on empty subgroups.
            if (group == null || group.Items.Count == 0) return decimal.Zero;

            decimal result = decimal.Zero;
            foreach (object dataModel in group.Items) {
                // Outer groups hold inner groups rather than rows, so recursion reaches the rows
                // at every depth and the totals of all inner groups add up into the outer one.
                if (dataModel is CollectionViewGroup) {
                    result += Sum(dataModel as CollectionViewGroup, fieldName);
                } else if (dataModel is RFActivityLogBaseDataModel) {
                    var data = dataModel as RFActivityLogBaseDataModel;
                    // Both flags come from each row, not from the group: hourly means
                    // ActivityType.Hourly, and the status flag is true only for
                    // ActivityStatus.Invoiced.
                    bool isActiviteTypeHaurly = data.ActivityType == ActivityType.Hourly;
                    bool activityStatus = data.ActivityStatus == ActivityStatus.Invoiced;
                    // Units are added for every row, while counts and amounts come only from
                    // invoiced rows; e.g. an invoiced row with BillableNo 3 and an uninvoiced row
                    // with 4 give 3.
                    if (fieldName == "Units") {
                        result += data.Units;
                    } else if (fieldName == "BillableNo") {
                        result += activityStatus ? data.BillableNo : decimal.Zero;
                    } else if (fieldName == "BillableAmount") {
                        // Each amount goes through To2Dp per row before it is added, so the total
                        // is a sum of already-rounded row values, not a rounding of the raw sum.
                        result += activityStatus ? (data.BillableAmount).To2Dp() : decimal.Zero;
                    } else if (fieldName == "BilledAmount") {
                        result += activityStatus ? (data.BilledAmount).To2Dp() : decimal.Zero;
                    } else if (fieldName == "BalanceAmount") {
                        result += activityStatus ? (data.BalanceAmount).To2Dp() : decimal.Zero;
                    } else if (fieldName == "Amount") {
                        result += activityStatus ? (data.Amount).To2Dp() : decimal.Zero;
                    } else if (fieldName == "AdjustNo") {
                        result += activityStatus ? data.AdjustNo : decimal.Zero;
                    } else if (fieldName == "AdjustAmt") {
                        result += activityStatus ? (data.AdjustAmount).To2Dp() : decimal.Zero;
                    } else if (fieldName == "BilledNo") {
                        result += activityStatus ? data.BilledNo : decimal.Zero;
                    } else if (fieldName == "BalanceNo") {
                        result += activityStatus ? data.BalanceNo : decimal.Zero;
                    } else if (fieldName == "Hours") {
                        // Hours count hourly rows of any status; e.g. an hourly row with 2.5 and a
                        // non-hourly row with 1 give 2.5. Adjust, billed and balance hours also
                        // require the row to be invoiced.
                        result += isActiviteTypeHaurly ? data.Hours : decimal.Zero;
                    } else if (fieldName == "AdjustHours") {
                        result += isActiviteTypeHaurly && activityStatus ? data.AdjustHours : decimal.Zero;
                    } else if (fieldName == "BilledHours") {
                        result += isActiviteTypeHaurly && activityStatus ? data.BilledHours : decimal.Zero;
                    } else if (fieldName == "BalanceHours") {
                        result += isActiviteTypeHaurly && activityStatus ? data.BalanceHours : decimal.Zero;
                    } else if (fieldName == "EstCost") {
                        // Estimated cost and profit come only from hourly rows, each rounded per
                        // row like the amounts.
                        result += isActiviteTypeHaurly ? (data.EstCost).To2Dp() : decimal.Zero;
                    } else if (fieldName == "EstProfit") {
                        result += isActiviteTypeHaurly ? (data.EstProfit).To2Dp() : decimal.Zero;
                    } else if (fieldName == "DaysOpen") {
                        // A null DaysOpen adds zero.
                        result += data.DaysOpen != null ? data.DaysOpen.Value : 0;
                    }
                }
            }
            return result;
        }
    }
}
