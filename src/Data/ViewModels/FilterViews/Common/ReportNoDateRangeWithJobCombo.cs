/*
 * Job-combo filter without visible dates: after the base constructor has added the jobs row, it
 * removes grid row 0 and collapses the date labels, pickers and message.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportNoDateRangeWithJobCombo : ReportDateRangeWithJobCombo
    {
        public ReportNoDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            HideDateControls();
        }
        protected ReportNoDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel, ISelectionControl control)
            : base(reportDataViewModel, control)
        {
            HideDateControls();
        }

        /// <summary>
        /// Runs after AddComboSet, so NumberFilterRows drops by one. The collapsed pickers keep
        /// their loaded dates, so base validation and the FROMDATE and TODATE parameters still use
        /// them.
        /// </summary>
        private void HideDateControls()
        {
            gdMain.RowDefinitions.RemoveAt(0);
            dateFromLabel.Visibility = Visibility.Collapsed;
            dateToLabel.Visibility = Visibility.Collapsed;
            dtpFromDate.Visibility = Visibility.Collapsed;
            dtpToDate.Visibility = Visibility.Collapsed;
            bmDateFilter.Visibility = Visibility.Collapsed;
        }
    }
}
