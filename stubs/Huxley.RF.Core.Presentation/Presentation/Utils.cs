// Stand-in for the host's presentation utilities (VALNEVIK.Huxley.RF.Core.Presentation.Utils).
using System;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Utils
{
    /// <summary>Error log of the host; the stand-in writes to the trace output.</summary>
    public static class RFLogger
    {
        public static void LogError(Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex);
        }
    }

    /// <summary>Registers the Syncfusion licence key; the stand-in registers none.</summary>
    public static class SyncFusionHelper
    {
        public static void LicenseSyncFusion()
        {
        }
    }

    /// <summary>The host's message box; the stand-in shows nothing and answers null (cancel).</summary>
    public static class RfMessageBox
    {
        public static bool? Show(MessageBoxAlertType alertType, string message, string caption, MessageBoxAlertButtons buttons,
            string firstButtonText, string secondButtonText, string thirdButtonText, string detailText, object owner)
        {
            return null;
        }
    }
}
