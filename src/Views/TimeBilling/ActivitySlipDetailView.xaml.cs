/*
 * Code-behind for the detailed activity slip report view, which computes and formats footer totals
 * for the activity groups, one optional subtotal group and the grand total. The constructor
 * attaches Calc handlers to the footer items defined in the markup. It also registers the
 * customer, employee and job subtotal groups taken from the view's resources. When the data
 * context changes, the view swaps in the subtotal group the view model asks for, collapses that
 * entity's column, and attaches the shared handlers to the new group's footer items by name. Each
 * handler either shows a not-available text for flagged groups or formats a sum that the recursive
 * Sum builds over the group's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    /// <summary>
    /// Interaction logic for Detailed Activity Slip View
    /// </summary>
    public partial class ActivitySlipDetailView
    {
        #region <Private Variables>

        /// <summary>
        /// Container for the sub total groups
        /// </summary>
        private readonly Dictionary<SubtotalBy, ReportGroup> _subTotalGroups;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivitySlipDetailView"/> class
        /// </summary>
        public ActivitySlipDetailView()
        {
            // InitializeComponent must run first, because the footer elements and the resource
            // dictionary read by the lines below exist only once the markup is loaded.
            InitializeComponent();
            // The activity group footers are wired once here, while subtotal group footers are
            // wired later by SetupGroupFooter, only when a subtotal group is placed into Groups.
            ActivityGroupFooterCalc();
            // The grand total footers reuse most of the activity handlers, so a change to a shared
            // handler alters every footer it is attached to.
            FooterGrandTotalCalc();

            // Register the groups
            _subTotalGroups = new Dictionary<SubtotalBy, ReportGroup>
            {
                { SubtotalBy.Customer, (ReportGroup)Resources["customerSubTotalGroup"] },
                { SubtotalBy.Employee, (ReportGroup)Resources["employeeSubTotalGroup"] },
                { SubtotalBy.Job, (ReportGroup)Resources["jobSubTotalGroup"] }
            };
        }

        /// <summary>
        /// Data context change event
        /// </summary>
        /// <param name="e"> Data context changed event arguments </param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base runs first, so any work it does on the new data context is done before the
            // view model is read below.
            base.OnViewDataContextChanged(e);

            // DataViewModel is obtained with an as cast, so the rest of this method relies on the
            // data context being an ActivitySlipDetailDataViewModel.
            var viewModel = DataViewModel;
            var subtotalValue = viewModel.SubtotalByGroup;

            // The column for the entity the rows are subtotalled by is collapsed, and the other
            // two stay visible; for example, Employee collapses EmpColumn and keeps CustColumn and
            // JobColumn, while any other value leaves all three visible.
            CustColumn.Visibility = subtotalValue == SubtotalBy.Customer ? Visibility.Collapsed : Visibility.Visible;
            EmpColumn.Visibility = subtotalValue == SubtotalBy.Employee ? Visibility.Collapsed : Visibility.Visible;
            JobColumn.Visibility = subtotalValue == SubtotalBy.Job ? Visibility.Collapsed : Visibility.Visible;

            // DeferRefresh batches the group removals and the addition below, so the items view
            // regroups once when the using block ends, not once per change.
            using (ReportDataListView.Items.DeferRefresh())
            {
                // Remove existing subtotal groups
                foreach (var group in _subTotalGroups)
                {
                    // All three registered groups are removed before one is added back, so
                    // switching the subtotal choice does not leave the previous subtotal group in
                    // Groups.
                    Groups.Remove(group.Value);
                }

                // Add the subtotal group required by the user
                if (_subTotalGroups.TryGetValue(subtotalValue, out var reportGroup))
                {
                    // This runs only when the chosen value has a registered group; any other value
                    // leaves the view without a subtotal group.
                    Groups.Add(reportGroup);
                    // SetupFooter skips handlers that are already attached, so calling this on
                    // every data context change does not stack duplicate Calc subscriptions on the
                    // same footer item.
                    SetupGroupFooter(reportGroup);
                }
            }

            // Update the group styles
            UpdateGroupStyles(true);
        }

        #region < Grand Total Footer >
        /// <summary>
        /// This method calculates the footer values for the 
        /// Grand total group.
        /// </summary>
        private void FooterGrandTotalCalc()
        {
            // Attaching the events for the Grand Total Group
            this.footerGrandUnits.Calc += footerGrandUnits_Calc;
            this.footerGrandBillableNo.Calc += footerGrandBillableNo_Calc;
            // From here on the grand footers share the activity group handlers and so follow the
            // same not-available rules. The AdjustNo, BilledNo and BalanceNo footers below are the
            // exceptions: they use grand-specific handlers that add the IsHourly check.
            this.footerGrandBillableAmt.Calc += BillableAmtFooter_Calc;
            this.footerGrandBilledAmt.Calc += BilledAmtFooter_Calc;
            this.footerGrandBalanceAmt.Calc += BalanceAmtFooter_Calc;
            this.footerGrandAmount.Calc += AmountFooter_Calc;
            this.footerGrandAdjustNo.Calc += footerGrandAdjustNo_Calc;
            this.footerGrandAdjustAmt.Calc += AdjustAmtFooter_Calc;
            this.footerGrandBilledNo.Calc += footerGrandBilledNo_Calc;
            this.footerGrandBalanceNo.Calc += footerGrandBalanceNo_Calc;
            this.footerGrandEstCost.Calc += EstCostFooter_Calc;
            this.footerGrandEstProfit.Calc += EstProfitFooter_Calc;
            this.footerGrandDaysOpen.Calc += DaysOpenFooter_Calc;
            this.footerGrandHours.Calc += HoursFooter_Calc;
            this.footerGrandAdjustHours.Calc += AdjustHoursFooter_Calc;
            this.footerGrandBilledHours.Calc += BilledHoursFooter_Calc;
            this.footerGrandBalanceHours.Calc += BalanceHoursFooter_Calc;
        }


        #endregion

        #region < Activity Group Footer_Calc >

        /// <summary>
        /// Hooks up events to footer items' Calc events.
        /// </summary>
        private void ActivityGroupFooterCalc()
        {
            // Attaching the footer events for the activity group
            TotalTextFooter.Calc += TotalTextFooter_Calc;
            // These handlers are the same methods that SetupGroupFooter attaches to the subtotal
            // group's footer, so the activity and subtotal totals follow identical rules.
            UnitsFooter.Calc += UnitsFooter_Calc;
            BillableNoFooter.Calc += BillableNoFooter_Calc;
            BillableAmtFooter.Calc += BillableAmtFooter_Calc;
            BilledAmtFooter.Calc += BilledAmtFooter_Calc;
            BalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            AmountFooter.Calc += AmountFooter_Calc;
            AdjustNoFooter.Calc += AdjustNoFooter_Calc;
            AdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            BilledNoFooter.Calc += BilledNoFooter_Calc;
            BalanceNoFooter.Calc += BalanceNoFooter_Calc;
            EstCostFooter.Calc += EstCostFooter_Calc;
            EstProfitFooter.Calc += EstProfitFooter_Calc;
            DaysOpenFooter.Calc += DaysOpenFooter_Calc;
            HoursFooter.Calc += HoursFooter_Calc;
            AdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            BilledHoursFooter.Calc += BilledHoursFooter_Calc;
            BalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }

        /// <summary>
        /// Each string must equal the Name of a footer item in the given group's footer; a name
        /// with no matching item is skipped without error, and that footer then gets no computed
        /// value.
        /// </summary>
        private void SetupGroupFooter(ReportGroup group)
        {
            SetupFooter(group, "TotalTextFooter", TotalTextFooter_Calc);
            SetupFooter(group, "UnitsFooter", UnitsFooter_Calc);
            SetupFooter(group, "BillableNoFooter", BillableNoFooter_Calc);
            SetupFooter(group, "BillableAmtFooter", BillableAmtFooter_Calc);
            SetupFooter(group, "BilledAmtFooter", BilledAmtFooter_Calc);
            SetupFooter(group, "BalanceAmtFooter", BalanceAmtFooter_Calc);
            SetupFooter(group, "AmountFooter", AmountFooter_Calc);
            SetupFooter(group, "AdjustNoFooter", AdjustNoFooter_Calc);
            SetupFooter(group, "AdjustAmtFooter", AdjustAmtFooter_Calc);
            SetupFooter(group, "BilledNoFooter", BilledNoFooter_Calc);
            SetupFooter(group, "BalanceNoFooter", BalanceNoFooter_Calc);
            SetupFooter(group, "EstCostFooter", EstCostFooter_Calc);
            SetupFooter(group, "EstProfitFooter", EstProfitFooter_Calc);
            SetupFooter(group, "DaysOpenFooter", DaysOpenFooter_Calc);
            SetupFooter(group, "HoursFooter", HoursFooter_Calc);
            SetupFooter(group, "AdjustHoursFooter", AdjustHoursFooter_Calc);
            SetupFooter(group, "BilledHoursFooter", BilledHoursFooter_Calc);
            SetupFooter(group, "BalanceHoursFooter", BalanceHoursFooter_Calc);
        }

        /// <summary>
        /// Only the first footer item whose Name matches is wired, and the handler is added only if
        /// it is absent, so repeated calls with the same group are idempotent.
        /// </summary>
        private static void SetupFooter(ReportGroup group, string name, GroupFooterTextCalcEventHandler handler)
        {
            var footer = group.Footer.Items.FirstOrDefault(f => f.Name == name);
            if (footer == null) return;
            if (footer.CalcHandlers.Contains(handler)) return;

            footer.Calc += handler;
        }

        /// <summary>
        /// Builds the "&lt;entity&gt; Total:" label from the group's Name, which holds the grouping
        /// key object; the entity text is chosen by the key's type. For example, a job group whose
        /// key has JobNo "J-7" yields "J-7 Total:", while an unrecognized key type gives the label
        /// with no entity text.
        /// </summary>
        private void TotalTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // With no group, the handler returns and leaves CalculationOutput as it was.
            if (e.Group == null) return;
            var entityText = string.Empty;

            if (e.Group.Name is RFActivitySlipDetailParentDataModel)
            {
                entityText = (e.Group.Name as RFActivitySlipDetailParentDataModel).Activity;
            }
            else if (e.Group.Name is RFCustomerSlipDetailParentDataModel)
            {
                entityText = (e.Group.Name as RFCustomerSlipDetailParentDataModel).CustomerName;
            }
            else if (e.Group.Name is RFEmployeeSlipDetailParentDataModel)
            {
                entityText = (e.Group.Name as RFEmployeeSlipDetailParentDataModel).EmpName;
            }
            else if (e.Group.Name is RFJobSlipDetailParentDataModel)
            {
                entityText = (e.Group.Name as RFJobSlipDetailParentDataModel).JobNo;
            }

            e.CalculationOutput = string.Format("{0} Total:", entityText);
        }

        /// <summary>
        /// Unlike UnitsFooter, the grand units total appears only when the primary filter's
        /// selected type is Hourly; otherwise the output is left unset.
        /// </summary>
        private void footerGrandUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || (!IsHourly))
            {
                return;
            }

            // Sum is given the whole grand group and recurses through any nested subgroups down to
            // the individual rows.
            var unitsValue = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(unitsValue);
        }

        private void footerGrandBillableNo_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || (!IsHourly))
            {
                return;
            }

            // Sum counts BillableNo only for active rows, so inactive slips add nothing to this
            // grand total.
            var billableNoValue = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(billableNoValue);
        }

        private void footerGrandAdjustNo_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || (!IsHourly))
            {
                return;
            }

            var adjustNoValue = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(adjustNoValue);
        }

        private void footerGrandBilledNo_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || (!IsHourly))
            {
                return;
            }

            var billedNoValue = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(billedNoValue);
        }

        private void footerGrandBalanceNo_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || (!IsHourly))
            {
                return;
            }

            var balanceNoValue = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(balanceNoValue);
        }

        /// <summary>
        /// Units has no status or type check, either here or in Sum, so every row contributes its
        /// Units.
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            var unitsValue = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(unitsValue);
        }

        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // When the helper flags the group by activity status, the footer shows the
            // not-available text in place of a number, and Sum is never called.
            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var billableNoValue = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(billableNoValue);
        }

        private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var billableAmtValue = Sum(e.Group, "BillableAmount");
            // The "c" format renders the decimal as currency using the current culture's symbol
            // and separators.
            e.CalculationOutput = billableAmtValue.ToString("c");
        }

        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var billedAmtValue = Sum(e.Group, "BilledAmount");
            e.CalculationOutput = billedAmtValue.ToString("c");
        }

        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var balanceAmtValue = Sum(e.Group, "BalanceAmount");
            e.CalculationOutput = balanceAmtValue.ToString("c");
        }

        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var amountValue = Sum(e.Group, "Amount");
            e.CalculationOutput = amountValue.ToString("c");
        }

        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var adjustNoValue = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(adjustNoValue);
        }

        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var adjustAmtValue = Sum(e.Group, "AdjustAmt");
            e.CalculationOutput = adjustAmtValue.ToString("c");
        }

        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var billedNoValue = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(billedNoValue);
        }

        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var balanceNoValue = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(balanceNoValue);
        }

        private void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // EstCost checks activity type rather than status, which matches Sum adding EstCost
            // only for hourly rows.
            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var estCostValue = Sum(e.Group, "EstCost");
            e.CalculationOutput = estCostValue.ToString("c");
        }

        private void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var estProfitValue = Sum(e.Group, "EstProfit");
            e.CalculationOutput = estProfitValue.ToString("c");
        }

        private void DaysOpenFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            var daysOpenValue = Sum(e.Group, "DaysOpen");
            // With the custom format "#,###.##", 1234.5 renders as "1,234.5"; a total of zero
            // renders as an empty string, because every placeholder is optional.
            e.CalculationOutput = daysOpenValue.ToString("#,###.##");
        }

        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // Hours is blocked by the type check only, and Sum adds hours from hourly rows whether
            // they are active or not.
            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var hourValue = Sum(e.Group, "Hours");
            e.CalculationOutput = DecimalConverter.Convert(hourValue);
        }

        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // Adjusted hours need both checks to pass, which mirrors Sum counting AdjustHours only
            // for rows that are both hourly and active.
            if (TimeBillingHelper.CheckforGroupActivityStatus(e) ||
                TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var adjustHoursValue = Sum(e.Group, "AdjustHours");
            e.CalculationOutput = DecimalConverter.Convert(adjustHoursValue);
        }

        private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e) ||
                TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var billedHoursValue = Sum(e.Group, "BilledHours");
            e.CalculationOutput = DecimalConverter.Convert(billedHoursValue);
        }

        private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e) ||
                TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var balanceHoursValue = Sum(e.Group, "BalanceHours");
            e.CalculationOutput = DecimalConverter.Convert(balanceHoursValue);
        }

        /// <summary>
        /// Returns zero for a null or empty group. Otherwise it walks the group's items: it
        /// recurses into nested groups and, for each activity log row, adds the field named by
        /// fieldName, subject to that field's filter. Items of any other type, and a field name not
        /// listed below, contribute nothing.
        /// </summary>
        private static decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if ((group == null) || (group.Items.Count == 0))
            {
                return decimal.Zero;
            }

            decimal sumValue = 0;
            foreach (var groupItem in group.Items)
            {
                if (groupItem is CollectionViewGroup)
                {
                    sumValue += Sum(groupItem as CollectionViewGroup, fieldName);
                }
                else if (groupItem is RFActivityLogBaseDataModel)
                {
                    var item = groupItem as RFActivityLogBaseDataModel;
                    // Worked example for a group holding an active hourly row with 2 hours, an
                    // inactive hourly row with 3 and an active fixed row with 5: "Hours" sums to 5
                    // (2+3), while "BilledHours" includes only the first row.
                    var isHourly = (item.ActivityType == ActivityType.Hourly);
                    // Status and type are read once per row and then serve whichever field is
                    // being summed.
                    var isActive = (item.ActivityStatus == ActivityStatus.Active);

                    if (fieldName == "Units")
                    {
                        sumValue += item.Units;
                    }
                    else if (fieldName == "BillableNo")
                    {
                        // The fields from BillableNo through BalanceNo are filtered on active
                        // status alone, so an inactive row adds zero whatever its activity type.
                        sumValue += isActive ? item.BillableNo : decimal.Zero;
                    }
                    else if (fieldName == "BillableAmount")
                    {
                        sumValue += isActive ? item.BillableAmount : decimal.Zero;
                    }
                    else if (fieldName == "BilledAmount")
                    {
                        sumValue += isActive ? item.BilledAmount : decimal.Zero;
                    }
                    else if (fieldName == "BalanceAmount")
                    {
                        sumValue += isActive ? item.BalanceAmount : decimal.Zero;
                    }
                    else if (fieldName == "Amount")
                    {
                        sumValue += isActive ? item.Amount : decimal.Zero;
                    }
                    else if (fieldName == "AdjustNo")
                    {
                        sumValue += isActive ? item.AdjustNo : decimal.Zero;
                    }
                    else if (fieldName == "AdjustAmt")
                    {
                        // The key "AdjustAmt" reads the AdjustAmount property, so callers must
                        // pass "AdjustAmt" and not the property name.
                        sumValue += isActive ? item.AdjustAmount : decimal.Zero;
                    }
                    else if (fieldName == "BilledNo")
                    {
                        sumValue += isActive ? item.BilledNo : decimal.Zero;
                    }
                    else if (fieldName == "BalanceNo")
                    {
                        sumValue += isActive ? item.BalanceNo : decimal.Zero;
                    }
                    else if (fieldName == "Hours")
                    {
                        sumValue += isHourly ? item.Hours : decimal.Zero;
                    }
                    else if (fieldName == "AdjustHours")
                    {
                        // The non-short-circuit & on two precomputed booleans gives the same
                        // result as &&: the row counts only when it is both hourly and active.
                        sumValue += (isHourly & isActive) ? item.AdjustHours : decimal.Zero;
                    }
                    else if (fieldName == "BilledHours")
                    {
                        sumValue += (isHourly & isActive) ? item.BilledHours : decimal.Zero;
                    }
                    else if (fieldName == "BalanceHours")
                    {
                        sumValue += (isHourly & isActive) ? item.BalanceHours : decimal.Zero;
                    }
                    else if (fieldName == "EstCost")
                    {
                        // EstCost and EstProfit are filtered on type alone, so inactive hourly
                        // rows still contribute.
                        sumValue += isHourly ? item.EstCost : decimal.Zero;
                    }
                    else if (fieldName == "EstProfit")
                    {
                        sumValue += isHourly ? item.EstProfit : decimal.Zero;
                    }
                    else if (fieldName == "DaysOpen")
                    {
                        // A row with no DaysOpen value counts as zero, so it lowers nothing and
                        // does not break the total.
                        sumValue += (item.DaysOpen.HasValue ? item.DaysOpen.Value : 0);
                    }
                }
            }

            return sumValue;
        }



        #endregion < Activity Group Footer_Calc >

        /// <summary>
        /// <see cref="ReportView.IsCellDrilldownEnable"/>
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="dataModel">Data model</param>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows that are not activity log models, such as group header items, are never
            // drillable.
            var item = dataModel as RFActivityLogBaseDataModel;
            if (item == null)
            {
                return false;
            }

            // The decision for a real row is left entirely to the helper, based on the column and
            // the row's data.
            return TimeBillingHelper.CheckCellDrilldownEnable(columnName, item);
        }

        /// <summary>
        /// <see cref="ReportView.OnReportDrilldown"/>
        /// </summary>
        /// <param name="drillDownArgs">Drilldown parameters</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns carrying the record-specific argument type are handled;
            // any other drilldown is ignored by this override.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel dataModel;
                string columnName;

                // The column name and row model come from the drilldown arguments; if they cannot
                // be resolved, nothing happens.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // The helper performs the drilldown for the resolved column and row.
                TimeBillingHelper.CheckReportDrilldown(columnName, dataModel);
            }
        }

        #region <Properties & Methods>

        /// <summary>
        /// Gets the view data model
        /// </summary>
        protected new ActivitySlipDetailDataViewModel DataViewModel => base.DataViewModel as ActivitySlipDetailDataViewModel;

        /// <summary>
        /// Gets the boolean value to check if the report type is hourly
        /// </summary>
        protected bool IsHourly => DataViewModel.PrimaryFiltersView.SelectedType.Equals(ActivityType.Hourly);


        /// <summary>
        /// Sets the base report view title and date fields
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // The date range field is set only when a view model is present and both dates have
            // values; otherwise the field is left untouched.
            if (DataViewModel != null)
            {
                if (DataViewModel.StartDate != null)
                {
                    if (DataViewModel.EndDate != null)
                    {
                        // The casts unwrap the dates, whose presence the enclosing null checks
                        // already confirmed.
                        SetReportDateRangeField((DateTime)DataViewModel.StartDate,
                            (DateTime)DataViewModel.EndDate);
                    }
                }
            }
        }

        #endregion <Properties & Methods>
    }
}
