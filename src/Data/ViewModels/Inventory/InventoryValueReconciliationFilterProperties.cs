/*
 * Holds the account filter for the inventory value reconciliation report and turns it into a row
 * predicate. A null AccountFilters means no filtering: BuildFilters then returns an always-true
 * expression and HasFilters returns false. Once a list is set, only rows whose AccountId appears
 * in it pass, and ResetFilters sets the list back to null.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    [Serializable]
    public class InventoryValueReconciliationFilterProperties : ReportFilterProperties<RFInventoryValueReconciliationDataModel>
    {
        #region Constructor
        /// <summary>
        /// The view model argument is accepted but not stored.
        /// </summary>
        public InventoryValueReconciliationFilterProperties(InventoryValueReconciliationDataViewModel dataViewModel)
        {
        }
        #endregion


        #region Inherited Members Overrides

        public override void ResetFilters()
        {
            AccountFilters = null;
        }

        protected override Expression<Func<RFInventoryValueReconciliationDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate, so each condition added below can only narrow
            // the result.
            var filterExpression = PredicateBuilder.True<RFInventoryValueReconciliationDataModel>();
          
            if (AccountFilters != null)
            {
                // The lambda reads AccountFilters through this instance, so the list in force when
                // the expression is evaluated is the one used; an empty non-null list lets no row
                // through.
                filterExpression = filterExpression.And(a => AccountFilters.Contains(a.AccountId));
            }

            return filterExpression;
        }
        #endregion
        

        #region Properties specific to InventoryValueReconciliationReport
        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> AccountFilters { get; set; }

        #endregion

        #region Implimentation

        public override bool HasFilters
        {
            // A non-null list counts as a filter even when it is empty.
            get { return AccountFilters != null; }
        }
        #endregion





    }
}
