// Stand-in for the host's presentation resources (VALNEVIK.Huxley.RF.Core.Presentation.Resources).
namespace VALNEVIK.Huxley.RF.Core.Presentation.Resources
{
    /// <summary>String constants of the presentation layer (named by a module alias only).</summary>
    public static class StringConstants
    {
    }
}
