/*
 * Filter settings for tax code reconciliation rows, generic over any row type derived from the
 * reconciliation data model. The defaults are no account list and zero-balance rows excluded.
 * BuildFilters drops rows whose collected plus paid tax sums to zero unless such rows are
 * included, and it restricts rows to the chosen account record IDs when a list is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class TaxCodeReconciliationFilterProperties<DM> : ReportFilterProperties<DM>, IExceptionsTaxCodeReconciliationReportFilterProperties
        where DM : RFExceptionsTaxCodeReconciliationDataModel
    {
        public TaxCodeReconciliationFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
            IncludeZeroBalance = false;
        }

        public override bool HasFilters
        {
            get
            {
                // The non-short-circuit | evaluates both sides. The default state, which excludes
                // zero balances, counts as having no filters; including zero balances or setting
                // any account list counts as filtered.
                return AccountFilters != null | IncludeZeroBalance;
            }
        }

        [ReportFilterProperty(ReportFilterType.ReportLine)]
        public IEnumerable<int> AccountFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.ReportLine)]
        public bool IncludeZeroBalance { get; set; }


        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var result = PredicateBuilder.True<DM>();

            if (!IncludeZeroBalance)
            {
                // Example: TaxCollected 50 and TaxPaid -50 sum to 0, so the row is dropped; 50 and
                // 0 sum to 50, so it is kept.
                result = result.And(a => a.TaxCollected + a.TaxPaid != Convert.ToDecimal(0));
            }
            if (AccountFilters != null)
            {
                // AccountRecordID is read with .Value, so this clause expects each row to carry an
                // account record ID when a list is set.
                result = result.And(a => AccountFilters.Contains(a.AccountRecordID.Value));
            }
            return result;
        }
    }
}
