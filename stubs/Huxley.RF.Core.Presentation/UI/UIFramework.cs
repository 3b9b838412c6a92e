// Stand-in for the host's UI framework (VALNEVIK.Huxley.UI.Framework.*): UI exception and usage logging.
using System;

namespace VALNEVIK.Huxley.UI.Framework.Exception
{
    using VALNEVIK.Huxley.UI.API.Enums;

    public class HuxleyUIException : System.Exception
    {
        public HuxleyUIException(UIExceptionCode code)
        {
        }
    }
}

namespace VALNEVIK.Huxley.UI.Framework.Utilities
{
    /// <summary>Writes usage diagnostics; the stand-in records nothing.</summary>
    public static class DiagnosticLogger
    {
        public static void WriteReportUsage(int reportType, string functionalArea, string reportArea, string reportName,
            long timeForFirstPage, long elapsedMilliseconds, int totalPages)
        {
        }

        public static void WriteLoadingReportFilter(string reportFilterType, TimeSpan elapsed)
        {
        }
    }
}
