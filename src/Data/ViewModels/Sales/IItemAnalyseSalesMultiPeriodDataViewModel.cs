/*
 * Adds a get-only multi-period filter provider and get-only integer start and end periods to the
 * item analyse sales view model.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public interface IItemAnalyseSalesMultiPeriodDataViewModel : IItemAnalyseSalesDataViewModel
    {
        IItemAnalyseSalesMultiPeriodFilterProperties CustomFilterPropertyProvider { get; }
        int StartPeriod { get; }
        int EndPeriod { get; }
    }
}
