/*
 * Holds filter state for the transaction enquiry report: a collection of account ids used by
 * HasFilters, plus a predicate that accepts every row.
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
    public class MPowerTransactionEnquiryFilterProperties : ReportFilterProperties<RFMPowerTransactionEnquiryDataModel>
    {
        public MPowerTransactionEnquiryFilterProperties()
        {
            // Calls ResetFilters so that AccountFilters is null from the start.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
        }
        #region Static Methods
        protected override Expression<Func<RFMPowerTransactionEnquiryDataModel, bool>> BuildFilters()
        {
            // Returns the constant true predicate, so every transaction row passes whatever
            // AccountFilters contains.
            return PredicateBuilder.True<RFMPowerTransactionEnquiryDataModel>();
        }
        #endregion

        #region Public Properties
        
        public override bool HasFilters
        {
            get
            {
                // HasFilters is true whenever AccountFilters is non-null, including an empty
                // collection.
                return base.HasFilters || (AccountFilters != null);
            }
        }
        #endregion

        [ReportFilterProperty(ReportFilterType.Collection)]
        public IEnumerable<int> AccountFilters { get; set; }
    }
}
