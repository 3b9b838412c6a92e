using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Reports the percentage of the print preview generated so far.
    /// </summary>
    public delegate void PrintPreviewGenerationProgressChangedHandler(object sender, ProgressChangedEventArgs e);
}
