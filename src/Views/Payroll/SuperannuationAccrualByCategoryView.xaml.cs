/*
 * Shows the superannuation accrual by category report, filling each category footer with a
 * currency subtotal and the report footer with a grand total, and opening a read-only employee
 * payment event when a detail cell is clicked. The constructor attaches both footer handlers to
 * controls declared in the XAML, and SetBaseReportFields, IsCellDrilldownEnable and
 * OnReportDrilldown override ReportView members. The subtotal comes from Helper.CalcSum over
 * "Amount", and the grand total comes from the recursive Sum at the end of the class.
 */
using System.Linq;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class SuperannuationAccrualByCategoryView : ReportView
    {
        /// <summary>
        /// Holds the latest category subtotal and is overwritten by each category footer
        /// calculation.
        /// </summary>
        private double _sumCategoryAmount;

        public SuperannuationAccrualByCategoryView()
        {
            //***** REQUIRED *********					
            InitializeComponent();

            categoryTotal.Calc += categoryTotalCalc;
            // The field is shown from construction, so it stays visible even when
            // SetBaseReportFields skips setting the range.
            ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
          

            //**** FOR EXCEL EXPORT *****
            footerGrandTotal.Calc += footerGrandTotal_Calc;        }

        protected override void SetBaseReportFields()
        {
            //***Add any Control Initialization here***

            if (DataViewModel != null)
            {
                var model = (SuperannuationAccrualByCategoryDataViewModel)DataViewModel;

                if (model != null)
                {
                    // The range is set only when both FromDate and ToDate have values.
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

        // Called to enable drilldown of data cell
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // All four columns lead to the same payment event window in OnReportDrilldown.
            return columnName == "EmployeeName"
                   || columnName == "PayPeriodStart"
                   || columnName == "PayPeriodEnd"
                   || columnName == "Amount";
        }

        // Drilldown to clicked report item
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return;
            }
            RFSuperannuationAccrualByFundDetailDataModel dataModel;
            string drillDownField;

            if (GetDrilldownCellDetails(drillDownArgs, out drillDownField, out dataModel))
            {
                // The clicked column is not examined, so any enabled cell opens the row's
                // EmployeePaymentId read-only.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.EmployeePaymentEvent,typeof(IEmployeePaymentEvent),dataModel.EmployeePaymentId, EditMode.ReadOnly, null);
            }
        }

        private void categoryTotalCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                _sumCategoryAmount = Helper.CalcSum(e.Group, "Amount");
                // "c" uses the current culture's currency format; for example, 1234.5 shows as
                // $1,234.50 under en-AU.
                e.CalculationOutput = _sumCategoryAmount.ToString("c");
            }
        }

        private void footerGrandTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // With nothing to total, this returns without setting CalculationOutput.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = Sum(e.Group, "Amount");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
              // The first item is taken as a detail row, or else cast to a CollectionViewGroup and
              // its first item taken instead. Deeper nesting is not searched.
              var o = e.Group.Items.FirstOrDefault() as RFSuperannuationAccrualByFundDetailDataModel
                      ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFSuperannuationAccrualByFundDetailDataModel;
                if (o != null)
                {
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
                    return;
                }
            }
           
            // This line is reached when multi-currency is off or no detail row was found within
            // two levels.
            e.CalculationOutput = amount.ToString("c");

        }

        // recursive function to calculate for nested groups
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
                return decimal.Zero;

            decimal total = 0;
            // Subgroups are summed to any depth, and items of any other type add nothing. Any
            // fieldName other than "Amount" gives 0. For example, a group holding a subgroup with
            // rows of 10 and 20, plus a row of 5, sums to 35.
            foreach (var o in group.Items)
            {
                if (o is CollectionViewGroup)
                {
                    total += Sum(o as CollectionViewGroup, fieldName);
                }
                else if (o is RFSuperannuationAccrualByFundDetailDataModel && fieldName == "Amount")
                {
                    total += ((RFSuperannuationAccrualByFundDetailDataModel)o).Amount;
                }
            }

            return total;
        }
    }
}
