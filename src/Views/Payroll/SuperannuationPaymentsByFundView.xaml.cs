/*
 * Report view for superannuation payments grouped by fund, with footer labels and totals for fund,
 * employee and category groups, and drilldown into the records behind cells and fund headers. Fund
 * and employee totals are looked up in dictionaries precomputed on the
 * SuperannuationPaymentsByFundDataViewModel, keyed by fund id and by fund id plus card id.
 * Category totals are computed from the group itself when the footer renders. OnReportDrilldown
 * opens read-only windows through RFDataViewModelFactory and picks the window from the clicked
 * column, while IsCellDrilldownEnable decides which columns offer drilldown at all.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using System.Windows;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	/// <summary>
	/// Interaction logic for SuperannuationPaymentsByFundView.xaml
	/// </summary>
    public partial class SuperannuationPaymentsByFundView : ReportView
	{
		#region Fields

        /// <summary>
        /// Currently-calculating category sum.
        /// </summary>
        private Double _sumCategoryAmount;

		#endregion Fields

		#region Constructor

		public SuperannuationPaymentsByFundView()
		{
			InitializeComponent();

            // Each footer text field raises Calc as its group footer renders; these six handlers
            // supply the three label texts and the three matching totals.
            this.superannuationFooterTotalLabel.Calc += new GroupFooterTextCalcEventHandler(this.SuperannuationFooterTotalLabelCalc);
            this.employeeTotalLabel.Calc += new GroupFooterTextCalcEventHandler(this.EmployeeTotalLabelCalc);
            this.categoryTotalLabel.Calc += new GroupFooterTextCalcEventHandler(this.CategoryTotalLabelCalc);
            this.categoryTotal.Calc += new GroupFooterTextCalcEventHandler(this.CategoryTotalCalc);
            this.employeeTotal.Calc += new GroupFooterTextCalcEventHandler(this.EmployeeTotalCalc);
            this.superannuationFooterAmount.Calc += new GroupFooterTextCalcEventHandler(this.SuperannuationFooterAmountCalc);
		}

		#endregion Constructor

		#region Methods

        /// <summary>
        /// Set base report fields
        /// </summary>
        /// <remarks>Main purpose is to set date range string</remarks>
        protected override void SetBaseReportFields()
        {
            // Nothing is shown until a data view model is attached; the date range text then comes
            // from the view model's FromDate and ToDate.
            if (this.DataViewModel != null)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;

                var dataViewModel = this.DataViewModel as SuperannuationPaymentsByFundDataViewModel;
                // The view model must be a SuperannuationPaymentsByFundDataViewModel and both
                // dates must hold values here, since Nullable.Value throws
                // InvalidOperationException on a missing date.
                this.SetReportDateRangeField(dataViewModel.FromDate.Value, dataViewModel.ToDate.Value);
            }
        }

        /// <summary>
        /// Handles group calculations for superannuation footer
        /// </summary>
        /// <param name="sender">Sender sending the event</param>
        /// <param name="e">Group events arguments</param>
        private void SuperannuationFooterTotalLabelCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A footer raised without a group keeps whatever output it already had; each label and
            // total handler skips a null group in the same way.
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = RFStrings.Report_Total_Fund;
        }

        /// <summary>
        /// Handles group calculations for employee footer
        /// </summary>
        /// <param name="sender">Sender sending the event</param>
        /// <param name="e">Group events arguments</param>
        private void EmployeeTotalLabelCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = RFStrings.Report_Total_Employee;
        }

        /// <summary>
        /// Handles group calculations for category footer
        /// </summary>
        /// <param name="sender">Sender sending the event</param>
        /// <param name="e">Group events arguments</param>
        private void CategoryTotalLabelCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = RFStrings.Report_Total_Category;
        }

        /// <summary>
        /// Handles group calculations for superannuation amount footer
        /// </summary>
        /// <param name="sender">Sender sending the event</param>
        /// <param name="e">Group events arguments</param>
        private void SuperannuationFooterAmountCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            var dataViewModel = this.DataViewModel as SuperannuationPaymentsByFundDataViewModel;

            // The fund group's Name must be an RFSuperannuationPaymentsByFundDetails, or this cast
            // throws InvalidCastException; its Id is the key into FundTotals.
            int fundId = ((RFSuperannuationPaymentsByFundDetails)e.Group.Name).Id;

            // A fund with no entry in FundTotals yields null rather than a KeyNotFoundException
            // from the indexer.
            decimal? value = !dataViewModel.FundTotals.ContainsKey(fundId) ? null : dataViewModel.FundTotals[fundId];

            // A found total prints in the current culture's currency format, for example 1250.5 as
            // $1,250.50 under an Australian culture. A missing one prints the literal "0.0" with
            // no currency symbol.
            e.CalculationOutput = value.HasValue ? value.Value.ToString("c") : "0.0";
        }

        /// <summary>
        /// Handles group calculations for category footer
        /// </summary>
        /// <param name="sender">Sender sending the event</param>
        /// <param name="e">Group events arguments</param>
        private void CategoryTotalCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                // Unlike the fund and employee footers, the category total comes from
                // Helper.CalcSum over the group itself with the "Amount" property name, not from a
                // view model dictionary. Each call overwrites _sumCategoryAmount, so it holds the
                // value of the most recently rendered category.
                this._sumCategoryAmount = Helper.CalcSum(e.Group, "Amount");
                e.CalculationOutput = this._sumCategoryAmount.ToString("c");
            }
        }

        /// <summary>
        /// Fills an employee footer with that employee's total within the fund, taken from the view
        /// model's FundEmployeeTotals.
        /// </summary>
        private void EmployeeTotalCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            var dataViewModel = this.DataViewModel as SuperannuationPaymentsByFundDataViewModel;

            int fundId = ((RFSuperannuationPaymentsByFundEmployeeGroup)e.Group.Name).FundId;
            int cardId = ((RFSuperannuationPaymentsByFundEmployeeGroup)e.Group.Name).CardId;
            // Tuple<int, int> compares by value, so this new key matches the dictionary entry
            // built for the same fund and card. The group's Name must be an
            // RFSuperannuationPaymentsByFundEmployeeGroup, or the casts above throw.
            Tuple<int, int> key = new Tuple<int, int>(fundId, cardId);
            decimal? value = !dataViewModel.FundEmployeeTotals.ContainsKey(key) ? null : dataViewModel.FundEmployeeTotals[key];

            // As with fund totals, an employee with no entry shows "0.0" and a found total shows
            // in currency format.
            e.CalculationOutput = value.HasValue ? value.Value.ToString("c") : "0.0";
        }

        /// <summary>
        /// Is drilldown enable for a given cell on the report
        /// </summary>
        /// <param name="columnName">Column where the cell value belongs to</param>
        /// <param name="dataModel">Report data model</param>
        /// <returns>true if drilldown is allowed for an instance of the given cell</returns>
        /// <remarks>Method used to decorate cells with drilldown visuals and functionality</remarks>
        protected override Boolean IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            // Only these eight columns are marked for drilldown. OnReportDrilldown handles
            // CardName, SuperAnnuationCategory and EmployeeMemberNumber by name and sends the
            // other five to its default branch, which opens the payment event.
            return columnName == "CardName"
                || columnName == "SuperAnnuationCategory"
                || columnName == "EmployeeMemberNumber"
                || columnName == "PayPeriodStart"
                || columnName == "PayPeriodEnd"
                || columnName == "PaidDate"
                || columnName == "Amount"
                || columnName == "Method";
        }

        /// <summary>
        /// Report drilldown event handler
        /// </summary>
        /// <param name="drillDownArgs">Event arguments</param>
        /// <remarks>Base method implemented to provide drilldown behaviour for report</remarks>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // For instance, create an entity view for a data record item in the report
            var dataRecordArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;

            // Cell clicks arrive as data record drilldowns. Anything else falls to the group
            // header branch below, including a data record drilldown whose arguments are not
            // ReportDataRecordDrilldownEventArgs.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && dataRecordArgs != null)
            {
                RFSuperannuationPaymentsByFundDataModel superannuationPaymentsByFundDataModel;
                String propertyName;

                // If the clicked cell cannot be resolved to a column name and row model, the click
                // does nothing.
                if (this.GetDrilldownCellDetails(drillDownArgs, out propertyName, out superannuationPaymentsByFundDataModel))
                {
                    Object[] args;

                    switch (propertyName)
                    {
                        case "CardName":
                            // CardName and EmployeeMemberNumber both open the employee card for
                            // CardId; this one opens the standard details, the other the payroll
                            // details page.
                            args = new Object[] { CardType.Employee, CardDetailType.Standard };

                            RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), superannuationPaymentsByFundDataModel.CardId, EditMode.Read, args);
                            break;

                        case "SuperAnnuationCategory":
                            // These defaults apply to any contribution type text not listed below:
                            // the expense payroll category interface with a Superannuation
                            // Guarantee basis.
                            Type t = typeof(ISuperannuationExpensePayrollCategory);
                            SuperannuationContributionBasis basis = SuperannuationContributionBasis.SuperannuationGuarantee;

                            // The contribution type text picks the category interface and basis.
                            // The two after-tax deduction types and salary sacrifice switch to
                            // deduction interfaces, while expense types keep the expense interface
                            // and change only the basis. Matching is exact and case-sensitive.
                            switch (superannuationPaymentsByFundDataModel.SuperannuationContributionType)
                            {
                                case "Employee Additional (deduction)":
                                    t = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                                    basis = SuperannuationContributionBasis.EmployeeAdditionalDeduction;
                                    break;

                                case "Spouse (deduction)":
                                    t = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                                    basis = SuperannuationContributionBasis.Spouse;
                                    break;

                                case "Employee Additional (expense)":
                                    basis = SuperannuationContributionBasis.EmployeeAdditionalExpense;
                                    break;

                                case "Productivity (expense)":
                                    basis = SuperannuationContributionBasis.Productivity;
                                    break;

                                case "Redundancy (expense)":
                                    basis = SuperannuationContributionBasis.Redundancy;
                                    break;

                                case "Superannuation Guarantee (expense)":
                                    basis = SuperannuationContributionBasis.SuperannuationGuarantee;
                                    break;

                                case "Salary Sacrifice (deduction)":
                                    t = typeof(ISuperannuationDeductionBeforeTaxPayrollCategory);
                                    basis = SuperannuationContributionBasis.SalarySacrifice;
                                    break;
                            }

                            args = new Object[] { basis };

                            // The window is keyed by SuperAnnuationCategoryId and receives the
                            // chosen basis as its only extra argument.
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.SuperannuationPayrollCategory, t, superannuationPaymentsByFundDataModel.SuperAnnuationCategoryId, EditMode.Read, args);

                            break;

                        case "EmployeeMemberNumber":
                            args = new Object[] { CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.PayrollDetails };

                            RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), superannuationPaymentsByFundDataModel.CardId, EditMode.Read, args);
                            break;

                        default:
                            // A Method of exactly "PL" opens the pay liability event and any other
                            // value opens the pay superannuation event, both for PaymentEventId.
                            // This branch serves PayPeriodStart, PayPeriodEnd, PaidDate, Amount
                            // and Method.
                            if (superannuationPaymentsByFundDataModel.Method == "PL")
                            {
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.PayLiabilityEvent, typeof(IPayLiabilityEvent), superannuationPaymentsByFundDataModel.PaymentEventId, EditMode.Read, null);
                            }
                            else
                            {
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.PaySuperannuationEvent, typeof(IPaySuperannuationEvent), superannuationPaymentsByFundDataModel.PaymentEventId, EditMode.Read, null);
                            }

                            break;
                    }
                }
            }
            else
            {
                RFSuperannuationPaymentsByFundDetails superannuationPaymentsByFundDetails;

                // Only a group header whose group resolves to fund details opens a window, showing
                // that superannuation fund by its Id; other headers and drilldown types are
                // ignored.
                if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && (drillDownArgs as ReportGroupHeaderDrilldownEventArgs) != null && this.GetDrilldownGroup(drillDownArgs, out superannuationPaymentsByFundDetails))
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.SuperannuationFund, typeof(ISuperannuationFund), superannuationPaymentsByFundDetails.Id, EditMode.Read, null);
                }
            }
        }

		#endregion Methods
	}
}
