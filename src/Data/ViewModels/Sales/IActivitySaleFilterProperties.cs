namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Filter settings for activity sales: the set of activity ids to include.
    /// </summary>
    public interface IActivitySaleFilterProperties : IReportFilterProperties
    {
        IEnumerable<int> ActivityFilters { get; set; }
    }
}
