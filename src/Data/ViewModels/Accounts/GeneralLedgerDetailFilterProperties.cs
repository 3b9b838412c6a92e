/*
 * Holds the detail report's account list and include-no-activity setting inside a FilterProperties
 * object. The detail view model passes that object to the factory when fetching rows. BuildFilters
 * returns an always-true predicate, so these settings act only through that fetch and not as an
 * in-memory filter here.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class GeneralLedgerDetailFilterProperties : ReportFilterProperties<RFGeneralLedgerDetailDataModel, RfGeneralLedgerDetailFilterProperties >
    {
        public GeneralLedgerDetailFilterProperties()
        {
            // Same default as ResetFilters: no-activity rows are included.
            IncludeNoActivity = true;
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
            IncludeNoActivity = true;
        }

        protected override Expression<Func<RFGeneralLedgerDetailDataModel, bool>> BuildFilters()
        {
            // Every row passes this predicate; filtering happens in the data fetch.
            return PredicateBuilder.True<RFGeneralLedgerDetailDataModel>();
        }
        [ReportFilterProperty(ReportFilterType.ReportLine)]
        public IEnumerable<int> AccountFilters
        {
            // Both properties read and write the FilterProperties object, so their values travel
            // with it.
            get { return FilterProperties.AccountFilters; }
            set { FilterProperties.AccountFilters = value; }
        }

        [ReportFilterProperty(ReportFilterType.ReportLine)]
        public bool IncludeNoActivity
        {
            get { return FilterProperties.IncludeNoActivity; }
            set { FilterProperties.IncludeNoActivity = value; }
        }

        public override bool HasFilters
        {
            get
            {
                // True when any account list is set, even an empty one, or when no-activity rows
                // are excluded.
                return AccountFilters != null || !IncludeNoActivity;
            }
        }
    }
}
