using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    /// <summary>
    /// The i jobs history data view model.
    /// </summary>
    public interface IJobsHistoryDataViewModel : IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the filter property provider.
        /// </summary>
        /// <value>
        /// The filter property provider.
        /// </value>
        JobsHistoryFilterProperties FilterPropertyProvider { get; }

        #endregion
    }
}
