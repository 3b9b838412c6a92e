/*
 * Unlike the other data view models here, its FilterPropertyProvider is a ribbon view rather than
 * a filter properties interface.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ITimeBillingDataViewModel : IReportDataViewModel
    {
        ITimeBillingPrimaryFiltersRibbonView FilterPropertyProvider { get; }
    }
}
