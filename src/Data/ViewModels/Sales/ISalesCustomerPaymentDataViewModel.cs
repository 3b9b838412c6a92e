/*
 * Exposes the sales customer payment filter settings through a get-only FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ISalesCustomerPaymentDataViewModel : IReportDataViewModel
    {
        ISalesCustomerPaymentFilterProperties FilterPropertyProvider { get; }
    }
}
