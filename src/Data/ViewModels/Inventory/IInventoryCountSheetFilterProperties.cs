using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	/// <summary>
	/// The i inventory count sheet filter properties.
	/// </summary>
	public interface IInventoryCountSheetFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// The group of item filter controls used to pick items for the count sheet.
        /// </summary>
        InventoryCountSheetFilterGroup ItemFilterGroup { get; }
    }
}
