// Stand-in for the host's enumerations in VALNEVIK.Huxley.UI.Framework.Exception.

namespace VALNEVIK.Huxley.UI.Framework.Exception
{
    public enum UIExceptionCode
    {
        CannotCast,
    }
}
