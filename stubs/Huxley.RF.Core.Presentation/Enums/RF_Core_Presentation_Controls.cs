// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Core.Presentation.Controls.

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls
{
    /// <summary>How RFPageNumber writes the page number: "1", or "1 of 3".</summary>
    public enum PageNumberFormat
    {
        PageNumber,
        PageNumberOfTotal,
    }
}
