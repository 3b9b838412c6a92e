/*
 * Shows a pay verification report whose layout comes entirely from its markup, with drill-down
 * turned off for every cell.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Logging;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class PayVerificationView : Base.ReportView
    {
        public PayVerificationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both arguments are ignored, so any column name, null model or other row type gives the
        /// same false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            return false;
        }
    }
}
