// Stand-in for the host's presentation API (VALNEVIK.Huxley.Presentation.API.*): report row interfaces, report
// parameter constants and presentation-entity lookups the module reads.
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCurrency
    {
        int Id { get; }

        string Code { get; }
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    public interface IRptAccountCustom
    {
        int Id { get; }

        bool IsCredit { get; }

        decimal? Amount01 { get; }

        decimal? Amount02 { get; }

        VALNEVIK.Huxley.API.Entities.AccountType AccountType { get; }

        string FormattedAccountNumber { get; }
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards
{
    public interface IRptCardSummary
    {
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax
{
    public interface IRptTaxInfo
    {
        string TaxCode { get; }

        string TaxDescription { get; }

        decimal? SaleValue { get; set; }

        decimal? PurchaseValue { get; set; }

        decimal? TaxCollected { get; set; }

        decimal? TaxPaid { get; set; }
    }

    public interface IRptGSTSummary
    {
        decimal? Rate { get; }

        decimal? SaleValue { get; }

        decimal? PurchaseValue { get; }

        decimal? TaxCollected { get; }

        decimal? TaxPaid { get; }
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    public interface IRptPriceMatrix
    {
        int ItemId { get; }
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll
{
    public interface IRptPayrunPayrollCategory
    {
    }

    public interface IRptPayrunRegisterDetail
    {
    }
}

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling
{
    public interface IRptTimeBillingFilters
    {
    }

    /// <summary>Names of the report parameters of the time-billing reports: the keys the module reads.</summary>
    public static class ReportConstants
    {
        public const string PARAM_FROM_DATE = "FROMDATE";
        public const string PARAM_TO_DATE = "TODATE";
        public const string PARAM_ACTIVITY_TYPE = "ACTIVITYTYPE";
        public const string PARAM_SLIP_STATUS = "SLIPSTATUS";
        public const string PARAM_SUBTOTALBY = "SUBTOTALBY";
        public const string PARAM_SUBTOTALBYGROUP = "SUBTOTALBYGROUP";
    }
}

namespace VALNEVIK.Huxley.Presentation.API.PresentationEntities
{
    public interface ICustomListLookup
    {
        int Id { get; }

        int ListIndex { get; }

        int ListType { get; }

        string ListName { get; }
    }

    public interface ICustomListValueLookup
    {
        int CustomListID { get; }

        string Value { get; }
    }

    public interface ICardLookup
    {
    }

    public interface IJobLookup
    {
    }

    public interface IEmploymentClassificationLookup
    {
    }

    public interface ITimesheetSummary
    {
    }
}
