/*
 * Combines the activity summary report's filters into one predicate: an optional set of employee
 * ids and the four text values held in a lazily created EmployeeActivityFilterGroup. BuildFilters
 * starts from true and ANDs on a condition for each value that is set, so unset values do not
 * restrict rows. ResetFilters clears both parts, and HasFilters reports only on the group's text
 * values.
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
    public class EmployeesActivitySummaryFilterProperties : ReportFilterProperties<RFEmployeesActivitySummaryDataModel>
    {
        [ReportFilterProperty(ReportFilterType.Employee, "Employees")]
        public IEnumerable<int> Employees
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.Other)]
        public EmployeeActivityFilterGroup EmployeeActivityFilterGroup
        {
            get
            {
                // Created on first read and kept. There is no setter, so the additional-filters
                // mappings and BuildFilters work on the same instance.
                return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup());
            }            
        } 

        public override void ResetFilters()
        {
            this.Employees = null;
            // Reset empties the group's strings, and BuildFilters then skips them.
            this.EmployeeActivityFilterGroup.Reset();
        }

        protected override Expression<Func<RFEmployeesActivitySummaryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFEmployeesActivitySummaryDataModel, bool>> predicate = PredicateBuilder.True<RFEmployeesActivitySummaryDataModel>();

            if (this.Employees != null)
            {
                // Matches on the row's Id cast to int. A non-null but empty selection excludes all
                // rows.
                predicate = predicate.And(t => this.Employees.Contains((int)t.Id));
            }

            var efg = this.EmployeeActivityFilterGroup;
            if (efg != null)
            {
                if (!string.IsNullOrEmpty(efg.CustomListDesc1))
                {
                    // Compares for equality with the custom list value. The lambda captures efg,
                    // so the group's values are read when the predicate runs.
                    predicate = predicate.And(t => t.CustomList1 == efg.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(efg.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.CustomList2 == efg.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(efg.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.CustomList3 == efg.CustomListDesc3);
                }

                if (!string.IsNullOrEmpty(efg.Identifier))
                {
                    // This is not a substring match. A row passes when its Identifier is non-empty
                    // and contains every character of the filter text, in any order and ignoring
                    // repeats. For example, the filter "AB1" matches the identifier "1BXA" but not
                    // "AB2".
                    predicate = predicate.And(t => !String.IsNullOrEmpty(t.Identifier) && efg.Identifier.All(c => t.Identifier.Contains(c)));
                }
            }
                
            return predicate;
        }

        /// <summary>
        /// Looks only at the group, so a selected employee set on its own leaves this false.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                var efg = this.EmployeeActivityFilterGroup;
                return efg != null && (!String.IsNullOrEmpty(efg.CustomListDesc1) || !String.IsNullOrEmpty(efg.CustomListDesc2) || !String.IsNullOrEmpty(efg.CustomListDesc3) || !String.IsNullOrEmpty(efg.Identifier));
            }
        }

        private EmployeeActivityFilterGroup _employeeActivityFilterGroup;
    }
}
