/*
 * Items register detail filters: base report filters plus a read-only item filter group.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public interface IItemsRegisterDetailFilterProperties : IReportFilterProperties
	{
		ItemsRegisterDetailFilterGroup ItemFilterGroup { get; }
	}
}
