// Stand-in for the host's report telemetry (VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry).
namespace VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry
{
    /// <summary>Records report usage.</summary>
    public interface IReportTracker
    {
        void TrackReportStart(string reportType, bool isCustom);

        void TrackReportEnd(string reportType, bool isCustom, int totalPageCount);
    }

    /// <summary>Report usage telemetry; the stand-in records nothing.</summary>
    public class ReportTracker : IReportTracker
    {
        /// <summary>Records an action the user invoked on a report.</summary>
        public static void Track(string reportType, string action, bool isCustom)
        {
        }

        public void TrackReportStart(string reportType, bool isCustom)
        {
        }

        public void TrackReportEnd(string reportType, bool isCustom, int totalPageCount)
        {
        }
    }
}
