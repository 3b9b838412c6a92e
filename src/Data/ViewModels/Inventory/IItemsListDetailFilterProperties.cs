/*
 * Contract for the items list detail filter properties, which adds an item filter group to the
 * common report filters.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    #region INTERFACE DEFINITIONS

    public interface IItemsListDetailFilterProperties : IReportFilterProperties
    {
        //Filter Parameters
        ItemsListDetailFilterGroup ItemFilterGroup { get; }
    }

    #endregion
}
