/*
 * Adds to the report data view model one get-only provider of open item receipts filter settings.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IPurchaseRegisterOpenItemReceiptsDataViewModel : IReportDataViewModel
    {
        IPurchaseRegisterOpenItemReceiptsFilterProperties FilterPropertyProvider { get; }
    }
}
