/*
 * Price analysis filters: base report filters plus a read-only price analysis item filter group.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public interface IPriceAnalysisFilterProperties : IReportFilterProperties
    {
        PriceAnalysisFilterGroup ItemFilterGroup { get; }
    }
}
