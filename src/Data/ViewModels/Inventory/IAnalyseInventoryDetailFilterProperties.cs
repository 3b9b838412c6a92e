using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	/// <summary>
	/// The i analyse inventory detail filter properties.
	/// </summary>
	public interface IAnalyseInventoryDetailFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// The group of item filter controls for this report. It is read-only and owned by the
        /// implementation.
        /// </summary>
        AnalyseInventoryDetailFilterGroup ItemFilterGroup { get; }
    }
}
