/*
 * Shows the superannuation accrual by fund summary report, totals Amount across all grouped rows
 * for the footer, and opens read-only windows on drilldown. In detail rows only the payroll
 * category cell is clickable, and it opens the payroll category with a contribution basis derived
 * from the row's contribution type text. A group header click opens the employee card when the
 * clicked header is the employee name, and the superannuation fund otherwise. The constructor
 * attaches the footer handler. Sum walks nested groups the same way as in the by-category view,
 * but over summary rows.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class SuperannuationAccrualByFundSummaryView : ReportView
    {
        public SuperannuationAccrualByFundSummaryView()
        {
            //***** REQUIRED *********					
            InitializeComponent();

            //**** FOR EXCEL EXPORT *****
            footerGrandTotal.Calc += footerGrandTotal_Calc;        }

        // Set up base report fields
        protected override void SetBaseReportFields()
        {
            // Initialize/Set up public fields

            if (DataViewModel != null)
            {
                // Unlike the by-category view, the field is made visible here whenever a view
                // model exists, even if a date is missing and the range is not set.
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;

                var model = (SuperannuationAccrualByFundSummaryDataViewModel)DataViewModel;

                if (model != null)
                {
                    // Both dates are needed; with only one, this method leaves the range unset.
                    if (model.FromDate.HasValue)
                    {
                        if (model.ToDate.HasValue)
                        {
                            // set regular fields
                            SetReportDateRangeField(model.FromDate.Value, model.ToDate.Value);
                        }
                    }
                }
            }
        }

        //  Switch to determine what fields are enabled for drilldown
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Because only the category column is clickable, the data record branch below does not
            // check which field was clicked.
            return columnName == "PayrollCategoryDescription";
        }

        // Drilldown to clicked report item
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Drill down only for detail lines, not for group headers
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return;
            }

            // Drilldown types other than data record and group header open nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                RFSuperannuationAccrualByFundSummaryDataModel dataModel;
                string drillDownField;
                // When GetDrilldownCellDetails returns false, no window opens.
                if (GetDrilldownCellDetails(drillDownArgs, out drillDownField, out dataModel))
                {
                    // Payroll Category Easy Reference needs the PayrollCategoryType to differentiate between the three superannuation types.
                    // Default to Superannuation Expense Category for Superannuation Accural By Fund Summary Report. 
                    var payrollCategoryType = typeof(ISuperannuationExpensePayrollCategory);
                    var contributionBasis = SuperannuationContributionBasis.SuperannuationContributionExpense;
                    // The text must match a case exactly; unmatched text keeps the expense
                    // defaults. For example, "Spouse (deduction)" gives SpouseDeductionAfterTax
                    // with the after-tax deduction category type, and "Redundancy (expense)"
                    // changes only the basis.
                    switch (dataModel.SuperannuationFundDetails.SuperannuationContributionType)
                    {
                        case "Employee Additional (deduction)":
                            contributionBasis = SuperannuationContributionBasis.EmployeeAdditionalDeductionAfterTax;
                            payrollCategoryType = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                            break;
                        case "Spouse (deduction)":
                            contributionBasis = SuperannuationContributionBasis.SpouseDeductionAfterTax;
                            payrollCategoryType = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                            break;
                        case "Employee Additional (expense)":
                            contributionBasis = SuperannuationContributionBasis.EmployeeAdditionalExpense;
                            break;
                        case "Productivity (expense)":
                            contributionBasis = SuperannuationContributionBasis.ProductivityExpense;
                            break;
                        case "Redundancy (expense)":
                            contributionBasis = SuperannuationContributionBasis.RedundancyExpense;
                            break;
                        case "Superannuation Guarantee (expense)":
                            contributionBasis = SuperannuationContributionBasis.SuperannuationContributionExpense;
                            break;
                        case "Salary Sacrifice (deduction)":
                            contributionBasis = SuperannuationContributionBasis.SalarySacrificeDeductionBeforeTax;
                            payrollCategoryType = typeof(ISuperannuationDeductionBeforeTaxPayrollCategory);
                            break;
                    }
                    // The basis is the sole window argument, and the category id comes from the
                    // summary row.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollCategory, payrollCategoryType,dataModel.PayrollCategoryId, EditMode.ReadOnly, new object[] { contributionBasis });
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Open Employee Card or Fund Maintenance from the group header
                RFSuperannuationAccrualByFundSummaryDataModel dataModel;
                // If the header's row cannot be obtained, no window opens.
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                {
                    return;
                }
                // A sender that is not a TextBlock opens nothing, because both windows are opened
                // inside this check.
                var senderTextBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as TextBlock;
                if (senderTextBlock != null)
                {
                    // The header TextBlock must be named "EmployeeName" in the XAML for this
                    // branch to run. The header shows copies of its items, which carry the
                    // item's name in Tag (GroupHeaderControl), so Tag is tested as well.
                    if (senderTextBlock.Name == "EmployeeName" || senderTextBlock.Tag as string == "EmployeeName")
                    {
                        // Open Employee Card
                        var cardArgs = new object[] { CardType.Employee, CardDetailType.General };
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Card,typeof(ICard), dataModel.EmployeeId, EditMode.ReadOnly, cardArgs);
                    }
                    else
                    {
                        // Open Fund.Maintenance
                        if (dataModel.SuperannuationFundDetails.SuperannuationFundId != null)
                        {
                            // Any other header opens the fund by the row's
                            // SuperannuationFundDetails id, and a null id opens nothing.
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.SuperFund, typeof(ISuperannuationFund),dataModel.SuperannuationFundDetails.SuperannuationFundId, EditMode.ReadOnly, null);
                        }
                    }
                }
            }
        }

        // Calculate total of selected detail group amounts which is useful for single fund, multiple group selections
        private void footerGrandTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // This returns without setting CalculationOutput when there is nothing to sum.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            // Sum descends through nested groups, so a footer over several selected groups gets
            // one combined total; for example, groups of 100 and 250.75 give 350.75.
            var amount = Sum(e.Group, "Amount");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The first item is taken as a summary row, or else cast to a CollectionViewGroup
                // and its first item taken. Deeper nesting is not searched, and when no row is
                // found the local format is used.
                var o = e.Group.Items.FirstOrDefault() as RFSuperannuationAccrualByFundSummaryDataModel
                        ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFSuperannuationAccrualByFundSummaryDataModel;
                if (o != null)
                {
                    // A found row switches the output to the factory's foreign currency text,
                    // built from the summed amount alone.
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
                    return;
                }
            }
            // "c" uses the current culture's currency format; for example, 350.75 shows as $350.75
            // under en-AU.
            e.CalculationOutput = amount.ToString("c");

        }

        // recursive function to calculate for nested groups
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // A missing or empty group adds zero, which also ends the recursion at empty
            // subgroups.
            if (group == null || group.Items.Count == 0)
                return decimal.Zero;

            decimal total = 0;
            // Nested groups are summed to any depth, and items of other types add nothing. Any
            // fieldName other than "Amount" gives 0. For example, rows of 40 and 60 plus a
            // subgroup holding a row of 25 sum to 125.
            foreach (var o in group.Items)
            {
                if (o is CollectionViewGroup)
                {
                    total += Sum(o as CollectionViewGroup, fieldName);
                }
                else if (o is RFSuperannuationAccrualByFundSummaryDataModel && fieldName == "Amount")
                {
                    total += ((RFSuperannuationAccrualByFundSummaryDataModel)o).Amount;
                }
            }

            return total;
        }
    }
}
