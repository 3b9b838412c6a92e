// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.ViewModels.

namespace VALNEVIK.Huxley.RF.API.Core.ViewModels
{
    public enum SendToEmailType
    {
        Pdf,
        Excel,
        Xps,
    }
}
