/*
 * Adds a settable zero-balance switch and a settable set of integer activity ids to the common
 * report filter properties.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    public interface IActivityAnalyseSalesBaseFilterProperties : IReportFilterProperties
    {
        bool IncludeZeroBalance { get; set; }
        IEnumerable<int> ActivityFilters { get; set; }
    }
}
