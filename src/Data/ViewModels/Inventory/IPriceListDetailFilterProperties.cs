/*
 * Price list detail filters: base filters plus a read-only item group.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public interface IPriceListDetailFilterProperties : IReportFilterProperties
	{
		PriceListDetailFilterGroup ItemFilterGroup { get; }
	}
}
