/*
 * Gives the report data view model a get-only provider of supplier payments filter settings.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface ISupplierPaymentsDataViewModel : IReportDataViewModel
    {
        ISupplierPaymentsFilterProperties FilterPropertyProvider { get; }
    }
}
