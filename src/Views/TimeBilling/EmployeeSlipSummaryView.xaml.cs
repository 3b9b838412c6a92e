/*
 * Code-behind for a grouped time-billing report that attaches footer text calculators to two sets
 * of footer cells, the per-employee group footers and the grand-total footers, all backed by the
 * same handlers. Each handler sums one field of the RFActivityLogBaseDataModel rows under the
 * CollectionViewGroup it is given, recursing through nested groups, and formats the result as
 * currency or through DecimalConverter. The subtotal group's header and footer start collapsed and
 * are later shown or hidden from the view properties when the data context changes, or from a
 * "ShowSubtotal" property change; both paths then refresh group styles. Count-type footers are
 * filled only when the view model reports an hourly report, and the report date range is set only
 * when both dates exist.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Reports.Services;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
	/// <summary>
	/// Interaction logic for EmployeeSlipSummaryView.xaml
	/// </summary>
	public partial class EmployeeSlipSummaryView
    {
		#region Constructors

		/// <summary>
		/// Wires every footer handler once per view instance; since the constructor runs once, each
		/// footer cell gets exactly one subscription per handler, and calling either registration
		/// method again would make that footer's handler run twice per calculation.
		/// </summary>
		public EmployeeSlipSummaryView()
		{
			// Must run before anything else here, because SubTotalGroup and all footer cells
			// referenced below are the named elements this call creates; touching them earlier
			// would hit null references.
			InitializeComponent();

		    // Subtotals stay hidden until OnViewDataContextChanged or a "ShowSubtotal" change
		    // decides otherwise, so the report does not briefly show empty subtotal rows.
		    SubTotalGroup.GroupHeaderVisiblity = Visibility.Collapsed;
            SubTotalGroup.GroupFooterVisiblity = Visibility.Collapsed;

            EmployeeGroupFooterCalc();
            FooterGrandTotalCalc();
		}

		#endregion Constructors

        #region Properties

        /// <summary>
        /// Plain cast of the base DataViewModel: it throws if another view-model type is assigned,
        /// and the instance footer handlers that read IsHourly need it to be set before footers are
        /// calculated.
        /// </summary>
        private EmployeeSlipSummaryDataViewModel ViewModel
        {
            get { return (EmployeeSlipSummaryDataViewModel)DataViewModel; }
        }

        #endregion Properties

        #region Methods

		/// <summary>
		/// Reacts to report option changes by tag; only the "ShowSubtotal" tag changes visibility
		/// here, but any non-empty tag triggers a group style refresh.
		/// </summary>
		protected override void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e)
        {
			// An empty or null tag is ignored completely, including the style refresh below.
			if (!string.IsNullOrEmpty(e.PropertyTag))
				{
				bool newValue = false;
				// NewValue is read through its string form, so "True" or "true" give true, while
				// null or text such as "yes" leave newValue false and therefore hide the subtotal
				// rows.
				if (e.NewValue != null) { bool.TryParse(e.NewValue.ToString(), out newValue); }

                // Header and footer are always switched together so a subtotal group never shows
                // one without the other.
                if (e.PropertyTag == "ShowSubtotal")
				    {
                    SubTotalGroup.GroupHeaderVisiblity = newValue ? Visibility.Visible : Visibility.Collapsed;
                    SubTotalGroup.GroupFooterVisiblity = newValue ? Visibility.Visible : Visibility.Collapsed;
                    }

                //Groups Styles Updating
                UpdateGroupStyles(false);

				}
        }

        /// <summary>
        /// Runs the base handling first, then rebuilds subtotal visibility from the current view
        /// properties so a newly bound report reflects its saved "subtotal by" choice.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // Assumes the view properties are TimeBillingDataViewProperties; any other type makes
            // this cast throw.
            var viewProperties = (TimeBillingDataViewProperties)ViewModel.ReportDataViewProperties;

            // The same flag drives header and footer, matching the "ShowSubtotal" path in
            // OnReportDataViewPropertyChanged.
            SubTotalGroup.GroupHeaderVisiblity = viewProperties.IsSubtotalByChecked ? Visibility.Visible : Visibility.Collapsed;
            SubTotalGroup.GroupFooterVisiblity = viewProperties.IsSubtotalByChecked ? Visibility.Visible : Visibility.Collapsed;

            //Groups Styles Updating
            UpdateGroupStyles(false);
        }

        /// <summary>
        /// Grand-total cells reuse the group handlers; what gets summed depends only on the group
        /// handed in through e.Group, so the same code yields per-employee and overall totals.
        /// </summary>
        private void FooterGrandTotalCalc()
        {
            footerGrandBillableAmt.Calc += new GroupFooterTextCalcEventHandler(BillableAmtFooter_Calc);
            footerGrandBilledAmt.Calc += new GroupFooterTextCalcEventHandler(BilledAmtFooter_Calc);
            footerGrandBalanceAmt.Calc += new GroupFooterTextCalcEventHandler(BalanceAmtFooter_Calc);
            footerGrandAmount.Calc += new GroupFooterTextCalcEventHandler(AmountFooter_Calc);
            footerGrandAdjustAmt.Calc += new GroupFooterTextCalcEventHandler(AdjustAmtFooter_Calc);
            footerGrandEstCost.Calc += new GroupFooterTextCalcEventHandler(EstCostFooter_Calc);
            footerGrandEstProfit.Calc += new GroupFooterTextCalcEventHandler(EstProfitFooter_Calc);
            footerGrandHours.Calc += new GroupFooterTextCalcEventHandler(HoursFooter_Calc);
            footerGrandAdjustHours.Calc += new GroupFooterTextCalcEventHandler(AdjustHoursFooter_Calc);
            footerGrandBilledHours.Calc += new GroupFooterTextCalcEventHandler(BilledHoursFooter_Calc);
            footerGrandBalanceHours.Calc += new GroupFooterTextCalcEventHandler(BalanceHoursFooter_Calc);
            footerGrandUnitsFooter.Calc += new GroupFooterTextCalcEventHandler(UnitsFooter_Calc);
            footerGrandBillableNoFooter.Calc += new GroupFooterTextCalcEventHandler(BillableNoFooter_Calc);
            footerGrandAdjustNoFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustNoFooter_Calc);
            footerGrandBilledNoFooter.Calc += new GroupFooterTextCalcEventHandler(BilledNoFooter_Calc);
            footerGrandBalanceNoFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceNoFooter_Calc);

        }

        /// <summary>
        /// Per-employee footers cover the same sixteen fields as the grand totals, each bound to
        /// the handler with the matching field name.
        /// </summary>
        private void EmployeeGroupFooterCalc()
        {
            BillableAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BillableAmtFooter_Calc);
            BilledAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BilledAmtFooter_Calc);
            BalanceAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceAmtFooter_Calc);
            AmountFooter.Calc += new GroupFooterTextCalcEventHandler(AmountFooter_Calc);
            AdjustAmtFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustAmtFooter_Calc);
            EstCostFooter.Calc += new GroupFooterTextCalcEventHandler(EstCostFooter_Calc);
            EstProfitFooter.Calc += new GroupFooterTextCalcEventHandler(EstProfitFooter_Calc);
            UnitsFooter.Calc += new GroupFooterTextCalcEventHandler(UnitsFooter_Calc);
            BillableNoFooter.Calc += new GroupFooterTextCalcEventHandler(BillableNoFooter_Calc);
            AdjustNoFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustNoFooter_Calc);
            BilledNoFooter.Calc += new GroupFooterTextCalcEventHandler(BilledNoFooter_Calc);
            BalanceNoFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceNoFooter_Calc);
            HoursFooter.Calc += new GroupFooterTextCalcEventHandler(HoursFooter_Calc);
            AdjustHoursFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustHoursFooter_Calc);
            BilledHoursFooter.Calc += new GroupFooterTextCalcEventHandler(BilledHoursFooter_Calc);
            BalanceHoursFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceHoursFooter_Calc);

        }

        /// <summary>
        /// Used to calculate the Units in case the Activity Log Details is for Hourly type
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Non-hourly reports and empty groups return before any output is set, so count-type
            // footers get no value from this handler; the handler is not static because it reads
            // ViewModel.IsHourly.
            if ((e.Group == null) || (e.Group.Items.Count == 0) || ViewModel.IsHourly == false)
            {
                return;
            }

            // The sum is passed to DecimalConverter with a null parameter, the same numeric
            // formatting used by the hours footers, rather than currency.
            decimal sumColVal = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Billable No in case the Activity Log Details is for Hourly type
        /// </summary>
        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same hourly-only guard as the Units footer; the billable, adjust, billed and balance
            // count footers all share it.
            if ((e.Group == null) || (e.Group.Items.Count == 0) || ViewModel.IsHourly == false)
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Adjust No in case the Activity Log Details is for Hourly type
        /// </summary>
        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || ViewModel.IsHourly == false)
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Billed No in case the Activity Log Details is for Hourly type
        /// </summary>
        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || ViewModel.IsHourly == false)
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Balance No in case the Activity Log Details is for Hourly type
        /// </summary>
        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || ViewModel.IsHourly == false)
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Billable Amount if the Activity Log Details is for Hourly and Non-Hourly also.
        /// </summary>
        private static void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Amount footers have no hourly check, so they are filled for every report type; being
            // static they cannot read the view model.
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // Key passed to Sum must match a case label there exactly, otherwise the footer shows
            // a zero total.
            decimal sumColVal = Sum(e.Group, "BillableAmount");

            // The "c" format uses the current culture's currency pattern, e.g. a sum of 1234.5
            // shows as $1,234.50 under an en-US culture.
            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Billed Amount if the Activity Log Details is for Hourly and Non-Hourly also.
        /// </summary>
        private static void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BilledAmount");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Balance Amount if the Activity Log Details is for Hourly and Non-Hourly also.
        /// </summary>
        private static void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BalanceAmount");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Amount
        /// </summary>
        private static void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "Amount");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Adjust Amt
        /// </summary>
        private static void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // "AdjustAmt" is the Sum key; Sum maps it to the AdjustAmount property of each row.
            decimal sumColVal = Sum(e.Group, "AdjustAmt");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Est. Cost
        /// </summary>
        private static void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "EstCost");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Est. Profit
        /// </summary>
        private static void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "EstProfit");

            e.CalculationOutput = sumColVal.ToString("c");
        }

        /// <summary>
        /// Used to calculate the Sum of Column Hours in the report
        /// </summary>
        private static void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Hours footers are filled for both hourly and non-hourly reports, unlike the count
            // footers.
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "Hours");

            // Hours are formatted through DecimalConverter rather than as currency.
            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Sum of Column Adjust Hours in the report
        /// </summary>
        private static void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "AdjustHours");

            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Sum of Column Billed Hours in the report
        /// </summary>
        private static void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BilledHours");

            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to calculate the Sum of Column Balance Hours in the report
        /// </summary>
        private static void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal sumColVal = Sum(e.Group, "BalanceHours");

            e.CalculationOutput = DecimalConverter.Convert(sumColVal, null);
        }

        /// <summary>
        /// Used to Sum Activity Log custom group columns
        /// </summary>
        private static decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if ((group == null) || group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = decimal.Zero;
            // A group's items are either nested subgroups (when several grouping levels are
            // active, such as the subtotal level under each employee) or leaf rows.
            foreach (Object obj in group.Items)
            {
                // Nested groups are summed recursively, e.g. a group holding a subgroup with rows
                // of 1.5 and 2 Hours plus a direct row of 0.5 totals 4.0.
                if (obj is CollectionViewGroup)
                {
                    total += Sum(obj as CollectionViewGroup, fieldName);
                }
                else if (obj is RFActivityLogBaseDataModel)
                {
                    // Items that are neither groups nor RFActivityLogBaseDataModel rows fall
                    // through both branches and add nothing.
                    var helpEntry = obj as RFActivityLogBaseDataModel;

                    // An unrecognised field name matches no case, so every row adds nothing and
                    // the total stays 0 rather than raising an error.
                    switch (fieldName)
                    {
                        case "Units":
                            total += helpEntry.Units;
                            break;
                        case "BillableNo":
                            total += helpEntry.BillableNo;
                            break;
                        case "AdjustNo":
                            total += helpEntry.AdjustNo;
                            break;
                        case "BilledNo":
                            total += helpEntry.BilledNo;
                            break;
                        case "BalanceNo":
                            total += helpEntry.BalanceNo;
                            break;
                        case "BilledAmount":
                            total += helpEntry.BilledAmount;
                            break;
                        case "BillableAmount":
                            total += helpEntry.BillableAmount;
                            break;
                        case "BalanceAmount":
                            total += helpEntry.BalanceAmount;
                            break;
                        case "Amount":
                            total += helpEntry.Amount;
                            break;
                        // Key differs from the property name: "AdjustAmt" reads AdjustAmount.
                        case "AdjustAmt":
                            total += helpEntry.AdjustAmount;
                            break;
                        case "Hours":
                            total += helpEntry.Hours;
                            break;
                        case "AdjustHours":
                            total += helpEntry.AdjustHours;
                            break;
                        case "BilledHours":
                            total += helpEntry.BilledHours;
                            break;
                        case "BalanceHours":
                            total += helpEntry.BalanceHours;
                            break;
                        case "EstCost":
                            total += helpEntry.EstCost;
                            break;
                        case "EstProfit":
                            total += helpEntry.EstProfit;
                            break;
                    }
                }
            }
            return total;
        }

	    /// <summary>
	    /// Sets the report's date range field only when both StartDate and EndDate have values;
	    /// with either missing, no date range is set by this override.
	    /// </summary>
	    protected override void SetBaseReportFields()
	    {
            //Date Range
            if (ViewModel.StartDate.HasValue && ViewModel.EndDate.HasValue)
                SetReportDateRangeField(ViewModel.StartDate.Value, ViewModel.EndDate.Value);
        } 
		#endregion Methods
	}
}
