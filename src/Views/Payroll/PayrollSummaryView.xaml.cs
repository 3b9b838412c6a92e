/*
 * Shows a payroll summary report. The code only loads the markup layout, and all other behaviour
 * comes from the ReportView base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using VALNEVIK.Huxley.UI.API.Logging;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;


namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class PayrollSummaryView : Base.ReportView
    {
        public PayrollSummaryView()
        {
            InitializeComponent();
        }
    }
}
