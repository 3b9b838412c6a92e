/*
 * Exposes the activity analyse sales base filter settings through a get-only
 * FilterPropertyProvider.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IActivityAnalyseSalesDataViewModel : IReportDataViewModel
    {
        IActivityAnalyseSalesBaseFilterProperties FilterPropertyProvider { get; }
    }
}
