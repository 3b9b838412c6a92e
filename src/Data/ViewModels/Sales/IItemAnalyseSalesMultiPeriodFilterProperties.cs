/*
 * Extends the item analyse sales base filter with a settable AnalyseMode and a get-only
 * FilterProperties object, whose type comes from the report API's sales filter properties
 * namespace.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public interface IItemAnalyseSalesMultiPeriodFilterProperties : IItemAnalyseSalesBaseFilterProperties, IReportFilterProperties
    {
        AnalyseMode AnalyseMode { get; set; }
        RfItemAnalyseSalesMultiPeriodFilterProperties FilterProperties { get; }
    }
}
