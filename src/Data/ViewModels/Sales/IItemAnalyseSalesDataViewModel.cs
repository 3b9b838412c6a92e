/*
 * Exposes the item analyse sales base filter settings through a get-only FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IItemAnalyseSalesDataViewModel : IReportDataViewModel
    {
        IItemAnalyseSalesBaseFilterProperties FilterPropertyProvider { get; }
    }
}
