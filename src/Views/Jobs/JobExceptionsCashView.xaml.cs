/*
 * Fills the date-range and period-13 header fields of a cash job-exceptions report, and turns
 * clicks on its rows into opening the business event behind the row. SetBaseReportFields reads the
 * dates and the period-13 option from the data view model. It reaches that model through a cast
 * that yields null for any other model type. IsCellDrilldownEnable decides, per column, whether a
 * cell can be clicked. OnReportDrilldown applies the same rule again before passing the row's
 * EventId to RFDataViewModelFactory.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.ReportPreview.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    /// <summary>
    /// Interaction logic for JobExceptionsCashView.xaml
    /// </summary>
    public partial class JobExceptionsCashView
    {
        /// <summary>
        /// Uses as, so this is null rather than throwing when the bound view model is of another
        /// type; SetBaseReportFields checks for that null before reading it.
        /// </summary>
        private JobExceptionsCashDataViewModel JobExceptionsCashDataViewModel => DataViewModel as JobExceptionsCashDataViewModel;

        #region :: Constructors ::

        public JobExceptionsCashView()
        {
            InitializeComponent();
        }

        #endregion

        #region :: Methods ::

        protected override void SetBaseReportFields()
        {

            if (JobExceptionsCashDataViewModel != null)
            {
                // The explicit DateTime casts fail at run time if StartDate or EndDate is null, so
                // both must be set once the view model is present.
                SetReportDateRangeField((System.DateTime)JobExceptionsCashDataViewModel.StartDate, (System.DateTime)JobExceptionsCashDataViewModel.EndDate);
                // The note is switched on for every Period13Option except ExportOnly.
                SetPeriod13Note(JobExceptionsCashDataViewModel.FilterPropertyProvider.Period13Option != Huxley.API.Enums.Period13Options.ExportOnly);
            }
        }

        #region :: Cell Drilldown Events ::
        /// <summary>
        /// IdNumber, Name and Memo cells are clickable only when the row has text in them. Every
        /// other column of a matching row is clickable. A row that is not an
        /// RFJobExceptionsCashDataModel never is.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, dynamic dataModel)
        {
            var reportDataModel = dataModel as RFJobExceptionsCashDataModel;
            if (reportDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "IdNumber":
                    return !string.IsNullOrEmpty(reportDataModel.IdNumber);
                case "Name":
                    return !string.IsNullOrEmpty(reportDataModel.Name);
                case "Memo":
                    return !string.IsNullOrEmpty(reportDataModel.Memo);
                default:
                    return true;
            }
        }
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName;
            RFJobExceptionsCashDataModel reportDataModel;
            // Both conditions must hold. The cell details must be found, and the column must pass
            // the same rule that enables the cell. The || short-circuits, so a model that failed
            // extraction never reaches the enable check.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out reportDataModel) || !IsCellDrilldownEnable(columnName, reportDataModel))
            {
                return;
            }
            RFDataViewModelFactory.ShowBusinessEventUIView(reportDataModel.EventId);
        }

        #endregion

        #endregion

    }
}
