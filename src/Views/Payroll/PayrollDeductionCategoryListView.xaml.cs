/*
 * Code-behind for a payroll deduction category list report view, which only loads its XAML layout
 * and inherits everything else from ReportView.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollDeductionCategoryListView.xaml
    /// </summary>
    public partial class PayrollDeductionCategoryListView : Views.Base.ReportView
    {
        public PayrollDeductionCategoryListView()
        {
            this.InitializeComponent();
        }
    }
}
