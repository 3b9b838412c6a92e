// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.Views.

namespace VALNEVIK.Huxley.RF.API.Core.Views
{
    public enum ViewMode
    {
        Print,
        Design,
        Preview,
    }
}
