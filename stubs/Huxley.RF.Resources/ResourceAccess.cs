// Stand-in for the host's resource access (VALNEVIK.Huxley.RF.Resources.Data).
namespace VALNEVIK.Huxley.RF.Resources.Data
{
    /// <summary>Access to the resource tables (named by a module alias only).</summary>
    public static class ResourceAccess
    {
    }
}
