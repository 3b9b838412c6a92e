using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    /// <summary>
    /// Filter settings for the trial balance: whether accounts with no amounts are listed, and the
    /// period 13 option last chosen in the ribbon.
    /// </summary>
    [Serializable]
    public class TrialBalanceFilterProperties : ReportFilterProperties<RFTrialBalanceDataModel>
    {
        public TrialBalanceFilterProperties()
        {
            ResetFilters();
        }

        /// <summary>
        /// Returns to the same period 13 option the ribbon shows after a reset.
        /// </summary>
        public override void ResetFilters()
        {
            IncludeZeroBalance = false;
            SelectedPeriod13Option = Period13Options.Today;
        }

        public override bool HasFilters
        {
            get { return IncludeZeroBalance; }
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Only stored here; the data is fetched with the option read from the ribbon.
        /// </summary>
        public Period13Options SelectedPeriod13Option { get; set; }

        /// <summary>
        /// Unless zero balances are wanted, rows whose four amounts are all empty or zero are left
        /// out. The empty row the view model appends at the end always stays.
        /// </summary>
        protected override Expression<Func<RFTrialBalanceDataModel, bool>> BuildFilters()
        {
            var result = PredicateBuilder.True<RFTrialBalanceDataModel>();

            if (!IncludeZeroBalance)
            {
                result = result.And(a => a is RFTrialBalanceEmptyDataModel
                                         || (a.Debit ?? 0) != 0
                                         || (a.Credit ?? 0) != 0
                                         || (a.YTDDebit ?? 0) != 0
                                         || (a.YTDCredit ?? 0) != 0);
            }

            return result;
        }
    }
}
