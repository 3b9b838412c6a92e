// Stand-in for the host's RF API core models (VALNEVIK.Huxley.RF.API.Core.Models).
namespace VALNEVIK.Huxley.RF.API.Core.Models
{
    /// <summary>
    /// Service context the host hands to every report view model; the module only passes it on.
    /// </summary>
    public interface IRFServiceContext
    {
    }
}
