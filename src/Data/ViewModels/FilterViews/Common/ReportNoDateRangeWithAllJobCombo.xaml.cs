/*
 * Job filter with hidden dates that uses an AllJobsSelectionControl, marked nullable or not
 * according to the shared DefaultSelectedValueNullable.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportNoDateRangeWithAllJobCombo : ReportNoDateRangeWithJobCombo
    {
        public ReportNoDateRangeWithAllJobCombo(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel,
            new AllJobsSelectionControl
            {
                Width = DefaultFilterProperties.DefaultWideComboWidth,
                IsSelectedValueNullable = ReportDateRangeWithJobCombo.DefaultSelectedValueNullable
            })
        {
        }

        /// <summary>
        /// The date pickers are hidden by the base class but still set to the current client time,
        /// so Validate and GetReportParams find both dates filled.
        /// </summary>
        public ReportNoDateRangeWithAllJobCombo(IReportDataViewModel reportDataViewModel, ISelectionControl jobselectionControl)
        : base(reportDataViewModel, jobselectionControl)
        {
            //add today for date range
            dtpFromDate.SelectedDate = DateUtility.NowForClient();
            dtpToDate.SelectedDate = DateUtility.NowForClient();
        }
    }
}
