/*
 * Carries the chart type chosen for an insert-chart command; the private setter fixes it at
 * construction.
 */
namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;

    public class ReportInsertChartParams
    {
        public ReportInsertChartParams(RFChartType subType)
        {
            ChartType = subType;
        }
        
        public RFChartType ChartType { get; private set; }
    }
}
