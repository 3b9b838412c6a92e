/*
 * Exposes the sales register detail filter settings through a get-only FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ISalesRegisterDetailDataViewModel : IReportDataViewModel
    {
        ISalesRegisterDetailFilterProperties FilterPropertyProvider { get; }
    }
}
