/*
 * Drives a WPF job slip detail report. It wires per-column footer totals for the grand total, job,
 * employee, customer and activity groups, and it rebuilds the grouping whenever the chosen
 * subtotal changes. The constructor attaches each footer's Calc handler. It also pulls the
 * customer, employee and activity subtotal groups out of Groups into a lookup, so
 * SetSubtotalGrouping can add back just the one the view model asks for, both to Groups and to the
 * collection view's GroupDescriptions. Each footer handler asks the recursive Sum for one field of
 * the group's activity log rows and formats the result. A clicked row can open its activity slip,
 * and the report date range is filled from the view model's start and end dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    public partial class JobSlipDetailView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
    {
        #region Local variable/declaration

        #endregion

        #region properties

        /// <summary>
        /// Yields null when DataViewModel is unset or is of another type, because the cast uses as
        /// rather than a hard cast.
        /// </summary>
        private JobSlipDetailDataViewModel TimeBillingDataViewModel
        {
            get { return this.DataViewModel as JobSlipDetailDataViewModel; }
        }

        /// <summary>
        /// Maps each optional subtotal choice to its group. It is filled once in the constructor
        /// with Customer, Employee and Activity entries only; Job has no entry, so choosing it adds
        /// no extra group.
        /// </summary>
        private Dictionary<SubtotalBy, ReportGroup> _subTotalGroups = new Dictionary<SubtotalBy, ReportGroup>();

        #endregion

        #region constructors

        /// <summary>
        /// The footer wiring must follow InitializeComponent, because the footer controls it
        /// subscribes to are created by that call.
        /// </summary>
        public JobSlipDetailView()
        {
            InitializeComponent();

            ActivityGroupFooterCalc();
            CustomerGroupFooterCalc();
            EmployeeGroupFooterCalc();
            JobGroupFooterCalc();           
            FooterGrandTotalCalc();
            

            // The three subtotal groups are recorded and then taken out of Groups at once, so none
            // of them shows until SetSubtotalGrouping adds back the selected one.
            _subTotalGroups.Add(SubtotalBy.Customer, customerSubTotalGroup);
            Groups.Remove(customerSubTotalGroup);

            _subTotalGroups.Add(SubtotalBy.Employee, employeeSubTotalGroup);
            Groups.Remove(employeeSubTotalGroup);

            _subTotalGroups.Add(SubtotalBy.Activity, activitySubTotalGroup);
            Groups.Remove(activitySubTotalGroup);
        }

        /// <summary>
        /// The base handler runs first so the new data context is in place before the grouping is
        /// rebuilt from SubtotalByGroup and the group styles are refreshed.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            SetSubtotalGrouping(TimeBillingDataViewModel.SubtotalByGroup);
            UpdateGroupStyles();
        }

        protected override void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e)
        {

            // Changes with no property tag are ignored entirely. Any tagged change refreshes the
            // group styles, but only the SubtotalByGroup tag rebuilds the grouping.
            if (string.IsNullOrEmpty(e.PropertyTag) == false)
            {
                bool value = false;
                if (e.NewValue != null)
                {
                    bool.TryParse(e.NewValue.ToString(), out value);
                }

                if (e.PropertyTag == "SubtotalByGroup")
                {
                    SetSubtotalGrouping(TimeBillingDataViewModel.SubtotalByGroup);
                }
                UpdateGroupStyles();
            }
        }

        private void SetSubtotalGrouping(SubtotalBy subtotalBy)
        {
            // Falls back to ActivityType.Job when the primary filter ribbon is not a
            // JobSlipFilterRibbonView, including when it is null. The count footers below then
            // behave as for non-staff data.
            JobSlipFilterRibbonView filter = TimeBillingDataViewModel.PrimaryFiltersRibbonView as JobSlipFilterRibbonView;
            ActivityType type = (filter != null) ? filter.SelectedType : ActivityType.Job;

            // GroupDescriptions is cleared and refilled in a fixed order: the grand total first,
            // the job slip detail second, then at most one subtotal group. In a WPF collection
            // view each later description groups inside the one before it, so changing this order
            // changes the nesting.
            TimeBillingDataViewModel.DataCollectionView.GroupDescriptions.Clear();
            TimeBillingDataViewModel.DataCollectionView.GroupDescriptions.Add(this.GrandTotalFooter);
            TimeBillingDataViewModel.DataCollectionView.GroupDescriptions.Add(this.JobSlipDetailGroup);

            // Every stored subtotal group is removed from Groups and only the matching one is
            // added back, so repeated calls never leave two subtotal groups showing. For
            // SubtotalBy.Job nothing matches and no subtotal group is added.
            foreach (KeyValuePair<SubtotalBy, ReportGroup> item in _subTotalGroups)
            {
                Groups.Remove(item.Value);
                if (item.Key == subtotalBy)
                {
                    Groups.Add(item.Value);
                    TimeBillingDataViewModel.DataCollectionView.GroupDescriptions.Add(item.Value);
                }
            }

            // An empty header marks a column that the previous call hid, and such a column is made
            // visible again. A column that still has a header keeps whatever visibility it had.
            // The headers are then reset, so the switch below starts with all three labelled.
            ActivityColumn.Visibility = ((string)ActivityColumn.Header != string.Empty) ? 
                ActivityColumn.Visibility: Visibility.Visible;
            EmpColumn.Visibility = ((string)EmpColumn.Header != string.Empty) ?
                EmpColumn.Visibility : Visibility.Visible;
            CustColumn.Visibility = ((string)CustColumn.Header != string.Empty) ?
                CustColumn.Visibility : Visibility.Visible;
            ActivityColumn.Header = "Activity";
            EmpColumn.Header = "Employee";
            CustColumn.Header = "Customer";

            // Collapses the column that would repeat the grouped value and blanks its header as
            // the marker for the next call. For example, switching from Customer to Employee first
            // restores the customer column, then collapses the employee one. Job grouping and the
            // default case hide the customer column.
            switch (subtotalBy)
            {
                case SubtotalBy.Activity:
                    ActivityColumn.Header = string.Empty;
                    ActivityColumn.Visibility = Visibility.Collapsed;

                    // For non-staff data the count footers are set to Hidden rather than
                    // Collapsed, so they keep their space in the footer row. Here the job
                    // adjustment count shows only for staff activity, while the billed and balance
                    // counts always show.
                    JobGroupAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
                    JobGroupBilledNoFooter.Visibility = Visibility.Visible;
                    JobGroupBalanceNoFooter.Visibility = Visibility.Visible;
                    break;

                case SubtotalBy.Customer:
                    CustColumn.Header = string.Empty;
                    CustColumn.Visibility = Visibility.Collapsed;
                    // Under customer grouping, the customer footer counts show only for staff
                    // activity. The job footer follows the same rule as the activity case.
                    CustGroupAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible: Visibility.Hidden;
                    CustGroupBilledNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible: Visibility.Hidden;
                    CustGroupBalanceNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible: Visibility.Hidden;
                    JobGroupAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
                    JobGroupBilledNoFooter.Visibility = Visibility.Visible;
                    JobGroupBalanceNoFooter.Visibility = Visibility.Visible;
                    break;

                case SubtotalBy.Employee:                    
                    EmpColumn.Header = string.Empty;
                    EmpColumn.Visibility = Visibility.Collapsed;
                               
                    // Employee footer counts follow the same staff-only rule as the customer ones.
                    EmpGroupAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
                    EmpGroupBilledNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
                    EmpGroupBalanceNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;                    
                    JobGroupAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
                    JobGroupBilledNoFooter.Visibility = Visibility.Visible;
                    JobGroupBalanceNoFooter.Visibility = Visibility.Visible;
                    break;

                case SubtotalBy.Job:
                default:
                    CustColumn.Header = string.Empty;
                    CustColumn.Visibility = Visibility.Collapsed;

                    // Under job grouping all three job footer counts show, whatever the activity
                    // type.
                    JobGroupAdjustNoFooter.Visibility = Visibility.Visible;
                    JobGroupBilledNoFooter.Visibility = Visibility.Visible;
                    JobGroupBalanceNoFooter.Visibility = Visibility.Visible;
                    break;
            }

            // The grand total count footers follow the activity type in the same way, whatever the
            // subtotal choice.
            footerGrandAdjustNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
            footerGrandBilledNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
            footerGrandBalanceNoFooter.Visibility = type == ActivityType.StaffActivity ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion

        #region methods

        //footer grand total 
        private void FooterGrandTotalCalc()
        {           
            // Grand total cells share their handlers with the group footers. Each handler sums
            // over whichever group it is given, so one handler serves every level.
            footerGrandBillableAmt.Calc += this.BillableAmtFooter_Calc;
            footerGrandBilledAmt.Calc += this.BilledAmtFooter_Calc;
            footerGrandBalanceAmt.Calc += this.BalanceAmtFooter_Calc;
            footerGrandAmount.Calc += this.AmountFooter_Calc;
            footerGrandAdjustNoFooter.Calc += this.AdjustNoFooter_Calc;
            footerGrandAdjustAmt.Calc += this.AdjustAmtFooter_Calc;
            footerGrandBilledNoFooter.Calc += this.BilledNoFooter_Calc;
            footerGrandBalanceNoFooter.Calc += this.BalanceNoFooter_Calc;
            footerGrandEstCost.Calc += this.EstCostFooter_Calc;
            footerGrandEstProfit.Calc += this.EstProfitFooter_Calc;
            footerGrandDaysOpen.Calc += this.DaysOpenFooter_Calc;
            footerGrandHours.Calc += this.HoursFooter_Calc;
            footerGrandAdjustHours.Calc += this.AdjustHoursFooter_Calc;
            footerGrandBilledHours.Calc += this.BilledHoursFooter_Calc;
            footerGrandBalanceHours.Calc += this.BalanceHoursFooter_Calc;      
        }

        //Footer jobSlip details 
        private void JobGroupFooterCalc()
        {
            // Among the handlers shared with the other group footers, only the title handler is
            // specific to this level; it names the job number.
            JobGroupTotalTextFooter.Calc += this.JobTotalTextFooter_Calc;
            JobGroupBillableAmtFooter.Calc += this.BillableAmtFooter_Calc;
            JobGroupBilledAmtFooter.Calc += this.BilledAmtFooter_Calc;
            JobGroupBalanceAmtFooter.Calc += this.BalanceAmtFooter_Calc;
            JobGroupAmountFooter.Calc += this.AmountFooter_Calc;
            JobGroupAdjustNoFooter.Calc += this.AdjustNoFooter_Calc;
            JobGroupAdjustAmtFooter.Calc += this.AdjustAmtFooter_Calc;
            JobGroupBilledNoFooter.Calc += this.BilledNoFooter_Calc;
            JobGroupBalanceNoFooter.Calc += this.BalanceNoFooter_Calc;
            JobGroupEstCostFooter.Calc += this.EstCostFooter_Calc;
            JobGroupEstProfitFooter.Calc += this.EstProfitFooter_Calc;
            JobGroupDaysOpenFooter.Calc += this.DaysOpenFooter_Calc;
            JobGroupHoursFooter.Calc += this.HoursFooter_Calc;
            JobGroupAdjustHoursFooter.Calc += this.AdjustHoursFooter_Calc;
            JobGroupBilledHoursFooter.Calc += this.BilledHoursFooter_Calc;
            JobGroupBalanceHoursFooter.Calc += this.BalanceHoursFooter_Calc;         
        }

        //Footer employee detail
        private void EmployeeGroupFooterCalc()
        {
            // Same set as the job footer, with a title naming the employee.
            EmpGroupTotalTextFooter.Calc += this.EmpTotalTextFooter_Calc;
            EmpGroupBillableAmtFooter.Calc += this.BillableAmtFooter_Calc;
            EmpGroupBilledAmtFooter.Calc += this.BilledAmtFooter_Calc;
            EmpGroupBalanceAmtFooter.Calc += this.BalanceAmtFooter_Calc;
            EmpGroupAmountFooter.Calc += this.AmountFooter_Calc;
            EmpGroupAdjustNoFooter.Calc += this.AdjustNoFooter_Calc;
            EmpGroupAdjustAmtFooter.Calc += this.AdjustAmtFooter_Calc;
            EmpGroupBilledNoFooter.Calc += this.BilledNoFooter_Calc;
            EmpGroupBalanceNoFooter.Calc += this.BalanceNoFooter_Calc;
            EmpGroupEstCostFooter.Calc += this.EstCostFooter_Calc;
            EmpGroupEstProfitFooter.Calc += this.EstProfitFooter_Calc;
            EmpGroupDaysOpenFooter.Calc += this.DaysOpenFooter_Calc;
            EmpGroupHoursFooter.Calc += this.HoursFooter_Calc;
            EmpGroupAdjustHoursFooter.Calc += this.AdjustHoursFooter_Calc;
            EmpGroupBilledHoursFooter.Calc += this.BilledHoursFooter_Calc;
            EmpGroupBalanceHoursFooter.Calc += this.BalanceHoursFooter_Calc;           
        }

        //Footer customer slip
        private void CustomerGroupFooterCalc()
        {
            // Same set as the job footer, with a title naming the customer.
            CustGroupTotalTextFooter.Calc += this.CustTotalTextFooter_Calc;
            CustGroupBillableAmtFooter.Calc += this.BillableAmtFooter_Calc;
            CustGroupBilledAmtFooter.Calc += this.BilledAmtFooter_Calc;
            CustGroupBalanceAmtFooter.Calc += this.BalanceAmtFooter_Calc;
            CustGroupAmountFooter.Calc += this.AmountFooter_Calc;
            CustGroupAdjustNoFooter.Calc += this.AdjustNoFooter_Calc;
            CustGroupAdjustAmtFooter.Calc += this.AdjustAmtFooter_Calc;
            CustGroupBilledNoFooter.Calc += this.BilledNoFooter_Calc;
            CustGroupBalanceNoFooter.Calc += this.BalanceNoFooter_Calc;
            CustGroupEstCostFooter.Calc += this.EstCostFooter_Calc;
            CustGroupEstProfitFooter.Calc += this.EstProfitFooter_Calc;
            CustGroupDaysOpenFooter.Calc += this.DaysOpenFooter_Calc;
            CustGroupHoursFooter.Calc += this.HoursFooter_Calc;
            CustGroupAdjustHoursFooter.Calc += this.AdjustHoursFooter_Calc;
            CustGroupBilledHoursFooter.Calc += this.BilledHoursFooter_Calc;
            CustGroupBalanceHoursFooter.Calc += this.BalanceHoursFooter_Calc;           
        }

        //Footer activity detail
        private void ActivityGroupFooterCalc()
        {
            // Unlike the other levels, the activity footer also totals Units and BillableNo, and
            // it takes its title from TotalTextFooter_Calc.
            ActivityGroupTotalTextFooter.Calc += this.TotalTextFooter_Calc;
            ActivityGroupUnitsFooter.Calc += this.UnitsFooter_Calc;
            ActivityGroupBillableNoFooter.Calc += this.BillableNoFooter_Calc;
            ActivityGroupBillableAmtFooter.Calc += this.BillableAmtFooter_Calc;
            ActivityGroupBilledAmtFooter.Calc += this.BilledAmtFooter_Calc;
            ActivityGroupBalanceAmtFooter.Calc += this.BalanceAmtFooter_Calc;
            ActivityGroupAmountFooter.Calc += this.AmountFooter_Calc;
            ActivityGroupAdjustNoFooter.Calc += this.AdjustNoFooter_Calc;
            ActivityGroupAdjustAmtFooter.Calc += this.AdjustAmtFooter_Calc;
            ActivityGroupBilledNoFooter.Calc += this.BilledNoFooter_Calc;
            ActivityGroupBalanceNoFooter.Calc += this.BalanceNoFooter_Calc;
            ActivityGroupEstCostFooter.Calc += this.EstCostFooter_Calc;
            ActivityGroupEstProfitFooter.Calc += this.EstProfitFooter_Calc;
            ActivityGroupDaysOpenFooter.Calc += this.DaysOpenFooter_Calc;
            ActivityGroupHoursFooter.Calc += this.HoursFooter_Calc;
            ActivityGroupAdjustHoursFooter.Calc += this.AdjustHoursFooter_Calc;
            ActivityGroupBilledHoursFooter.Calc += this.BilledHoursFooter_Calc;
            ActivityGroupBalanceHoursFooter.Calc += this.BalanceHoursFooter_Calc;        
        }

        /// <summary>
        /// Writes "&lt;job number&gt; Total:" only when the group's Name is a job slip parent
        /// model. For a null group or any other Name, CalculationOutput is left untouched.
        /// </summary>
        private void JobTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null && e.Group.Name is RFJobSlipDetailParentDataModel)
            {
                RFJobSlipDetailParentDataModel jobItem = e.Group.Name as RFJobSlipDetailParentDataModel;
                e.CalculationOutput = string.Format("{0} Total:", jobItem.JobNo);
            }
        }

        /// <summary>
        /// Same pattern as the job title, using the employee name when the group's Name is an
        /// employee parent model.
        /// </summary>
        private void EmpTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null && e.Group.Name is RFEmployeeSlipDetailParentDataModel)
            {
                RFEmployeeSlipDetailParentDataModel empItem = e.Group.Name as RFEmployeeSlipDetailParentDataModel;
                e.CalculationOutput = string.Format("{0} Total:", empItem.EmpName);
            }
        }

        /// <summary>
        /// Same pattern as the job title, using the customer name when the group's Name is a
        /// customer parent model.
        /// </summary>
        private void CustTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null && e.Group.Name is RFCustomerSlipDetailParentDataModel)
            {
                RFCustomerSlipDetailParentDataModel custItem = e.Group.Name as RFCustomerSlipDetailParentDataModel;
                e.CalculationOutput = string.Format("{0} Total:", custItem.CustomerName);
            }
        }

        /// <summary>
        /// Same pattern as the job title, using the Activity value when the group's Name is an
        /// activity parent model.
        /// </summary>
        private void TotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null && e.Group.Name is RFActivitySlipDetailParentDataModel)
            {
                RFActivitySlipDetailParentDataModel activityItem = e.Group.Name as RFActivitySlipDetailParentDataModel;
                e.CalculationOutput = string.Format("{0} Total:", activityItem.Activity);
            }
        }

        /// <summary>
        /// A null or empty group returns before any output is set, so that footer cell keeps its
        /// prior value. Otherwise the summed Units go through DecimalConverter.
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Same null and empty guard as the other footers; the BillableNo total goes through
        /// DecimalConverter.
        /// </summary>
        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }
        /// <summary>
        /// Money totals use the "c" format, which takes the currency symbol and decimals from the
        /// current culture; under en-US, 1234.5 shows as $1,234.50.
        /// </summary>
        private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BillableAmount");
            e.CalculationOutput = sum.ToString("c");
        }

        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BilledAmount");
            e.CalculationOutput = sum.ToString("c");
        }

        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BalanceAmount");
            e.CalculationOutput = sum.ToString("c");
        }

        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "Amount");
            e.CalculationOutput = sum.ToString("c");
        }

        /// <summary>
        /// The adjustment count goes through DecimalConverter, like the other counts, rather than
        /// the currency format.
        /// </summary>
        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// The key "AdjustAmt" is matched in Sum, where it reads the AdjustAmount property.
        /// </summary>
        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "AdjustAmt");
            e.CalculationOutput = sum.ToString("c");
        }

        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Sum adds estimated cost only for staff activity rows, so a group holding only non-staff
        /// rows totals 0 here.
        /// </summary>
        private void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "EstCost");
            e.CalculationOutput = sum.ToString("c");
        }

        private void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "EstProfit");
            e.CalculationOutput = sum.ToString("c");
        }

        /// <summary>
        /// This is the only total passed out as a raw decimal, with no formatting applied.
        /// </summary>
        private void DaysOpenFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "DaysOpen");
            e.CalculationOutput = sum;
        }

        /// <summary>
        /// Sum adds hours only for staff activity rows.
        /// </summary>
        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "Hours");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "AdjustHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BilledHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            decimal sum = Sum(e.Group, "BalanceHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Walks the group tree depth first. Nested CollectionViewGroups are summed recursively and
        /// added in, and only RFActivityLogBaseDataModel rows contribute. Any other item adds
        /// nothing, and so does a fieldName not listed below, so a misspelled key yields 0 rather
        /// than an error.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0) return 0;
            decimal sum = 0;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivityLogBaseDataModel)
                {
                    // Hours, adjust hours, billed hours, balance hours, estimated cost and
                    // estimated profit count only for staff activity rows. For example, a group
                    // with a staff row of 2.5 hours and a non-staff row of 4 hours totals 2.5
                    // Hours, while both rows count towards Amount.
                    bool isStaff = (item as RFActivityLogBaseDataModel).ActivityType == ActivityType.StaffActivity;
                    // These key strings must match the ones the footer handlers pass. A null
                    // DaysOpen counts as 0.
                    if (fieldName == "Units")
                        sum += (item as RFActivityLogBaseDataModel).Units;
                    else if (fieldName == "BillableNo")
                        sum += (item as RFActivityLogBaseDataModel).BillableNo;
                    else if (fieldName == "BillableAmount")
                        sum += (item as RFActivityLogBaseDataModel).BillableAmount;
                    else if (fieldName == "BilledAmount")
                        sum += (item as RFActivityLogBaseDataModel).BilledAmount;
                    else if (fieldName == "BalanceAmount")
                        sum += (item as RFActivityLogBaseDataModel).BalanceAmount;
                    else if (fieldName == "Amount")
                        sum += (item as RFActivityLogBaseDataModel).Amount;
                    else if (fieldName == "AdjustNo")
                        sum += (item as RFActivityLogBaseDataModel).AdjustNo;
                    else if (fieldName == "AdjustAmt")
                        sum += (item as RFActivityLogBaseDataModel).AdjustAmount;
                    else if (fieldName == "BilledNo")
                        sum += (item as RFActivityLogBaseDataModel).BilledNo;
                    else if (fieldName == "BalanceNo")
                        sum += (item as RFActivityLogBaseDataModel).BalanceNo;
                    else if (fieldName == "Hours")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).Hours : 0;
                    else if (fieldName == "AdjustHours")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).AdjustHours : 0;
                    else if (fieldName == "BilledHours")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).BilledHours : 0;
                    else if (fieldName == "BalanceHours")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).BalanceHours : 0;
                    else if (fieldName == "EstCost")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).EstCost : 0;
                    else if (fieldName == "EstProfit")
                        sum += isStaff ? (item as RFActivityLogBaseDataModel).EstProfit : 0;
                    else if (fieldName == "DaysOpen")
                        sum += (item as RFActivityLogBaseDataModel).DaysOpen ?? 0;
                }
            }
            // Because nested group totals are added in, an outer group's total covers every row
            // beneath it. Each row sits in exactly one leaf group, so it is counted once.
            return sum;
        }
        //drilldown
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Anything that is not an activity log row, including null, is never drillable. The
            // per-column rule comes from TimeBillingHelper.
            RFActivityLogBaseDataModel activitySlip = dataModel as RFActivityLogBaseDataModel;
            if (activitySlip == null) return false;
            return TimeBillingHelper.CheckCellDrilldownEnable(columnName, activitySlip);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns are handled; every other drilldown type returns with no
            // action.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel activitySlip = null;
                string columnName = string.Empty;

                // Stops quietly when the clicked cell's column and row model cannot be resolved.
                if (GetDrilldownCellDetails(drillDownArgs, out columnName, out activitySlip) == false)
                    return;


                // Opens the activity slip by its record id in viewing mode, and only when the
                // column passes the same check as IsCellDrilldownEnable.
                if (IsCellDrilldownEnable(columnName, activitySlip))
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), activitySlip.ActivitySlipRecordId, EditMode.Viewing);
                }

              
            }
        }

        protected override void SetBaseReportFields()
        {
            // The date range field is set only when the view model is present and both dates have
            // values. An open-ended range leaves the field as it was.
            if (TimeBillingDataViewModel != null)
            {
                if (TimeBillingDataViewModel.StartDate.HasValue)
                {
                    if (TimeBillingDataViewModel.EndDate.HasValue)
                    {
                        SetReportDateRangeField(TimeBillingDataViewModel.StartDate.Value, TimeBillingDataViewModel.EndDate.Value);
                    }
                }
            }
        }

        #endregion
    }
}
