// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Core.Presentation.Controls.

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls
{
    public enum PageNumberFormat
    {
    }
}
