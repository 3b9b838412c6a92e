/*
 * Code-behind for a payroll activity detail report that shows the report period in the header and
 * fills in group footer text. The constructor attaches three footer cells to static handlers. Each
 * handler does nothing when the event carries no group. Otherwise it writes either a localized
 * total label or the group's sum of Amount or Hours into CalculationOutput.
 */
#region Using Direcitves

using System.Windows.Data;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for EmployeesActivityDetailView.xaml
    /// </summary>
    public partial class EmployeesActivityDetailView : ReportView
    {
        public EmployeesActivityDetailView()
        {
            InitializeComponent();

            // The footer cells are created by InitializeComponent, so the handlers can only be
            // attached after that call.
            ActivityDetailFooter_Text.Calc += FooterLabel;
            ActivityDetailFooter_Amount.Calc += FooterAmount;
            ActivityDetailFooter_Hour.Calc += FooterHour;
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("Period") { Source = DataViewModel });
            }
        }

        private static void FooterLabel(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            e.CalculationOutput = RFStrings.Total;
        }

        private static void FooterAmount(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum2 = Helper.CalcSum(e.Group, "Amount");
            // A zero sum leaves CalculationOutput unset, so this handler supplies no text. For
            // example, amounts 12.5 and -12.5 sum to 0 and produce nothing.
            if (sum2 != 0.0)
            {
                e.CalculationOutput = sum2.ToString("c");
            }
        }

        private static void FooterHour(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;

            double sum = Helper.CalcSum(e.Group, "Hours");
            if (sum != 0.0)
            {
                // The n3 format gives three decimals with group separators, so 1234.5 hours shows
                // as 1,234.500 in an en-US culture.
                e.CalculationOutput = sum.ToString("n3");
            }
        }
    }
}
