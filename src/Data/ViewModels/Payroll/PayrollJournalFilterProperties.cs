/*
 * Turns the payroll journal report's filter choices into a row predicate. Employees restricts rows
 * by CardId. The lazily created EmployeeActivityFilterGroup supplies exact matches on the three
 * custom list columns and a character-by-character match on Identifier. Each criterion that is set
 * ANDs one clause onto PredicateBuilder.True.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollJournalFilterProperties : ReportFilterProperties<RFPayrollJournalDataModel>
    {

        #region ----- Filter Properties -----

         [ReportFilterProperty(ReportFilterType.EntityList, "Employees")]
        public IEnumerable<int> Employees { get; set; }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public EmployeeActivityFilterGroup EmployeeActivityFilterGroup
        {
            get { return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup()); }
        }
        private EmployeeActivityFilterGroup _employeeActivityFilterGroup;
        #endregion

        /// <summary>
        /// Resets the cached group in place rather than replacing it.
        /// </summary>
        public override void ResetFilters()
        {
            Employees = null;
            EmployeeActivityFilterGroup.Reset();
        }

        protected override Expression<Func<RFPayrollJournalDataModel, bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<RFPayrollJournalDataModel>();

            // Keeps rows whose CardId is in the list; an empty list matches no rows.
            if (Employees != null)
                filter = filter.And(t => Employees.Contains(t.CardId));

            if (EmployeeActivityFilterGroup != null)
            {
                if (!String.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc1))
                    filter = filter.And(t => t.CustomList1 == EmployeeActivityFilterGroup.CustomListDesc1);
                if (!String.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc2))
                    filter = filter.And(t => t.CustomList2 == EmployeeActivityFilterGroup.CustomListDesc2);
                if (!String.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc3))
                    filter = filter.And(t => t.CustomList3 == EmployeeActivityFilterGroup.CustomListDesc3);
                // Every character of the filter must appear somewhere in the row's Identifier, in
                // any order. For example, the filter "AB" matches "BXA" but not "BXX". Rows with
                // no Identifier are excluded.
                if (!String.IsNullOrEmpty(EmployeeActivityFilterGroup.Identifier))
                    filter = filter.And(t => !String.IsNullOrEmpty(t.Identifier) && EmployeeActivityFilterGroup.Identifier.All(c => t.Identifier.Contains(c)));
            }

            return filter;
        }

        /// <summary>
        /// Counts only the group's four text criteria; the Employees list is not considered.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return this.EmployeeActivityFilterGroup != null && (!String.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc1)
                    || !String.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc2) || !String.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc3)
                    || !String.IsNullOrEmpty(this.EmployeeActivityFilterGroup.Identifier));
            }
        }
    }
}
