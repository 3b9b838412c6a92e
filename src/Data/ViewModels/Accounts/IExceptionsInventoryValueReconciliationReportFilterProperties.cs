namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Filter contract for the inventory value reconciliation exceptions report; it adds nothing
    /// to the common report filters.
    /// </summary>
    public interface IExceptionsInventoryValueReconciliationReportFilterProperties : IReportFilterProperties
    {
    }
}
