/*
 * Exposes the receivables base filter settings through a get-only FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IReceivablesDataViewModel : IReportDataViewModel
    {
        IReceivablesBaseFilterProperties FilterPropertyProvider { get; }
    }
}
