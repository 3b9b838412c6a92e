/*
 * Entitlement balance display grouping; Employee is zero and so the default.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public enum EntitlementBalanceDataViewDisplayBy
    {
        Employee = 0,
        Entitlement
    }
}
