using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	/// <summary>
	/// The i analyse inventory summary filter properties.
	/// </summary>
	public interface IAnalyseInventorySummaryFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// The group of item filter controls for the summary report. It is owned by the
        /// implementation.
        /// </summary>
        AnalyseInventorySummaryFilterGroup ItemFilterGroup { get; }
    }
}
