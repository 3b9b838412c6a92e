/*
 * Code-behind for a superannuation payments by employee report. The constructor attaches four
 * group-footer Calc handlers: two set fixed label text, one sums the Amount column of a category
 * group, and one looks up a precomputed employee total on the view model by the group's card id.
 * SetBaseReportFields fills the date range field when both dates exist. Drilldown opens the
 * employee card, superannuation category or payment event behind a clicked data cell, or the
 * superannuation fund behind a clicked group header.
 */
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationPaymentsByEmployeeView.xaml
    /// </summary>
    public partial class SuperannuationPaymentsByEmployeeView : Base.ReportView
    {
        /// <summary>
        /// Holds the last category total computed by CategoryTotalCalc; each category footer
        /// calculation overwrites it.
        /// </summary>
        private double _sumCategoryAmount;
      
        public SuperannuationPaymentsByEmployeeView()
        {
            this.InitializeComponent();
            superannuationFooterTotalLabel.Calc += SuperannuationFooterTotalLabelCalc;
            categoryTotalLabel.Calc += CategoryTotalLabelCalc;
            categoryTotal.Calc += CategoryTotalCalc;
            // The handlers are attached after InitializeComponent so the named footer elements
            // exist.
            superannuationFooterAmount.Calc += SuperannuationFooterAmountCalc;
        }
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
            {
                return;
            }
            // The range field is shown whenever a view model exists; dates are applied only when
            // the model is this type and has both.
            ReportDateRangeField.Visibility = Visibility.Visible;

            var model = DataViewModel as SuperannuationPaymentsByEmployeeDataViewModel;
            if (model is not null)
            {
                if (model.FromDate.HasValue && model.ToDate.HasValue)
                {
                    SetReportDateRangeField(model.FromDate.Value, model.ToDate.Value);
                }
            }
        }
        private void SuperannuationFooterTotalLabelCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Without a group, the footer output is left unchanged.
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = RFStrings.Total;
        }
        private void CategoryTotalLabelCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = RFStrings.Report_Total_Category;
        }
        private void SuperannuationFooterAmountCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }
           

            SuperannuationPaymentsByEmployeeDataViewModel model = this.DataViewModel as SuperannuationPaymentsByEmployeeDataViewModel;
            // The group's Name holds the employee group object, whose CardId keys the view model's
            // EmployeeTotals dictionary.
            int cardId = ((RFSuperannuationPaymentsByFundEmployeeGroup)e.Group.Name).CardId;
            decimal? employeeTotal = model.EmployeeTotals.ContainsKey(cardId) ? model.EmployeeTotals[cardId] : null;
            // An employee with no entry in EmployeeTotals shows the literal text 0.0 rather than a
            // currency-formatted value.
            e.CalculationOutput = employeeTotal != null ? employeeTotal.Value.ToString("c") : "0.0";

        }
        private void CategoryTotalCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                // Sums the Amount column of the category group, so amounts 10.50 and 4.50 give 15,
                // displayed as currency, for example $15.00 under an English (US) culture.
                _sumCategoryAmount = Helper.CalcSum(e.Group, "Amount");
                e.CalculationOutput = _sumCategoryAmount.ToString("c");
            }
        }
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Only these seven columns can be drilled into; all others return false.
            return columnName == "SuperAnnuationCategory" ||
                   columnName == "EmployeeMemberNumber" ||
                   columnName == "PayPeriodStart" ||
                   columnName == "PayPeriodEnd" ||
                   columnName == "PaidDate" ||
                   columnName == "Amount" ||
                   columnName == "Method";
        }
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Data Master Drill down
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // If the clicked cell's column and data model cannot be resolved, nothing opens.
                if (!GetDrilldownCellDetails<RFSuperannuationPaymentsByFundDataModel>(drillDownArgs, out string columnName, out RFSuperannuationPaymentsByFundDataModel rfModel))
                {
                    return;
                }

                System.Type entityType;
                switch (columnName)
                {
                    case "EmployeeMemberNumber":
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Employee, typeof(ICard), rfModel.CardId, EditMode.Update, CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.Payroll);

                        break;
                    case "SuperAnnuationCategory":
                        // The expense category type is the default; only the contribution types
                        // listed below switch to a deduction category type.
                        entityType = typeof(ISuperannuationExpensePayrollCategory);
                        switch (rfModel.SuperannuationContributionType)
                        {
                            // Both after-tax deduction types share one entity type, while salary
                            // sacrifice maps to the before-tax type.
                            case "Employee Additional (deduction)":
                            case "Spouse (deduction)":
                                entityType = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                                break;
                            case "Salary Sacrifice (deduction)":
                                entityType = typeof(ISuperannuationDeductionBeforeTaxPayrollCategory);
                                break;
                        }

                        RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollSuperannuationCategory, entityType, rfModel.SuperAnnuationCategoryId, EditMode.Update);
                        break;
                    default:
                        // Any other column opens the payment event, keyed by PaymentEventId: a pay
                        // liability event when Method is PL, otherwise a superannuation payment
                        // event.
                        if (rfModel.Method == "PL")
                        {
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.PaySliability, typeof(IPayLiabilityEvent), rfModel.PaymentEventId, EditMode.Update);
                        }
                        else
                        {
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollSuperannuationPayments, typeof(IPaySuperannuationEvent), rfModel.PaymentEventId, EditMode.Update);
                        }
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Group header drilldowns resolve the data model of the clicked header row.
                if (!GetDrilldownGroupHeader<RFSuperannuationPaymentsByFundDataModel>(drillDownArgs, out RFSuperannuationPaymentsByFundDataModel rfModel))
                {
                    return;
                }

                // Group headers without a positive fund id open nothing.
                if (rfModel.SuperannuationFundId > 0)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollSuperannuationFund, typeof(ISuperannuationFund), rfModel.SuperannuationFundId, EditMode.Update);
                }
            }
        }
    }
}
