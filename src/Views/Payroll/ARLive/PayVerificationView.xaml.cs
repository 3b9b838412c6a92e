/*
 * Report view for pay verification that loads its XAML layout and turns cell drilldown off.
 */
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll.ARLive
{
    /// <summary>
    /// PayVerification report
    /// </summary>
    public partial class PayVerificationView : ReportView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PayVerificationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false for every column and data model, so no cell in this report gets drilldown
        /// visuals or behaviour.
        /// </summary>
        protected override Boolean IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            return false;
        }
    }
}
