/*
 * Filter properties for the payables reconciliation report, whose only criterion is a primary
 * period-13 option. ResetFilters restores Include, and HasFilters reports true for any other
 * choice. BuildFilters returns an always-true predicate, so this class excludes no rows whatever
 * option is selected.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class ExceptionsPayablesReconciliationFilterProperties : ReportFilterProperties<RFExceptionsPayablesReconciliationDataModel>
    {
        public override void ResetFilters()
        {
            SelectedPeriod13Option = Period13Options.Include;
        }

        public override bool HasFilters
        {
            get
            {
                // Include counts as the unfiltered state, matching the value that ResetFilters
                // assigns.
                return SelectedPeriod13Option != Period13Options.Include;
            }
        }

        protected override Expression<Func<RFExceptionsPayablesReconciliationDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFExceptionsPayablesReconciliationDataModel>();
            
        }
      
        #region Filter Properties
       
        [ReportFilterProperty(ReportFilterType.PrimaryFilter)]
        public Period13Options SelectedPeriod13Option { get; set; }
        #endregion
    }
}
