namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Data view contract for the inventory value reconciliation exceptions report.
    /// </summary>
    public interface IExceptionsInventoryValueReconciliationDataViewModel : IReportDataViewModel
    {
        /// <summary>
        /// Gets an object that controls data filtering for the data view
        /// </summary>
        IExceptionsInventoryValueReconciliationReportFilterProperties FilterPropertyProvider { get; }
    }
}
