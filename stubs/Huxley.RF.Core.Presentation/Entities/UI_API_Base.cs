// Stand-in for the host's UI entity interfaces (VALNEVIK.Huxley.UI.API.Base).

namespace VALNEVIK.Huxley.UI.API.Base
{
    public interface ISupplier
    {
    }
}
