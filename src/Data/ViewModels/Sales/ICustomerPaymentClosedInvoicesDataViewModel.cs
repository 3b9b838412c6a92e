/*
 * Exposes the customer payment closed invoices filter settings through a get-only
 * FilterPropertyProvider on the report data view model.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ICustomerPaymentClosedInvoicesDataViewModel : IReportDataViewModel
    {
        ICustomerPaymentClosedInvoicesFilterProperties FilterPropertyProvider { get; }
    }
}
