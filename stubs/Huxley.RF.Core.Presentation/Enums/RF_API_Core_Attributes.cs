// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.Attributes.

namespace VALNEVIK.Huxley.RF.API.Core.Attributes
{
    public enum ViewModelUsage
    {
        WorkspaceViewModel,
    }
}
