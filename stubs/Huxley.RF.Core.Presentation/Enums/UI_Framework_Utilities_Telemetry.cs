// Stand-in for the host's enumerations in VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.

namespace VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry
{
    public enum ReportInvokeAction
    {
        Refresh,
    }
}
