// Stand-in for the host's payroll entity interfaces (VALNEVIK.Huxley.API.Entities.PayrollAU).

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEvent
    {
    }

    public interface IPayLiabilityEvent
    {
    }

    public interface IPaySuperannuationEvent
    {
    }

    public interface ISuperannuationFund
    {
    }

    public interface ISuperannuationDeductionAfterTaxPayrollCategory
    {
    }

    public interface ISuperannuationDeductionBeforeTaxPayrollCategory
    {
    }

    public interface ISuperannuationExpensePayrollCategory
    {
    }
}
