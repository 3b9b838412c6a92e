// Stand-in for the host's payroll data-transfer interfaces (VALNEVIK.Huxley.API.DTO).

namespace VALNEVIK.Huxley.API.DTO
{
    using System;
    using System.Collections.Generic;

    public interface IPayRun
    {
        DateTime PayPeriodStart { get; }

        DateTime PayPeriodEnd { get; }
    }

    public interface IEmployeePaymentTemplate
    {
        int EmployeeId { get; }

        IEnumerable<IEmployeePaymentTemplateLineBase> Lines { get; }
    }

    public interface IEmployeePaymentTemplateLineBase
    {
    }

    public interface IEmployeePaymentTemplateLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int PayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateHourlyLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Hours { get; }
    }

    public interface IEmployeePaymentTemplateHourlyWagesLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        decimal? Hours { get; }

        int HourlyWagesPayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateDeductionLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int DeductionPayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateEntitlementLine : IEmployeePaymentTemplateLineBase
    {
        int EntitlementPayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateExpenseLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int ExpensePayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int SuperannuationDeductionAfterTaxPayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int SuperannuationDeductionBeforeTaxPayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateSuperannuationExpenseLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int SuperannuationExpensePayrollCategoryId { get; }
    }

    public interface IEmployeePaymentTemplateTaxLine : IEmployeePaymentTemplateLineBase
    {
        decimal? Amount { get; }

        int TaxPayrollCategoryId { get; }
    }
}
