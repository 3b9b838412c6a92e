/*
 * Price list summary filters: base filters plus a read-only item group.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public interface IPriceListSummaryFilterProperties : IReportFilterProperties
	{
		PriceListSummaryFilterGroup ItemFilterGroup { get; }
	}
}
