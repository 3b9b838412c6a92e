// Stand-in for the host's entity interfaces (VALNEVIK.Huxley.API.Entities).

namespace VALNEVIK.Huxley.API.Entities
{
    using VALNEVIK.Huxley.API.Enums;

    public interface IEntity
    {
        int Id { get; }
    }

    public interface IAccount
    {
    }

    public interface ICard
    {
    }

    public interface ICategory
    {
    }

    public interface ICompany
    {
    }

    public interface IItem
    {
    }

    public interface IJob
    {
    }

    public interface ILocation
    {
    }

    public interface ITaxCode
    {
    }

    public interface IBusinessEventLine
    {
    }

    public interface ISaleEvent
    {
    }

    public interface ISaleOrder
    {
    }

    public interface ISaleQuote
    {
    }

    public interface IPurchaseEvent
    {
    }

    public interface IPurchaseOrder
    {
    }

    public interface IPurchaseQuote
    {
    }

    public interface ICashPaymentEvent
    {
    }

    public interface ICashReceiptEvent
    {
    }

    public interface IGeneralAccountingEvent
    {
    }

    public interface ICurrencyFormat
    {
        string CurrencyCode { get; }

        string CurrencyName { get; }
    }

    public interface ICustomReport
    {
        ReportTypes? ReportType { get; }

        string ReportName { get; }
    }
}
