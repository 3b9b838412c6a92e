// Stand-in for the host's application services (VALNEVIK.Huxley.RF.Core.Services(.AppService), VALNEVIK.Huxley.RF.Core.Presentation.Services).
using System;
using System.Windows.Input;

namespace VALNEVIK.Huxley.RF.Core.Services
{
    /// <summary>Shared helpers of the host services (named by a module alias only).</summary>
    public static class CommonHelpers
    {
    }
}

namespace VALNEVIK.Huxley.RF.Core.Services.AppService
{
    /// <summary>Shows the wait cursor while alive.</summary>
    public class AutoCursorManager : IDisposable
    {
        private readonly Cursor _previous;
        private readonly bool _changed;

        public AutoCursorManager(bool showWaitCursor)
        {
            if (showWaitCursor)
            {
                _previous = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                _changed = true;
            }
        }

        public void Dispose()
        {
            if (_changed)
            {
                Mouse.OverrideCursor = _previous;
            }
        }
    }

}

namespace VALNEVIK.Huxley.RF.Core.Presentation.Services
{
    using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;

    /// <summary>Application-wide settings and state of the host.</summary>
    public static class RFApplicationService
    {
        /// <summary>Number of records loaded for a report in design mode.</summary>
        public static int ReportDesignTimeRecordsToLoad { get; set; }

        /// <summary>Folder of the custom reports saved on this machine.</summary>
        public static string LocalMachineCustomReportsPath { get; set; }

        public static IRFApplicationWindow ActiveAppWindow { get; set; }
    }
}
