using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    /// <summary>
    /// The i jobs budget history data view model.
    /// </summary>
    public interface IJobsBudgetHistoryDataViewModel : IReportDataViewModel
    {
        /// <summary>
        /// This uses the concrete filter class rather than an interface, so callers are tied to
        /// that implementation type.
        /// </summary>
        JobsBudgetHistoryFilterProperties FilterPropertyProvider { get; }
    }
}
