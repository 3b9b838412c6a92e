// Stand-in for the host's enumerations in VALNEVIK.Huxley.UI.Utilities.

namespace VALNEVIK.Huxley.UI.Utilities
{
    public enum MessageBoxAlertType
    {
        Info,
        Error,
    }

    public enum MessageBoxAlertButtons
    {
        OK,
    }
}
