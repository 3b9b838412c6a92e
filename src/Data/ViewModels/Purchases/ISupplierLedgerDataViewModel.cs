/*
 * Exposes the supplier ledger filter settings through a get-only FilterPropertyProvider on the
 * report data view model.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ISupplierLedgerDataViewModel : IReportDataViewModel
    {
        ISupplierLedgerFilterProperties FilterPropertyProvider { get; }
    }
}
