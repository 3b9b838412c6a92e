/*
 * Holds the account selection for the reconciliation report and turns it into a row predicate. A
 * null list means no account filtering: BuildFilters then returns the always-true predicate and
 * HasFilters is false.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    [Serializable]
    public class ReconciliationFilterProperties : ReportFilterProperties<RFReconciliationDataModel>
    {
       
        public ReconciliationFilterProperties()
        {
            this.ResetFilters();
        }
        
        public override void ResetFilters()
        {
          this.AccountFilters = null;
        }

        // overridden inherited method to get a Collection of Expression conditions
        protected override Expression<Func<RFReconciliationDataModel, Boolean>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFReconciliationDataModel>();
           
            if (this.AccountFilters != null)
            {
                // Keeps rows whose AccountID is in the list, so an empty but non-null list matches
                // no rows even though HasFilters reports true.
                filters = filters.And(a => this.AccountFilters.Contains(a.AccountID));
            }           
            return filters;
        }

        public override Boolean HasFilters
        {
            get
            {
                
                return this.AccountFilters != null;
            }
        }

        [ReportFilterProperty(ReportFilterType.Bank)]
        public IEnumerable<int> AccountFilters { get; set; }
       

    }
}
