// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents
{
    public enum PageMarginName
    {
        Narrow,
        ReportLandscape,
    }
}
