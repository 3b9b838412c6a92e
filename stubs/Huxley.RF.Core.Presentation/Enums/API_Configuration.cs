// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Configuration.

namespace VALNEVIK.Huxley.API.Configuration
{
    public enum ProductCode
    {
        BasicsNo,
        Basics,
        ABasics,
        ARBasics,
        BB,
        BizBasic,
        BusinessBasic,
        AcctSimple,
        NZBasic,
        NZ_BASIC,
        VALNEVIKAccountRightBasicsNoTax,
        AccountRightBasic,
        AccountRightBasics,
        ProductCodeAccountRightBasic,
        ACCOUNT_RIGHT_BASIC,
        AccountRight,
        VALNEVIKAccountRightPremier,
        VALNEVIKAccountRightPremierWithPayroll,
        VALNEVIKAccountRightPremierWithPayrollAndTimebilling,
        OnePointTwoFour,
        GST,
        Medical,
        OneWorld,
        ApplicationTrial,
        ComputingAccountantsNZ,
        Standard,
        We1,
        Inventory,
        VALNEVIKEnterprisePlatinum,
        VALNEVIKCommercialProfessional,
        VALNEVIKEnterpriseProfessional,
        Sales,
        ImportServicesEssentials,
        NZPro,
        Accounting,
        Horticentre,
        Warehousing,
        Premier,
        A,
        MobilePayroll,
        ProV2,
        MCE,
    }

    public enum ComplianceRegion
    {
        Canada,
        UnitedKingdom,
        NZ,
        AU,
        JA,
        Australia,
    }

    public enum ProductSecurityArea
    {
        Items,
    }
}
