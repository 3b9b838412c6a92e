// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Entities.TimeBilling.

namespace VALNEVIK.Huxley.API.Entities.TimeBilling
{
    public enum RateToUse
    {
        NominatedRate,
    }
}
