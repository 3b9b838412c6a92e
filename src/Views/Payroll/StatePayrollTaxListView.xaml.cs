/*
 * Code-behind for a state payroll tax list report view that loads its layout and fills the
 * report's date range field from the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for StatePayrollTaxListView.xaml
    /// </summary>
    public partial class StatePayrollTaxListView : Views.Base.ReportView
    {
        public StatePayrollTaxListView()
        {
            this.InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel is Data.ViewModels.Payroll.StatePayrollTaxDataViewModel viewModel)
            {
                // With either date missing, or a view model of another type, the range field is
                // left unset.
                if (viewModel.FromDate.HasValue && viewModel.ToDate.HasValue)
                {
                    SetReportDateRangeField(viewModel.FromDate.Value, viewModel.ToDate.Value);
                }
            }
        }
    }
}
