using System;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    /// <summary>
    /// Raised when all pages of a report preview have been generated.
    /// </summary>
    public class ReportGenerationCompletedEventArgs : EventArgs
    {
        public ReportGenerationCompletedEventArgs(int totalPageGenerated)
        {
            TotalPageGenerated = totalPageGenerated;
        }

        public int TotalPageGenerated { get; private set; }
    }
}
