/*
 * Holds a report's employee and payment type choices and turns the employee choice into a LINQ
 * predicate over superannuation payment rows. The constructor calls ResetFilters, so a new
 * instance starts with no employee restriction and BothPaid. BuildFilters starts from an
 * always-true predicate and adds a condition only when Employees is set.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public sealed class EmployeeSummaryFilterProperties : ReportFilterProperties<RFSuperannuationPaymentsByFundDataModel>
    {
        public EmployeeSummaryFilterProperties()
        {
            // set the default
            ResetFilters();
        }

        [ReportFilterProperty(ReportFilterType.MultipleValues, "Employees")]
        public IEnumerable<int> Employees
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.MultipleValues, "SuparannuationPaymentType")]
        public SuperannuationPaymentsType SuperPaymentsType
        {
            get;
            set;
        }

        public override void ResetFilters()
        {
            // Null means no employee restriction, because BuildFilters then adds no condition and
            // every row passes.
            Employees = null;
            SuperPaymentsType = SuperannuationPaymentsType.BothPaid;
        }

        protected override Expression<Func<RFSuperannuationPaymentsByFundDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFSuperannuationPaymentsByFundDataModel, bool>> result = PredicateBuilder.True<RFSuperannuationPaymentsByFundDataModel>();

            // A non-null list keeps rows whose CardId it contains. For example, {12, 40} keeps
            // cards 12 and 40, and an empty list keeps none.
            if (Employees != null)
                result = result.And(t => Employees.Contains(t.CardId));

            return result;
        }
    }
}
