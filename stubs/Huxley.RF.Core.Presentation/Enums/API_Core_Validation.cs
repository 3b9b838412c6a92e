// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Core.Validation.

namespace VALNEVIK.Huxley.API.Core.Validation
{
    public enum Severity
    {
        Error,
        Warning,
    }
}
