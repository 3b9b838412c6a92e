// Stand-in for the host's RF resources and report API that depend on host enums
// (VALNEVIK.Huxley.RF.Resources.Utilities, VALNEVIK.Huxley.Report.API.SharedEnums): product information and report
// setting keys.
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.RF.Resources.Utilities
{
    /// <summary>Product and compliance region the reports run under.</summary>
    public class RFResourcesProductInfo
    {
        public static RFResourcesProductInfo Current { get; } = new RFResourcesProductInfo();

        public ProductCode ProductCode { get; set; }

        public ComplianceRegion ComplianceRegion { get; set; }
    }
}

namespace VALNEVIK.Huxley.Report.API.SharedEnums
{
    /// <summary>Names of report settings kept in the report parameters.</summary>
    public static class RFReportSettingKeys
    {
        public const string ASOFDATE = "ASOFDATE";
        public const string FROMDATE = "FROMDATE";
        public const string TODATE = "TODATE";
        public const string SELECTEDCARDS = "SELECTEDCARDS";
        public const string SELECTEDCURRENCIES = "SELECTEDCURRENCIES";
    }
}
