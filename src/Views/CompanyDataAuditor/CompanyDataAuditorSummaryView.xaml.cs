/*
 * Code-behind for the company data auditor summary report. Its only logic fills the base report's
 * date range field from the typed data view model's start and end dates, once such a view model is
 * attached.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Controls.Criteria;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.CompanyDataAuditor
{
    /// <summary>
    /// Interaction logic for CompanyDataAuditorSummaryView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class CompanyDataAuditorSummaryView : ReportView
    {
        /// <summary>
        /// Hides the base DataViewModel with a typed view; it yields null when the base model is
        /// missing or of another type.
        /// </summary>
        protected new Data.ViewModels.CompanyDataAuditor.CompanyDataAuditorSummaryDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as Data.ViewModels.CompanyDataAuditor.CompanyDataAuditorSummaryDataViewModel;
            }
        }

        public CompanyDataAuditorSummaryView()
        {
            InitializeComponent();
        }

        #region Overrides
        ///<summary>
        /// Sets base class fields (e.g. start date, end date, etc)
        ///</summary>
        protected override void SetBaseReportFields()
        {
            // Without a view model, the date range field is left as the base report sets it.
            if (DataViewModel != null)
            {
                SetReportDateRangeField(DataViewModel.StartDate, DataViewModel.EndDate);
            }
        }
        #endregion
    }
}
