// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Entities.PayrollAU.

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public enum PayrollCategoryType
    {
        Undefined,
        WagesGroup,
        HourlyInformation,
        PayrollCategoryType,
        Deduction,
        Entitlement,
        EmployerExpense,
        SuperTaxAfter,
        SuperTaxBefore,
        SuperWage,
        Tax,
        Wage,
        Liability,
        PayrollTax,
        SuperannuationFund,
        Help,
        Medicare,
        Deductions,
        Expenses,
        Superannuation,
        Taxes,
        SuperannuationDeduction,
        SuperannuationForArdtaxCalculation,
        Expense,
        Timesheet,
        HoursOnly,
    }

    public enum SuperannuationContributionBasis
    {
        NotApplicable,
        Basic,
        OrdinaryTimeEarnings,
        DirectTopUpAfterTax,
        NonReportable,
        ExcessConcessionalContributions,
        NonCashRemunerationInExcess,
        GrossPayment,
        DefinedBenefitsContributions,
        DefinedBenefitsImplicitIndexationContributions,
        SuperannuationContributionExpense,
        EmployeeAdditionalDeductionAfterTax,
        SpouseDeductionAfterTax,
        EmployeeAdditionalExpense,
        ProductivityExpense,
        RedundancyExpense,
        SalarySacrificeDeductionBeforeTax,
        SuperannuationGuarantee,
        EmployeeAdditionalDeduction,
        Spouse,
        Productivity,
        Redundancy,
        SalarySacrifice,
    }

    public enum EmployeePaymentTypeEnum
    {
        Liability,
    }

    public enum DisplayByOption
    {
        Employee,
    }
}
