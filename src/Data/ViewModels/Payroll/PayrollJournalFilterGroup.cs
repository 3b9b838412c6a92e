/*
 * Holds the payroll journal's three custom list description filters, each marked for inclusion in
 * the additional filters window. Reset sets all three to empty strings, and both search methods
 * return null rather than a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollJournalFilterGroup : ReportEnityFilterGroup<RFPayrollJournalDataModel>
    {
        
        /// <summary>
        /// The IncludeInAdditionalFilters marking puts this property in the additional filters
        /// window; the next two properties carry the same marking.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.IncludeInAdditionalFilters)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.IncludeInAdditionalFilters)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.IncludeInAdditionalFilters)]
        public string CustomListDesc3 { get; set; }


        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFPayrollJournalDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
    }
}
