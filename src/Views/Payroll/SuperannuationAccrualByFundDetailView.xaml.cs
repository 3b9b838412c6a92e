/*
 * Shows the superannuation accrual by fund detail report and decides which read-only window opens
 * when a detail cell or a fund group header is clicked. SetBaseReportFields binds the date range
 * text to the view model's PeriodString, so the text follows that property. Detail clicks are
 * routed by column. The employee name opens the employee card, and the member number opens the
 * card's superannuation payroll page. The payroll category opens the category window with a
 * contribution basis derived from the row's contribution type text. The remaining enabled columns
 * open the employee payment event. Fund group headers open the superannuation fund.
 */
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class SuperannuationAccrualByFundDetailView : ReportView
    {
        public SuperannuationAccrualByFundDetailView()
        {
            //***** REQUIRED *********					
            InitializeComponent();

        }

        // Set up base report fields
        protected override void SetBaseReportFields()
        {
            // Initialize/Set up public fields

            if (DataViewModel != null)
            {
                // Without a view model, the date field is neither shown nor bound.
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;

                //Binding date range string
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding()
                {
                    Path = new System.Windows.PropertyPath("PeriodString"),
                    Source = DataViewModel,
                });
            }
        }

        //  Switch to determine what fields are enabled for drilldown
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // There are six clickable columns. PayPeriodStart, PayPeriodEnd and Amount have no
            // case of their own below and fall to the payment event window.
            return columnName == "EmployeeName"
                    || columnName == "PayrollCategoryDescription"
                    || columnName == "PayPeriodStart"
                    || columnName == "PayPeriodEnd"
                    || columnName == "Amount"
                    || columnName == "EmployeeMemberNumber";
        }

        // Drilldown to clicked report item
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
           // Drill down only for detail lines, not for group headers
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
               // Data record clicks whose arguments are not ReportDataRecordDrilldownEventArgs
               // stop here, while group header clicks pass on to the second branch.
               return;
            }

            // Other drilldown types, and group header clicks without
            // ReportGroupHeaderDrilldownEventArgs, match neither branch and open nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
               RFSuperannuationAccrualByFundDetailDataModel dataModel;
               string drillDownField;
               // When GetDrilldownCellDetails returns false, no window opens.
               if (!GetDrilldownCellDetails(drillDownArgs, out drillDownField, out dataModel))
               {
                   return;
               }

                switch (drillDownField)
                {
                    case "EmployeeName":
                        // This opens the employee card on its General detail for the row's
                        // EmployeeId.
                        var cardArgs = new object[] { CardType.Employee, CardDetailType.General };
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), dataModel.EmployeeId, EditMode.ReadOnly, cardArgs);
                        break;
                    case "PayrollCategoryDescription":
                        {
                            // Payroll Category Easy Reference needs the Superannuation Basis to set the view correctly
                            // The Payroll Category Type (payrollCategoryType) is used to identify the category type when drilling down 
                            // Defaults to superannuation expense
                            var contributionBasis = SuperannuationContributionBasis.SuperannuationContributionExpense;
                            var payrollCategoryType = typeof(ISuperannuationExpensePayrollCategory);
                            // The contribution type text must match a case exactly, including
                            // capitals and brackets; any other text keeps the superannuation
                            // contribution expense defaults. For example, "Salary Sacrifice
                            // (deduction)" gives SalarySacrificeDeductionBeforeTax with the
                            // before-tax deduction category type. "Productivity (expense)" changes
                            // only the basis and keeps the expense category type.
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
                            // The basis is passed as the only window argument, and
                            // payrollCategoryType selects the interface the category window is
                            // opened with.
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollCategory, payrollCategoryType,dataModel.PayrollCategoryId, EditMode.ReadOnly, new object[] { contributionBasis });
                        }
                        break;
                    case "EmployeeMemberNumber":
                        // This opens the same employee card, on its Payroll detail with the
                        // Superannuation sub-type.
                        var cardMembershipArgs = new object[] { CardType.Employee, CardDetailType.Payroll, CardDetailPayrollSubType.Superannuation };
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), dataModel.EmployeeId, EditMode.ReadOnly, cardMembershipArgs);
                        break;
                    default:
                        // This case covers PayPeriodStart, PayPeriodEnd and Amount, which all open
                        // the row's payment event.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EmployeePaymentEvent, typeof(IEmployeePaymentEvent), dataModel.EmployeePaymentId, EditMode.ReadOnly, null);
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Open Fund Maintenance from Super Accural By Fund Detail
                RFSuperannuationAccrualByFundDetailDataModel dataModel;
                // If the header's row cannot be obtained, no window opens.
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                {
                    return;
                }

                // The fund id here comes from SuperannuationFundDetailGroup, while the category
                // drilldown reads SuperannuationFundDetails. A header without a fund id opens
                // nothing.
                if (dataModel.SuperannuationFundDetailGroup.SuperannuationFundId != null)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.SuperFund, typeof(ISuperannuationFund), dataModel.SuperannuationFundDetailGroup.SuperannuationFundId, EditMode.ReadOnly, null);
                }
            }
        }
    }
}
