/*
 * Lists jobs, opens a job's details when a populated cell in one of its listed columns is clicked,
 * and caps the width of the job-number column after data loads. DataViewModel hides the base
 * property with a cast to JobListDataViewModel. IsCellDrilldownEnable allows only named
 * RFJobDataModel columns and rejects empty text and missing dates. OnReportDrilldown acts only on
 * DataRecord clicks and rechecks that rule. OnReportDataLoadCompleted finds the longest
 * PaddedJobNumber and hands it to SetColumnLengthWhenDataLengthTooLong, which estimates its pixel
 * width.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ReportPreview.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.API.Base;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data;
using UIViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    /// <summary>
    /// Interaction logic for JobListView.xaml
    /// </summary>
    public partial class JobListView : ReportView
    {
        /// <summary>
        /// new hides the base property. The cast gives null when the base holds another type, and
        /// OnReportDataLoadCompleted dereferences it directly, so it must be a JobListDataViewModel
        /// by the time data loads.
        /// </summary>
        protected new JobListDataViewModel DataViewModel => base.DataViewModel as JobListDataViewModel;

        #region :: Cell Drilldown Events ::
        protected override bool IsCellDrilldownEnable(string columnName, dynamic dataModel)
        {
            var jobDataModel = dataModel as RFJobDataModel;
            if (jobDataModel == null)
            {
                return false;
            }

            // nameof ties each case label to the RFJobDataModel property name. Any column not
            // listed falls to default and is never clickable.
            switch (columnName)
            {
                case nameof(RFJobDataModel.PaddedJobNumber):
                case nameof(RFJobDataModel.CurrentExpenses):
                case nameof(RFJobDataModel.Name):
                case nameof(RFJobDataModel.CurrentIncome):
                case nameof(RFJobDataModel.NetProfitLoss):
                case nameof(RFJobDataModel.CurrentCosts):
                case nameof(RFJobDataModel.IsHeaderText):
                case nameof(RFJobDataModel.Reimbursable):
                case nameof(RFJobDataModel.SubJobOf):
                case nameof(RFJobDataModel.Description):
                case nameof(RFJobDataModel.StatusText):
                case nameof(RFJobDataModel.Contact):
                case nameof(RFJobDataModel.Manager):
                case nameof(RFJobDataModel.EndDate):
                case nameof(RFJobDataModel.LinkedCustomerName):
                case nameof(RFJobDataModel.PercentCompleted):
                case nameof(RFJobDataModel.StartDate):
                    // The numeric columns CurrentExpenses, CurrentIncome, NetProfitLoss,
                    // CurrentCosts and PercentCompleted have no test here, so they are always
                    // clickable. Text columns need non-empty text, and StartDate and EndDate need
                    // a value. The first clause has no parentheses, but && binds tighter than ||,
                    // so each clause still pairs one column with its own test.
                    if (columnName == nameof(RFJobDataModel.PaddedJobNumber) && string.IsNullOrEmpty(jobDataModel.PaddedJobNumber)
                    || (columnName == nameof(RFJobDataModel.Name) && string.IsNullOrEmpty(jobDataModel.Name))
                    || (columnName == nameof(RFJobDataModel.IsHeaderText) && string.IsNullOrEmpty(jobDataModel.IsHeaderText))
                    || (columnName == nameof(RFJobDataModel.SubJobOf) && string.IsNullOrEmpty(jobDataModel.SubJobOf))
                    || (columnName == nameof(RFJobDataModel.Description) && string.IsNullOrEmpty(jobDataModel.Description))
                    || (columnName == nameof(RFJobDataModel.Reimbursable) && string.IsNullOrEmpty(jobDataModel.Reimbursable))
                    || (columnName == nameof(RFJobDataModel.StatusText) && string.IsNullOrEmpty(jobDataModel.StatusText))
                    || (columnName == nameof(RFJobDataModel.Contact) && string.IsNullOrEmpty(jobDataModel.Contact))
                    || (columnName == nameof(RFJobDataModel.Manager) && string.IsNullOrEmpty(jobDataModel.Manager))
                    || (columnName == nameof(RFJobDataModel.LinkedCustomerName) && string.IsNullOrEmpty(jobDataModel.LinkedCustomerName))
                    || (columnName == nameof(RFJobDataModel.StartDate) && !jobDataModel.StartDate.HasValue)
                    || (columnName == nameof(RFJobDataModel.EndDate) && !jobDataModel.EndDate.HasValue))
                    {
                        return false;
                    }
                    return true;
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            //Drilled down on the DataRecord body
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                // A DataRecord click must carry the record-specific args type; otherwise nothing
                // happens.
                if (!(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                {
                    return;
                }

                string columnName;
                RFJobDataModel jobDataModel;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out jobDataModel))
                {
                    return;
                }
                // A null model is turned away here. The rule check below would also return false
                // for it.
                if (jobDataModel == null)
                {
                    return;
                }
                if (!IsCellDrilldownEnable(columnName, jobDataModel))
                {
                    return;
                }
                var viewType = UIViewType.JobDetails;
                // Passes the row's runtime type and Id so the job-details window opens that job in
                // Display mode.
                RFDataViewModelFactory.ShowUIWindow(viewType, jobDataModel.GetType(), jobDataModel.Id, EditMode.Display, null);
            }
        }

        #endregion

        /// <summary>
        /// Width limit, in pixels, for the job-number column.
        /// </summary>
        private const int MAX_JOB_COLUMN_LENGTH = 100;
        /// <summary>
        /// Estimated pixel width of one character, used to turn a character count into pixels.
        /// </summary>
        private const double SINGER_CHARACTER_WIDTH = 6.7;

        #region :: Constructors ::

        public JobListView()
        {
            InitializeComponent();
        }

        #endregion

        #region :: Methods ::

        /// <summary>
        /// Empty results are skipped because Max throws on an empty sequence.
        /// </summary>
        protected override void OnReportDataLoadCompleted()
        {
            base.OnReportDataLoadCompleted();
            if (DataViewModel.DataModels.Any() == false)
                return;
            // Every model must be an RFJobDataModel with a non-null PaddedJobNumber; otherwise the
            // cast or Length throws.
            var maxJobNo = DataViewModel.DataModels.Max(model => ((RFJobDataModel) model).PaddedJobNumber.Length);
            SetColumnLengthWhenDataLengthTooLong(JobNo, maxJobNo, MAX_JOB_COLUMN_LENGTH);
        }

        private void SetColumnLengthWhenDataLengthTooLong(ReportColumn column, int maxDataLength, int maxColumnLength)
        {
            // For example, 15 characters give 15 × 6.7 = 100.5 > 100, so the column is fixed at
            // 100 pixels. 14 characters give 93.8, and the width is left unchanged.
            if (maxDataLength * SINGER_CHARACTER_WIDTH > maxColumnLength)
            {
                column.Width = new DataGridLength(maxColumnLength, DataGridLengthUnitType.Pixel);
                // Asks WPF to re-evaluate the width property so the new value is applied.
                column.InvalidateProperty(FrameworkElement.WidthProperty);
            }
        }

        #endregion

    }
}
