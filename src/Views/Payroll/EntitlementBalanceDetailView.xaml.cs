using System;
using System.Data;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for EntitlementBalanceDetailView.xaml
    /// </summary>
    public partial class EntitlementBalanceDetailView : ReportView
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="EntitlementBalanceDetailView" /> class.
        /// </summary>
        public EntitlementBalanceDetailView()
        {
            // Set the report page page margin for this page.
            SetReportPageMargin(PageMarginName.Narrow);

            InitializeComponent();
        }
        
        /// <summary>
        /// Sets the base report fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
            ReportDateRangeField.Visibility = Visibility.Visible;

            var currentDataViewModel = (EntitlementBalanceDetailDataViewModel) DataViewModel;
                // The date range is set only when both dates are present.
                if(currentDataViewModel.FromDate != null)
                    if (currentDataViewModel.ToDate != null)
                    {
                        SetReportDateRangeField(((DateTime) currentDataViewModel.FromDate)
                            , ((DateTime) currentDataViewModel.ToDate));
                    }

                // Get the column and set the header
                colCustonValue1.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 0).ListName;
                // The index 4 and positions 0 to 2 choose which custom list labels become headers
                // for the three employee custom value columns.
                colCustonValue2.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 1).ListName;
                colCustonValue3.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(4, 2).ListName;

                // Custom field headers use the same 4 and position scheme as the list columns
                // above.
                colCustonField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 0);
                colCustonField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 1);
                colCustonField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(4, 2);
            }
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            if (DataViewModel is EntitlementBalanceDetailDataViewModel) return;
            var employeeGroup = Resources["groupByEmployee"] as ReportGroup;
            var entitlementGroup = Resources["groupByEntitlement"] as ReportGroup;
            // Employee grouping is the default on load, before Display By is known.
            ChangeGrouping(employeeGroup, entitlementGroup);
        }

        /// <summary>
        /// Called when changes are made to the current data context.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // if the grouping of more than one table is different to the Display By option switch the grouping
            var employeeGroup = Resources["groupByEmployee"] as ReportGroup;
            var entitlementGroup = Resources["groupByEntitlement"] as ReportGroup;
            // A null or different DataViewModel leaves the grouping as it is.
            var currentDataModel = DataViewModel as EntitlementBalanceDetailDataViewModel;
            if (currentDataModel == null) return;
            // Only Employee puts the employee group outside. Every other Display By value groups
            // by entitlement first.
            switch (currentDataModel.DataViewProperties.DisplayBy)
            {
                case EntitlementBalanceDataViewDisplayBy.Employee:
                    ChangeGrouping(employeeGroup, entitlementGroup);
                    break;

                default:
                    ChangeGrouping(entitlementGroup, employeeGroup);
                    break;
            }

            // Refresh makes the collection view re-group and re-run the footer calculations under
            // the new grouping.
            if (ReportDVM != null)
            {
                ReportDVM.DataCollectionView.Refresh();
            }
        }

        /// <summary>
        /// Changes the grouping of the report view.
        /// </summary>
        /// <param name="newGroup1">The new group.</param>
        /// <param name="newGroup2">The new group.</param>
        private void ChangeGrouping(ReportGroup newGroup1, ReportGroup newGroup2)
        {
            if (newGroup1 != null && newGroup2 != null)
            {
                // Old groups and collection-view group descriptions are cleared first so the new
                // order replaces the old one instead of adding to it.
                Groups.Clear();
                if (ReportDVM != null)
                    ReportDVM.DataCollectionView.GroupDescriptions.Clear();

                // Both footers are cleared first. Each group can then end up in either position,
                // since the outer and inner groups swap when Display By changes.
                newGroup1.Footer = null;
                newGroup2.Footer = null;
                
                // Add outer group
                newGroup1.Footer = Resources["groupFooterOuter"] as GroupFooter;
                Groups.Add(newGroup1);

                // Add inner group
                var grandGrandParentFooter = Resources["groupFooter"] as GroupFooter;
                // The inner group gets the footer with the balance calculations, so balances are
                // worked out at the innermost level: one employee and one entitlement type.
                newGroup2.Footer = grandGrandParentFooter;
                Groups.Add(newGroup2);

                // Only the inner footer gets these handlers. Each call adds another subscription
                // to the same resource footer, so repeated regrouping stacks up handlers that all
                // compute the same value.
                if(grandGrandParentFooter != null)
                {
                    var ftAvailableHoursHoursfromPays = grandGrandParentFooter.Items.FirstOrDefault(f => f.Name == "ftAvailableHoursHoursfromPays");
                    if (ftAvailableHoursHoursfromPays != null)
                    {
                        ftAvailableHoursHoursfromPays.Calc += CalculateHoursfromPays;
                    }

                    var ftAvailableHoursFromCard = grandGrandParentFooter.Items.FirstOrDefault(f => f.Name == "ftAvailableHoursFromCard");
                    if (ftAvailableHoursFromCard != null)
                    {
                        ftAvailableHoursFromCard.Calc += CalculateCardBalance;
                    }

                    var ftAvailableHoursDiff = grandGrandParentFooter.Items.FirstOrDefault(f => f.Name == "ftAvailableHoursDiff");
                    if (ftAvailableHoursDiff != null)
                    {
                        ftAvailableHoursDiff.Calc += CalculateDifference;
                    }
                }

                // Initialize report table
                InitialiseReportTable(true);
            }
        }

        /// <summary>
        /// Calculates the difference between the Card Available balance and the Employee balance as calculated from Pays.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void CalculateDifference(object sender, GroupFooterTextCalcEventArgs e)
        {
            var value = 0m;

            if(e.Group != null)
            {
                // The result is Math.Abs of the difference, so the footer never shows which side
                // is higher. Card 12.50 against pays 10.00 and card 7.50 against pays 10.00 both
                // show 2.50.
                value = Math.Abs(GetCardBalance(e) - GetHoursFromPay(e));
            }

            // Always two decimals. A missing group shows 0.00, not a blank.
            e.CalculationOutput = value.ToString("0.00");
        }
        
        private IReportDataViewModel ReportDVM
        {
            get
            {
                return DataViewModel as IReportDataViewModel;
            }
        }

        /// <summary>
        /// Determines whether this instance is cell drilldown enable the specified DataModel.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is cell drilldown enable the specified data model; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var payrollEntitlement = dataModel as RFEntitlementBalanceDetailDataModel;
            if (payrollEntitlement == null) return false;

            // Drilldown is offered only on cells that hold a value. The names must match the
            // column binding paths exactly, and unlisted columns never drill down.
            switch (columnName)
            {
                case "PaidDate":
                    return payrollEntitlement.PaidDate != null;
                case "IdNumber":
                    return !string.IsNullOrEmpty(payrollEntitlement.IdNumber);
                case "PeriodStartDate":
                    return payrollEntitlement.PeriodStartDate != null;
                case "PeriodEndDate":
                    return payrollEntitlement.PeriodEndDate != null;
                case "OpeningHours":
                    return payrollEntitlement.OpeningHours != null;
                case "HoursAccrued":
                    return payrollEntitlement.HoursAccrued != null;
                case "HoursTaken":
                    return payrollEntitlement.HoursTaken != null;
                case "AvailableHours":
                    return payrollEntitlement.AvailableHours != null;
                case "Note":
                    return !string.IsNullOrEmpty(payrollEntitlement.Note);
                case "EmployeeDetails.CustomListValue1":
                    return payrollEntitlement.EmployeeDetails != null && !string.IsNullOrEmpty(payrollEntitlement.EmployeeDetails.CustomListValue1);
                case "EmployeeDetails.CustomListValue2":
                    return payrollEntitlement.EmployeeDetails != null && !string.IsNullOrEmpty(payrollEntitlement.EmployeeDetails.CustomListValue2);
                case "EmployeeDetails.CustomListValue3":
                    return payrollEntitlement.EmployeeDetails != null && !string.IsNullOrEmpty(payrollEntitlement.EmployeeDetails.CustomListValue3);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Handles the report drilldown.
        /// </summary>
        /// <param name="drillDownArgs">The <see cref="ReportDrilldownEventArgs" /> instance containing the event data.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            base.OnReportDrilldown(drillDownArgs);

            // Only data-record drilldowns open a pay. Other drilldown types are left to the base
            // handling.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord)
            {
                return;
            }

            string columnName;
            RFEntitlementBalanceDetailDataModel dataModel;

            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
            {
                return;
            }

            if (!IsCellDrilldownEnable(columnName, dataModel))
            {
                return;
            }

            // Reached only after IsCellDrilldownEnable, which already returns false for a null
            // model. This line is a second guard.
            if (dataModel == null) return;

            // Paid pay entitlement
            var entityType = typeof(IEmployeePaymentEvent);
            // Every enabled column opens the same pay record, identified by ParentEventId, in view
            // mode.
            DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollHistory, entityType, dataModel.ParentEventId, EditMode.View, null);
        }

        /// <summary>
        /// Calculates the Hours transferred from Employee Pays.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void CalculateHoursfromPays(object sender, GroupFooterTextCalcEventArgs e)
        {
            var value = 0m;

            if (e.Group != null)
            {
                value = GetHoursFromPay(e);
            }

            e.CalculationOutput = value.ToString("0.00");
        }

        /// <summary>
        /// Gets the Hours transferred from Employee Pays.
        /// </summary>
        /// <returns></returns>
        private static decimal GetHoursFromPay(GroupFooterTextCalcEventArgs e)
        {
            var value = 0m;

            // Items are cast straight to RFEntitlementBalanceDetailDataModel, so any other item
            // type in the group throws here.
            var entitlements = e.Group.Items.Cast<RFEntitlementBalanceDetailDataModel>().Where(en => en.ParentEventId != 0);
            if (entitlements.Any())
                value = entitlements.OrderBy(en => en.PaidDate).ThenBy(en => en.IdNumber).ThenBy(en => en.DisplayIndex).Select(en => en.AvailableHours).Last() ?? 0;

            return value;
        }

        /// <summary>
        /// Calculates the total Card Available balance.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void CalculateCardBalance(object sender, GroupFooterTextCalcEventArgs e)
        {
            var value = 0m;

            if (e.Group != null)
            {
                value = GetCardBalance(e);
            }

            e.CalculationOutput = value.ToString("0.00");
        }

        /// <summary>
        /// Gets the total Card Available balance.
        /// </summary>
        public static decimal GetCardBalance(GroupFooterTextCalcEventArgs e)
        {
            var value = 0m;

            // An empty or missing group gives 0 before the first item is read.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return value;
            }

            // Adjustment values sit outside of the child events - this can be added just once.
            var firstItem = e.Group.Items.Cast<RFEntitlementBalanceDetailDataModel>().FirstOrDefault();
            if (firstItem != null)
            {
                value += firstItem.EntitlementAdjustment;
            }

            var entitlements = e.Group.Items.Cast<RFEntitlementBalanceDetailDataModel>().Where(en => en.ParentEventId != 0).ToList();
            if (entitlements.Any())
                value += entitlements.OrderBy(en => en.PaidDate).ThenBy(en => en.IdNumber).ThenBy(en => en.DisplayIndex).Select(en => en.AvailableHours).Last() ?? 0;

            return value;
        }
    }
}
