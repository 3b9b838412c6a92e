/*
 * Drives a grouped activity-slip report. The constructor attaches a calculation handler to each
 * footer cell of the four groups and the grand total. It then parks the three optional subtotal
 * groups (activity, employee, job) in a dictionary, so at most one of them is active at a time.
 * RefreshSubTotalGroup runs when the data context changes or a subtotal property changes; it
 * rebuilds the collection view's grouping from the first two Groups plus the chosen subtotal
 * group, and it collapses the matching column while remembering the others' visibility. Footer
 * handlers total each CollectionViewGroup through the recursive Sum, which applies per-row status
 * and type filters, and write formatted text or a not-available string into the event arguments.
 * Drilldown on a data row opens the underlying activity slip read-only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
   /// <summary>
   /// Interaction logic for CustomerSlipDetailView.xaml
   /// </summary>
   public partial class CustomerSlipDetailView
   {
      #region constructor

      /// <summary>
      /// Handlers are attached after InitializeComponent because the named footer fields come from
      /// the XAML loaded there. The three subtotal groups are then taken out of Groups and kept in
      /// _subTotalGroups, so the report starts with only the remaining groups. RefreshSubTotalGroup
      /// later re-adds one of them by key.
      /// </summary>
      public CustomerSlipDetailView()
      {
         InitializeComponent();

         #region Group Footer

         // Activity Group Footer
         ActivityGroupFooterCalc();

         // Customer Group Footer
         CustomerGroupFooterCalc();

         // Employee Group Footer
         EmployeeGroupFooterCalc();

         // Job Group Footer
         JobGroupFooterCalc();

         // All Groups Footer
         FooterGrandTotalCalc();

         #endregion Group Footer

         //customer slip Detail Report initial by activity
         _subTotalGroups.Add(SubtotalBy.Activity, activitySubTotalGroup);
         // Each subtotal group is removed right after being stored, so Groups holds none of them
         // until RefreshSubTotalGroup picks one.
         Groups.Remove(activitySubTotalGroup);
         _subTotalGroups.Add(SubtotalBy.Employee, employeeSubTotalGroup);
         Groups.Remove(employeeSubTotalGroup);
         _subTotalGroups.Add(SubtotalBy.Job, jobSubTotalGroup);
         Groups.Remove(jobSubTotalGroup);
      }

      #endregion constructor

      /// <summary>
      /// Narrows the base view model with as. If the data context is some other type this returns
      /// null, and every member below that dereferences it would throw NullReferenceException.
      /// </summary>
      protected CustomerSlipDetailDataViewModel DataViewModel
      {
         get { return base.DataViewModel as CustomerSlipDetailDataViewModel; }
      }

      private bool IsHourly
      {
         get
         {
            // The explicit cast throws InvalidCastException if the filter provider is not
            // CustomerSlipFilterProperties. Footer handlers read this per group, so the value
            // follows the current filter each time a footer is calculated.
            return ((CustomerSlipFilterProperties)DataViewModel.FilterPropertyProvider).ActivityType == ActivityType.Hourly;
         }
      }

      /// <summary>
      /// Only the two subtotal-related tags trigger a rebuild of the grouping. Other tags, and
      /// events with a null or empty tag, change nothing here.
      /// </summary>
      protected override void OnReportDataViewPropertyChanged(object sender,
                                                             ReportDataViewPropertyChangedEventArgs e)
      {
         if (!string.IsNullOrEmpty(e.PropertyTag))
         {
            if (null != e.NewValue)
            {
               bool.TryParse(e.NewValue.ToString(), out var _);
            }

            if (e.PropertyTag.Equals("SubtotalByGroup") || e.PropertyTag.Equals("ShowSubtotal"))
            {
               RefreshSubTotalGroup();
            }
         }
      }

      /// <summary>
      /// Calls the base handler before rebuilding the grouping, so any base work on the new context
      /// is done before RefreshSubTotalGroup reads DataViewModel.
      /// </summary>
      protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
      {
         base.OnViewDataContextChanged(e);

         // Runs each time the report is refreshed
         RefreshSubTotalGroup();
      }

      /// <summary>
      /// The subtotal choice in force at the previous refresh. NoSubtotal serves both as the
      /// starting value and as a real choice.
      /// </summary>
      private SubtotalBy _oldSubTotalBy = SubtotalBy.NoSubtotal;
      /// <summary>
      /// Remembered visibility of the three detail columns. A column collapsed by the active
      /// subtotal cannot be read back, so its last known state is kept here and restored when
      /// another subtotal, or none, is chosen.
      /// </summary>
      private bool activityVisible = true;
      private bool employeeVisible = true;
      private bool jobVisible = true;
      /// <summary>
      /// Holds the three subtotal groups taken out of Groups by the constructor, keyed by the
      /// SubtotalBy value that selects them.
      /// </summary>
      private readonly System.Collections.Generic.Dictionary<SubtotalBy, ReportGroup> _subTotalGroups = new System.Collections.Generic.Dictionary<SubtotalBy, ReportGroup>();

      /// <summary>
      /// Order matters. It first captures column visibility based on the old subtotal, then
      /// rebuilds the grouping, then applies headers and visibility for the new subtotal, and last
      /// stores the new choice as the old one.
      /// </summary>
      private void RefreshSubTotalGroup()
      {
         // Because NoSubtotal is also a real choice, after a NoSubtotal refresh the next call
         // adopts the new choice here too. The switch below then reads the columns as if the new
         // subtotal were already applied, and the column about to be collapsed keeps its stored
         // flag.
         if(_oldSubTotalBy == SubtotalBy.NoSubtotal)
         {
            _oldSubTotalBy = TimeBillingDataViewProperties.SubtotalBy;
         }

         // Reads the visibility of each column except the one the old subtotal collapsed, since
         // that one is Collapsed by this method. Example: the old choice is Employee and JobColumn
         // is collapsed. Switching to Activity records activityVisible true and jobVisible false,
         // while employeeVisible keeps its earlier value.
         switch(_oldSubTotalBy)
         {
            case SubtotalBy.Activity:
               employeeVisible = EmpColumn.Visibility == Visibility.Visible;
               jobVisible = JobColumn.Visibility == Visibility.Visible;
               break;

            case SubtotalBy.Employee:
               activityVisible = ActivityColumn.Visibility == Visibility.Visible;
               jobVisible = JobColumn.Visibility == Visibility.Visible;
               break;

            case SubtotalBy.Job:
               activityVisible = ActivityColumn.Visibility == Visibility.Visible;
               employeeVisible = EmpColumn.Visibility == Visibility.Visible;
               break;

            case SubtotalBy.NoSubtotal:
            default:
               activityVisible = ActivityColumn.Visibility == Visibility.Visible;
               employeeVisible = EmpColumn.Visibility == Visibility.Visible;
               jobVisible = JobColumn.Visibility == Visibility.Visible;
               break;
         }

         // The grouping is rebuilt from scratch, with the first two entries of Groups always
         // forming the outer two levels. This relies on Groups still holding at least two entries
         // after the constructor's removals.
         DataViewModel.DataCollectionView.GroupDescriptions.Clear();
         DataViewModel.DataCollectionView.GroupDescriptions.Add(Groups[0]);
         DataViewModel.DataCollectionView.GroupDescriptions.Add(Groups[1]);

         // Each subtotal group is removed from Groups. Only the one whose key matches the current
         // choice is appended to both Groups and the view's group descriptions, which makes it the
         // innermost level. With NoSubtotal no key matches, so only two levels remain.
         foreach(var pair in _subTotalGroups)
         {
            Groups.Remove(pair.Value);
            if(TimeBillingDataViewProperties.SubtotalBy == pair.Key)
            {
               Groups.Add(pair.Value);
               DataViewModel.DataCollectionView.GroupDescriptions.Add(pair.Value);
            }
         }

         // The column matching the subtotal key is collapsed and its header cleared. The other two
         // columns get their headers back and the visibility recorded above.
         switch(TimeBillingDataViewProperties.SubtotalBy)
         {
            case SubtotalBy.Activity:
               ActivityColumn.Header = string.Empty;
               ActivityColumn.Visibility = Visibility.Collapsed;
               EmpColumn.Header = "Employee";
               EmpColumn.Visibility = employeeVisible ? Visibility.Visible : Visibility.Collapsed;
               JobColumn.Header = "Job No.";
               JobColumn.Visibility = jobVisible ? Visibility.Visible : Visibility.Collapsed;
               break;

            case SubtotalBy.Employee:
               EmpColumn.Header = string.Empty;
               EmpColumn.Visibility = Visibility.Collapsed;
               ActivityColumn.Header = "Activity";
               ActivityColumn.Visibility = activityVisible ? Visibility.Visible : Visibility.Collapsed;
               JobColumn.Header = "Job No.";
               JobColumn.Visibility = jobVisible ? Visibility.Visible : Visibility.Collapsed;
               break;

            case SubtotalBy.Job:
               JobColumn.Header = string.Empty;
               JobColumn.Visibility = Visibility.Collapsed;
               EmpColumn.Header = "Employee";
               EmpColumn.Visibility = employeeVisible ? Visibility.Visible : Visibility.Collapsed;
               ActivityColumn.Header = "Activity";
               ActivityColumn.Visibility = activityVisible ? Visibility.Visible : Visibility.Collapsed;
               break;

            // With no subtotal, all three columns return to their recorded visibility.
            case SubtotalBy.NoSubtotal:
            default:
               JobColumn.Header = "Job No.";
               JobColumn.Visibility = jobVisible ? Visibility.Visible : Visibility.Collapsed;

               EmpColumn.Header = "Employee";
               EmpColumn.Visibility = employeeVisible ? Visibility.Visible : Visibility.Collapsed;

               ActivityColumn.Header = "Activity";
               ActivityColumn.Visibility = activityVisible ? Visibility.Visible : Visibility.Collapsed;
               break;
         }

         // Stored last so that the next refresh knows which column this call collapsed.
         _oldSubTotalBy = TimeBillingDataViewProperties.SubtotalBy;

         UpdateGroupStyles(false);
      }

      /// <summary>
      /// A direct cast. It throws InvalidCastException if DataViewProperties is another type, and
      /// NullReferenceException when DataViewModel is null.
      /// </summary>
      private TimeBillingDataViewProperties TimeBillingDataViewProperties
      {
         get { return (TimeBillingDataViewProperties)DataViewModel.DataViewProperties; }
      }

      /// <summary>
      /// Rows that are not RFActivityLogBaseDataModel, including null, never allow drilldown. The
      /// column check for activity-log rows is delegated to TimeBillingHelper.
      /// </summary>
      protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
      {
         var activityLogBaseDataModel = dataModel as RFActivityLogBaseDataModel;

         if(null == activityLogBaseDataModel)
         {
            return false;
         }

         return TimeBillingHelper.CheckCellDrilldownEnable(columnName, activityLogBaseDataModel);
      }

      /// <summary>
      /// Handles only data-record drilldowns that carry ReportDataRecordDrilldownEventArgs; other
      /// drilldown types are ignored. The IsCellDrilldownEnable check is repeated here before the
      /// window opens, so a cell opens only when both its column and its row pass.
      /// </summary>
      internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
      {
         if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
         {
            if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
               RFActivityLogBaseDataModel activityLogBaseDataModel;
               string fieldName;

               // Stops when the clicked cell's field name and row model cannot be resolved.
               if (!GetDrilldownCellDetails(drillDownArgs, out fieldName, out activityLogBaseDataModel))
                  return;

               if (IsCellDrilldownEnable(fieldName, activityLogBaseDataModel))
               {
                  // Opens the activity slip behind the row, by its ActivitySlipRecordId, in
                  // read-only mode.
                  RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(Huxley.API.Entities.TimeBilling.IActivitySlip), activityLogBaseDataModel.ActivitySlipRecordId, EditMode.ReadOnly);
               }
            }
         }
      }

      /// <summary>
      /// The date-range field is set only when the view model exists and both StartDate and EndDate
      /// have values; otherwise it is left untouched.
      /// </summary>
      protected override void SetBaseReportFields()
      {
         if (null != DataViewModel)
         {
            if (DataViewModel.StartDate != null)
            {
               if (DataViewModel.EndDate != null)
               {
                  SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
               }
            }
         }
      }


      #region Footer Total Group

      /// <summary>
      /// Grand-total cells reuse the shared handlers for amounts, estimates and hours. Units,
      /// counts and days open instead use footerGrand handlers that check only IsHourly, rather
      /// than also accepting an activity group.
      /// </summary>
      private void FooterGrandTotalCalc()
      {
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
         footerGrandDaysOpen.Calc += footerGrandDaysOpen_Calc;
         footerGrandHours.Calc += HoursFooter_Calc;
         footerGrandAdjustHours.Calc += AdjustHoursFooter_Calc;
         footerGrandBilledHours.Calc += BilledHoursFooter_Calc;
         footerGrandBalanceHours.Calc += BalanceHoursFooter_Calc;
      }

      #endregion Footer Grand Total

      #region Footer Job Group.

      /// <summary>
      /// The four group-footer wirings differ only in their total-text handler. Every numeric cell
      /// shares the same handlers, which tell the groups apart by the type of the group's Name.
      /// </summary>
      private void JobGroupFooterCalc()
      {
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

      #endregion Footer Job Group.

      #region Footer Employee Group.

      private void EmployeeGroupFooterCalc()
      {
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

      #endregion Footer Employee Group.

      #region Footer Customer Group.

      private void CustomerGroupFooterCalc()
      {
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

      #endregion Footer Customer Group.

      #region Footer Activity Group

      /// <summary>
      /// This is the footer whose Name is RFActivitySlipDetailParentDataModel, the only case in
      /// which the shared handlers check the ActivityStatus and ActivityType flags.
      /// </summary>
      private void ActivityGroupFooterCalc()
      {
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

      #endregion Footer Activity Group

      #region Calc Methods

      /// <summary>
      /// Label handlers write "&lt;key&gt; Total:" only when the group's Name is the expected
      /// parent model. Otherwise, including a null group, CalculationOutput is left as it was.
      /// Example: a job group whose JobNo is 1001 shows "1001 Total:".
      /// </summary>
      private static void JobTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group != null)
            if (e.Group.Name is RFJobSlipDetailParentDataModel)
            {
               var groupDataModel = e.Group.Name as RFJobSlipDetailParentDataModel;
               e.CalculationOutput = string.Format("{0} Total:", groupDataModel.JobNo);
            }
      }

      private static void EmpTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group != null)
            if (e.Group.Name is RFEmployeeSlipDetailParentDataModel)
            {
               var groupDataModel = e.Group.Name as RFEmployeeSlipDetailParentDataModel;
               e.CalculationOutput = string.Format("{0} Total:", groupDataModel.EmpName);
            }
      }

      private static void CustTotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group != null)
            if (e.Group.Name is RFCustomerSlipDetailParentDataModel)
            {
               var groupDataModel = e.Group.Name as RFCustomerSlipDetailParentDataModel;
               e.CalculationOutput = string.Format("{0} Total:", groupDataModel.CustomerName);
            }
      }

      /// <summary>
      /// Builds the activity group label from the parent model's Activity value.
      /// </summary>
      private static void TotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group != null)
            if (e.Group.Name is RFActivitySlipDetailParentDataModel)
            {
               var groupDataModel = e.Group.Name as RFActivitySlipDetailParentDataModel;
               e.CalculationOutput = string.Format("{0} Total:", groupDataModel.Activity);
            }
      }

      /// <summary>
      /// Null or empty groups produce no output. Units are shown for any group when the filter is
      /// hourly, but only for activity groups otherwise. For example, a customer group under a
      /// non-hourly filter leaves its output unset, while an activity group inside it still shows
      /// its units.
      /// </summary>
      private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly || (e.Group.Name is RFActivitySlipDetailParentDataModel))
         {
            decimal sum = Sum(e.Group, "Units");

            e.CalculationOutput = DecimalConverter.Convert(sum);
         }
      }

      /// <summary>
      /// Uses the same gate as UnitsFooter_Calc. In addition, an activity group whose
      /// ActivityStatus flag is false shows the not-available text instead of a sum.
      /// </summary>
      private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly || (e.Group.Name is RFActivitySlipDetailParentDataModel))
         {
            if ((e.Group.Name is RFActivitySlipDetailParentDataModel) &&
                !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
            decimal sum = Sum(e.Group, "BillableNo");

            e.CalculationOutput = DecimalConverter.Convert(sum);
         }
      }

      /// <summary>
      /// Amount totals are shown for every group type regardless of IsHourly. Only an activity
      /// group with a false ActivityStatus flag gets the not-available text. The sum is formatted
      /// with the current culture's currency format "c".
      /// </summary>
      private static void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "BillableAmount");
         e.CalculationOutput = sum.ToString("c");
      }

      private static void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "BilledAmount");
         e.CalculationOutput = sum.ToString("c");
      }

      private static void BalanceAmtFooter_Calc(object sender,
                                              GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "BalanceAmount");
         e.CalculationOutput = sum.ToString("c");
      }

      /// <summary>
      /// Sum skips non-active rows for Amount, so a group of only inactive rows shows a currency
      /// zero. The exception is an activity group with its flag false, which gets the not-available
      /// text.
      /// </summary>
      private static void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "Amount");
         e.CalculationOutput = sum.ToString("c");
      }

      /// <summary>
      /// Count-style column with the IsHourly-or-activity-group gate. It is formatted through
      /// DecimalConverter rather than as currency.
      /// </summary>
      private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly || (e.Group.Name is RFActivitySlipDetailParentDataModel))
         {
            if ( (e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
            decimal sum = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
         }
      }

      private static void AdjustAmtFooter_Calc(object sender,
                                             GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "AdjustAmt");
         e.CalculationOutput = sum.ToString("c");
      }

      private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly || (e.Group.Name is RFActivitySlipDetailParentDataModel))
         {
            if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
            decimal sum = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
         }
      }

      private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly || (e.Group.Name is RFActivitySlipDetailParentDataModel))
         {
            if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
            decimal sum = Sum(e.Group, "BalanceNo");

            e.CalculationOutput = DecimalConverter.Convert(sum);
         }
      }

      /// <summary>
      /// Estimates check the activity group's ActivityType flag, not ActivityStatus. Sum also
      /// counts them only for hourly rows, so a group with no hourly rows outputs a
      /// currency-formatted zero.
      /// </summary>
      private static void EstCostFooter_Calc(object sender,
                                           GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "EstCost");
         e.CalculationOutput = sum.ToString("c");
      }

      private static void EstProfitFooter_Calc(object sender,
                                              GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "EstProfit");
         e.CalculationOutput = sum.ToString("c");
      }

      /// <summary>
      /// Days open is summed from rows regardless of status or type, and null values are skipped.
      /// With the custom format "#,###.##" a total of 1234.5 prints as 1,234.5, and a total of zero
      /// prints as an empty string because the format has only optional digits.
      /// </summary>
      private static void DaysOpenFooter_Calc(object sender,
                                             GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         decimal sum = Sum(e.Group, "DaysOpen");
         e.CalculationOutput = sum.ToString("#,###.##");
      }

      /// <summary>
      /// The grand-total version adds an IsHourly gate that the group version lacks.
      /// </summary>
      private void footerGrandDaysOpen_Calc(object sender,
                                          GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (IsHourly)
         {
            decimal sum = Sum(e.Group, "DaysOpen");
            e.CalculationOutput = sum.ToString("#,###.##");
         }
      }

      /// <summary>
      /// Hours show the not-available text for an activity group whose ActivityType flag is false.
      /// Otherwise the sum counts only hourly rows, whatever their status.
      /// </summary>
      private static void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if ((e.Group.Name is RFActivitySlipDetailParentDataModel) && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
         {
            e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
            return;
         }
         decimal sum = Sum(e.Group, "Hours");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      /// <summary>
      /// Adjusted, billed and balance hours need both flags set on an activity group. In Sum, each
      /// row must also be both hourly and active.
      /// </summary>
      private static void AdjustHoursFooter_Calc(object sender,
                                               GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (e.Group.Name is RFActivitySlipDetailParentDataModel)
         {
            if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus ||
                !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
         }
         decimal sum = Sum(e.Group, "AdjustHours");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private static void BilledHoursFooter_Calc(object sender,
                                               GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (e.Group.Name is RFActivitySlipDetailParentDataModel)
         {
            if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus ||
                !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
         }
         decimal sum = Sum(e.Group, "BilledHours");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private static void BalanceHoursFooter_Calc(object sender,
                                                GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0))
            return;
         if (e.Group.Name is RFActivitySlipDetailParentDataModel)
         {
            if (!(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus ||
                !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType)
            {
               e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
               return;
            }
         }
         decimal sum = Sum(e.Group, "BalanceHours");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      /// <summary>
      /// Grand-total counts appear only under an hourly filter. A non-hourly filter returns before
      /// computing, leaving the cell's output unset.
      /// </summary>
      private void footerGrandUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0) || !IsHourly)
            return;
         decimal sum = Sum(e.Group, "Units");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private void footerGrandBillableNo_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0) || !IsHourly)
            return;
         decimal sum = Sum(e.Group, "BillableNo");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private void footerGrandAdjustNo_Calc(object sender,
                                          GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0) || !IsHourly)
            return;
         decimal sum = Sum(e.Group, "AdjustNo");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private void footerGrandBilledNo_Calc(object sender,
                                          GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0) || !IsHourly)
            return;
         decimal sum = Sum(e.Group, "BilledNo");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }

      private void footerGrandBalanceNo_Calc(object sender,
                                           GroupFooterTextCalcEventArgs e)
      {
         if ((e.Group == null) || (e.Group.Items.Count == 0) || !IsHourly)
            return;
         decimal sum = Sum(e.Group, "BalanceNo");
         e.CalculationOutput = DecimalConverter.Convert(sum);
      }


      /// <summary>
      /// Walks the group tree depth-first, adding the recursive sum of each nested
      /// CollectionViewGroup, so a footer on an outer group totals every row beneath it. Items of
      /// any other type are skipped. An unrecognised fieldName adds nothing, so a misspelt name
      /// yields 0 rather than an error.
      /// </summary>
      private static decimal Sum(CollectionViewGroup group, string fieldName)
      {
         if (group == null || group.Items.Count == 0)
            return 0;

         decimal result = 0;
         foreach (object item in group.Items)
         {
            if (item is CollectionViewGroup)
            {
               result += Sum(item as CollectionViewGroup, fieldName);
            }
            else if (item is RFActivityLogBaseDataModel)
            {
               RFActivityLogBaseDataModel data = item as RFActivityLogBaseDataModel;
               // Per-row filters: prnt is true only for Active rows, and isHour only for Hourly
               // rows. Example for BilledHours: an active hourly row with 3 and an inactive hourly
               // row with 2 give 3, while Hours for the same rows gives 5.
               var isHour = data.ActivityType == ActivityType.Hourly;
               var prnt = data.ActivityStatus == ActivityStatus.Active; //is Printable
               if (fieldName == "Units")
               {
                  // Units are added for every row, regardless of status or type.
                  result += data.Units;
               }
               else if (fieldName == "BillableNo")
               {
                  result += prnt ? data.BillableNo : 0;
               }
               else if (fieldName == "BillableAmount")
               {
                  // Money and estimate values are each passed through To2Dp per row before adding.
                  // The total is therefore built from the per-row results, not converted once at
                  // the end.
                  result += prnt ? data.BillableAmount.To2Dp() : 0;
               }
               else if (fieldName == "BilledAmount")
               {
                  result += prnt ? data.BilledAmount.To2Dp() : 0;
               }
               else if (fieldName == "BalanceAmount")
               {
                  result += prnt ? data.BalanceAmount.To2Dp() : 0;
               }
               else if (fieldName == "Amount")
               {
                  result += prnt ? data.Amount.To2Dp() : 0;
               }
               else if (fieldName == "AdjustNo")
               {
                  result += prnt ? data.AdjustNo : 0;
               }
               else if (fieldName == "AdjustAmt")
               {
                  result += prnt ? data.AdjustAmount.To2Dp() : 0;
               }
               else if (fieldName == "BilledNo")
               {
                  result += prnt ? data.BilledNo : 0;
               }
               else if (fieldName == "BalanceNo")
               {
                  result += prnt ? data.BalanceNo : 0;
               }
               else if (fieldName == "Hours")
               {
                  result += isHour ? data.Hours : 0;
               }
               else if (fieldName == "AdjustHours")
               {
                  // The & operator on two bools gives the same result as && here: both row flags
                  // must be true.
                  result += isHour & prnt ? data.AdjustHours : 0;
               }
               else if (fieldName == "BilledHours")
               {
                  result += isHour & prnt ? data.BilledHours : 0;
               }
               else if (fieldName == "BalanceHours")
               {
                  result += isHour & prnt ? data.BalanceHours : 0;
               }
               else if (fieldName == "EstCost")
               {
                  result += isHour ? data.EstCost.To2Dp() : 0;
               }
               else if (fieldName == "EstProfit")
               {
                  result += isHour ? data.EstProfit.To2Dp() : 0;
               }
               else if (fieldName == "DaysOpen")
               {
                  // A null DaysOpen adds 0; a present value is cast to decimal before adding.
                  result += data.DaysOpen != null ? (decimal) data.DaysOpen.Value : 0;
               }
            }
         }
         return result;
      }

      #endregion Calc Methods
   }
}
