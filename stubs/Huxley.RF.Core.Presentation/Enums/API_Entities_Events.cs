// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Entities.Events.

namespace VALNEVIK.Huxley.API.Entities.Events
{
    public enum PrimaryBusinessEventLineTypes
    {
        ReceiveItem,
        SettleItem,
        DeliverItem,
        SettleSale,
        PaySuperannuationLiability,
        SettleSaleReturn,
    }
}
