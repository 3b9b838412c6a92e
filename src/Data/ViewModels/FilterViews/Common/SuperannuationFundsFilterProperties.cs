/*
 * Holds report filter settings for superannuation payments by fund: a set of fund ids and a
 * payment type, both tagged as pay filter properties. The constructor resets them to defaults, and
 * BuildFilters turns the fund ids into a predicate over the data model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  [Serializable]
  public class SuperannuationFundsFilterProperties<T> : ReportFilterProperties<T> where T : RFSuperannuationPaymentsByFundDataModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SuperannuationFundsFilterProperties{T}" /> class.
    /// </summary>
    public SuperannuationFundsFilterProperties()
    {
      // Calls ResetFilters so a new instance starts with no fund restriction and the Current
      // payment type.
      ResetFilters();
    }

    /// <summary>
    /// Gets or sets the superannaution fund ids.
    /// </summary>
    /// <value>The superannaution fund ids.</value>
    [ReportFilterProperty(ReportFilterType.Pay, "SuperannuationFunds")]
    public IEnumerable<int> SuperannuationFunds { get; set; }

    [ReportFilterProperty(ReportFilterType.Pay, "SuparannuationPaymentType")]
    public SuperannuationPaymentsType SuperPaymentsType { get; set; }

    public override void ResetFilters()
    {
      SuperannuationFunds = null;
      SuperPaymentsType = SuperannuationPaymentsType.Current;
    }

    protected override Expression<Func<T, bool>> BuildFilters()
    {
      Expression<Func<T, bool>> expressionFilter = PredicateBuilder.True<T>();

      // Null means no fund restriction, so the predicate stays true for every row. An empty set
      // keeps no rows, because Contains never matches.
      if (SuperannuationFunds != null)
      {
        expressionFilter = expressionFilter.And(t => SuperannuationFunds.Contains(t.SuperannuationFundId));
      }

      return expressionFilter;
    }

  }
}
