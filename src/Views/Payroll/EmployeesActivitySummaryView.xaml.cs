/*
 * Code-behind for a payroll activity summary report. It shows the period, renames six custom
 * columns from the view model, and fills group footers with totals. The constructor attaches seven
 * footer handlers. SetBaseReportFields binds the date range text to the view model's Period and
 * pulls three custom list titles and three custom field titles into the column headers. Each
 * footer handler exits when no group is given. Otherwise it writes a label or the group's sum for
 * one field.
 */
#region Using Direcitves

using System.Windows.Data;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for EmployeesActivitySummaryView.xaml
    /// </summary>
    public partial class EmployeesActivitySummaryView : ReportView
    {
        public EmployeesActivitySummaryView()
        {
            InitializeComponent();

            ActivitySummaryFooter_Text.Calc += Footer_Label;
            ActivitySummaryFooter_Wages.Calc += Footer_Wages;
            ActivitySummaryFooter_Deductions.Calc += Footer_Deductions;
            ActivitySummaryFooter_Taxes.Calc += Footer_Taxes;
            ActivitySummaryFooter_NetPay.Calc += Footer_NetPay;
            ActivitySummaryFooter_Expenses.Calc += Footer_Expenses;
            ActivitySummaryFooter_Entitlements.Calc += Footer_Entitlements;
        }

        /// <summary>
        /// The as cast yields null when DataViewModel is of another type, so the header code below
        /// relies on it being this summary view model.
        /// </summary>
        private EmployeesActivitySummaryDataViewModel EmployeesActivitySummaryDataViewModel { get { return DataViewModel as EmployeesActivitySummaryDataViewModel; } }
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
                // The binding uses an explicit Source, so Period is read from the view model
                // rather than from the DataContext. The text follows later changes only if the
                // view model reports them.
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("Period") { Source = DataViewModel });
                // Titles are taken by index 0 to 2, so each numbered column pairs with one slot.
                // Each column is resolved through GetColumn with this view passed in.
                colCustomList1.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomListTitle(0);
                colCustomList2.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomListTitle(1);
                colCustomList3.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomListTitle(2);

                colCustomField1.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.GetColumn(this).Header = EmployeesActivitySummaryDataViewModel.GetCustomFieldTitle(2);
            }
        }

        #region Footer

        private void Footer_Label(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            // This label is a fixed string, while the detail view uses the localized
            // RFStrings.Total.
            e.CalculationOutput = "Total:";
        }

        private void Footer_Wages(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            // The total is written even when it is zero, so an empty or balanced group shows a
            // zero currency value such as $0.00 in en-US.
            double sum2 = Helper.CalcSum(e.Group, "Wages");
            {
                e.CalculationOutput = sum2.ToString("c");
            }
        }

        /// <summary>
        /// Deductions, taxes, net pay and expenses follow the same steps: sum one named field of
        /// the group, then format it as currency using the current culture.
        /// </summary>
        private void Footer_Deductions(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum2 = Helper.CalcSum(e.Group, "Deductions");
            {
                e.CalculationOutput = sum2.ToString("c");
            }

        }

        private void Footer_Taxes(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum2 = Helper.CalcSum(e.Group, "Taxes");
            {
                e.CalculationOutput = sum2.ToString("c");
            }
        }

        private void Footer_NetPay(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum2 = Helper.CalcSum(e.Group, "NetPay");
            {
                e.CalculationOutput = sum2.ToString("c");
            }
        }

        private void Footer_Expenses(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            
            double sum2 = Helper.CalcSum(e.Group, "Expenses");
            {
                e.CalculationOutput = sum2.ToString("c");
            }
        }

        private void Footer_Entitlements(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum2 = Helper.CalcSum(e.Group, "Entitlements");
            {
                // Entitlements use N3 instead of currency, so a sum of 7.5 appears as 7.500.
                e.CalculationOutput = sum2.ToString("N3");
            }
        }

        #endregion
    }

}
