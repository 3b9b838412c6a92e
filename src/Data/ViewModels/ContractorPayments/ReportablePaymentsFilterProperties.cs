/*
 * Holds the supplier-id filter for reportable payments. It builds the row predicate by starting
 * from an always-true expression and And-ing a test that the row's CardId is in Suppliers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments
{
    [Serializable]
    public class ReportablePaymentsFilterProperties : ReportFilterProperties<RFReportablePaymentsDataModel>,
                                                      IReportablePaymentsFilterProperties
    {
        [ReportFilterProperty(ReportFilterType.List)]
        public IEnumerable<int> Suppliers { get; set; }
        
        public override void ResetFilters()
        {
            // Null means no supplier restriction. BuildFilters then adds no clause.
            Suppliers = null;
        }

        public override bool HasFilters
        {
            get { return Suppliers != null && Suppliers.Any(); }
        }

        /// <summary>
        /// A null Suppliers leaves the predicate always true. A non-null but empty list still adds
        /// the Contains clause, and that clause matches no row.
        /// </summary>
        protected override Expression<Func<RFReportablePaymentsDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFReportablePaymentsDataModel, bool>> filter = PredicateBuilder.True<RFReportablePaymentsDataModel>();
            if (Suppliers != null)
            {
                filter = filter.And(t => Suppliers.Contains(t.CardId));
            }
            return filter;
        }
    }
}
