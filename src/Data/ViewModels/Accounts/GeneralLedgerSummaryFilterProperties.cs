/*
 * Holds the summary report's account list and include-no-activity setting and turns them into a
 * predicate over summary rows. The predicate starts as always true, adds account membership when a
 * list is set, and adds HasActivity when no-activity rows are excluded. The defaults are no
 * account list and no-activity rows included.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
  [Serializable]
  public class GeneralLedgerSummaryFilterProperties : ReportFilterProperties<RFGeneralLedgerSummaryDataModel>
  {
      public GeneralLedgerSummaryFilterProperties()
      {
          AccountFilters = null;
          IncludeNoActivity = true;
      }

      public override void ResetFilters()
      {
          AccountFilters = null;
          IncludeNoActivity = true;
      }

      protected override Expression<Func<RFGeneralLedgerSummaryDataModel, bool>> BuildFilters()
      {
          Expression<Func<RFGeneralLedgerSummaryDataModel, bool>> result = PredicateBuilder.True<RFGeneralLedgerSummaryDataModel>();

          // Null means all accounts pass; an empty list lets no row pass, since Contains is then
          // always false.
          if (AccountFilters != null)
          {
              // The lambda captures this, so AccountFilters is read when the predicate is
              // evaluated, not when it is built.
              result = result.And(a => AccountFilters.Contains(a.Id));
          }

          if (!IncludeNoActivity)
          {
              result = result.And(a => a.HasActivity);
          }

          return result;
      }
      
    [ReportFilterProperty(ReportFilterType.ReportLine)]
    public IEnumerable<int> AccountFilters { get; set; }

    [ReportFilterProperty(ReportFilterType.ReportLine)]
    public bool IncludeNoActivity { get; set; }

    public override bool HasFilters
    {
        get
        {
            // True when no-activity rows are hidden or any account list is set, including an empty
            // one.
            return !IncludeNoActivity || AccountFilters != null;
        }
    }


  }
}
