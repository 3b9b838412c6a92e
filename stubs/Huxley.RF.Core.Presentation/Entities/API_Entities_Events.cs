// Stand-in for the host's business-event entity interfaces (VALNEVIK.Huxley.API.Entities.Events).

namespace VALNEVIK.Huxley.API.Entities.Events
{
    public interface IBuildItemEvent
    {
    }

    public interface IInventoryAdjustmentEvent
    {
    }

    public interface IPayBillEvent
    {
    }

    public interface IPayRefundEvent
    {
    }

    public interface IReceiveItemEvent
    {
    }

    public interface IReceivePaymentEvent
    {
    }

    public interface IReceiveRefundEvent
    {
    }

    public interface ISettlePurchaseReturnEvent
    {
    }

    public interface ISettleSaleReturnEvent
    {
    }

    public interface ITransferMoneyEvent
    {
    }
}
