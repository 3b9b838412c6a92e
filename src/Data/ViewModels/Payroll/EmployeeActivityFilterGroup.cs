/*
 * Holds four free-text filter values for the employee activity summary report, each tagged as an
 * Other-type report filter, and reports whether any of them is set. Reset blanks all four, and the
 * entity search overrides return null, so this group yields no entities itself.
 * EmployeesActivitySummaryFilterProperties reads these values when it builds its row predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class EmployeeActivityFilterGroup : ReportEnityFilterGroup<RFEmployeesActivitySummaryDataModel>
    {
        [API.Reports.ViewModels.ReportFilterProperty(API.Reports.ViewModels.ReportFilterType.Other)]
        public string CustomListDesc1
        {
            get;
            set;
        }

        [API.Reports.ViewModels.ReportFilterProperty(API.Reports.ViewModels.ReportFilterType.Other)]
        public string CustomListDesc2
        {
            get;
            set;
        }

        [API.Reports.ViewModels.ReportFilterProperty(API.Reports.ViewModels.ReportFilterType.Other)]
        public string CustomListDesc3
        {
            get;
            set;
        }

        [API.Reports.ViewModels.ReportFilterProperty(API.Reports.ViewModels.ReportFilterType.Other)]
        public string Identifier
        {
            get;
            set;
        }

        /// <summary>
        /// True when at least one of the four values is non-empty. A whitespace-only value still
        /// counts as set, because only null and empty are tested.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                return !string.IsNullOrEmpty(Identifier) || !string.IsNullOrEmpty(CustomListDesc1) || !string.IsNullOrEmpty(CustomListDesc2) || !string.IsNullOrEmpty(CustomListDesc3);
            }
        }

        /// <summary>
        /// Clears to empty strings rather than null. HasFilters and the predicate builder treat
        /// empty and null the same, so either one clears a filter.
        /// </summary>
        public override void Reset()
        {
            this.CustomListDesc1 = string.Empty;
            this.CustomListDesc2 = string.Empty;
            this.CustomListDesc3 = string.Empty;
            this.Identifier = string.Empty;
        }

        public override IEnumerable<RFEmployeesActivitySummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
    }
}
