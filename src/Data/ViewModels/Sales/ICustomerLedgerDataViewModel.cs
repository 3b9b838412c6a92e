/*
 * Gives the report data view model a get-only provider of customer ledger filter settings.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ICustomerLedgerDataViewModel : IReportDataViewModel
    {
        ICustomerLedgerFilterProperties FilterPropertyProvider { get; }
    }
}
