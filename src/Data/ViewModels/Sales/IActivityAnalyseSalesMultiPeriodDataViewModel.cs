/*
 * Keeps the inherited base FilterPropertyProvider and adds a get-only CustomFilterPropertyProvider
 * of the multi-period filter type.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public interface IActivityAnalyseSalesMultiPeriodDataViewModel : IActivityAnalyseSalesDataViewModel
    {
        IActivityAnalyseSalesMultiPeriodFilterProperties CustomFilterPropertyProvider { get; }
    }
}
