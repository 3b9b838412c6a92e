/*
 * Exposes the sales invoice transactions filter settings through a get-only
 * FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ISalesInvoiceTransactionsDataViewModel : IReportDataViewModel
    {
        ISalesInvoiceTransactionsFilterProperties FilterPropertyProvider { get; }
    }
}
