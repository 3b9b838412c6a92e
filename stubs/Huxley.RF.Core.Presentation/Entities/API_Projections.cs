// Stand-in for the host's payroll projections (VALNEVIK.Huxley.API.Projections).

namespace VALNEVIK.Huxley.API.Projections
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.Enums;

    public interface IPayrollCategoryProjection
    {
        int Id { get; }

        PayrollCategoryType Type { get; }

        string Description { get; }

        STPCategory StpCategory { get; }

        STPCategory Stp2Category { get; }

        int? WageType { get; }

        IList<int> AssociatedCalculationPayrollCategoryIds { get; }
    }

    public interface IEmployeePayrollDetailProjection
    {
    }
}
