/*
 * Holds filter state for the bank statements report: a set of account ids that feeds HasFilters,
 * and a predicate that accepts every row.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{

    [Serializable]
    public class MPowerBankStatementsFilterProperties : ReportFilterProperties<RFMPowerBankStatementsDataModel>
    {
        public MPowerBankStatementsFilterProperties()
        {
            // Calls ResetFilters so that AccountFilters begins as null.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
        }
        #region Static Methods
        protected override Expression<Func<RFMPowerBankStatementsDataModel, bool>> BuildFilters()
        {
            // Returns the constant true predicate, so every statement row passes regardless of
            // AccountFilters.
            return PredicateBuilder.True<RFMPowerBankStatementsDataModel>();
        }
        #endregion

        #region Public Properties
        
        public override bool HasFilters
        {
            get
            {
                // A non-null AccountFilters, even an empty one, makes HasFilters true.
                return base.HasFilters || (AccountFilters != null);
            }
        }
        #endregion

        [ReportFilterProperty(ReportFilterType.Collection)]
        public IEnumerable<int> AccountFilters { get; set; }
    }
}
