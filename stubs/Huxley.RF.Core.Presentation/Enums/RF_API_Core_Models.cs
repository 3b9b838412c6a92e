// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.Models.

namespace VALNEVIK.Huxley.RF.API.Core.Models
{
    public enum RFCustomListType
    {
        Customer,
    }
}
