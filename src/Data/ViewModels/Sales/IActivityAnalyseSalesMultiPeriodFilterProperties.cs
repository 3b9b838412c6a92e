/*
 * Extends the activity analyse sales base filter with a settable AnalyseMode, whose type comes
 * from the sales filter views namespace.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public interface IActivityAnalyseSalesMultiPeriodFilterProperties : IActivityAnalyseSalesBaseFilterProperties, IReportFilterProperties
    {
        AnalyseMode AnalyseMode { get; set; }
    }
}
