// Stand-in for the host's time-billing entity interfaces (VALNEVIK.Huxley.API.Entities.TimeBilling).

namespace VALNEVIK.Huxley.API.Entities.TimeBilling
{
    public interface IActivity
    {
    }

    public interface IActivitySlip
    {
    }
}
