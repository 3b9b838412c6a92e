// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.Presentation.Components.

namespace VALNEVIK.Huxley.RF.API.Core.Presentation.Components
{
    public enum RFChartType
    {
    }
}
