/*
 * Adds a settable zero-balance switch, settable integer item ids and a get-only item filter group
 * to the common filter properties.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    public interface IItemAnalyseSalesBaseFilterProperties : IReportFilterProperties
    {
        bool IncludeZeroBalance { get; set; }
        IEnumerable<int> ItemFilters { get; set; }
        ItemFilterGroup ItemFilterGroup { get; }
    }
}
