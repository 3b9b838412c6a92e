using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    /// <summary>
    /// Filter settings shared by the balance sheet reports: the deepest account level shown
    /// (4 shows every level) and whether accounts without a balance are listed.
    /// </summary>
    [Serializable]
    public class BalanceSheetFilterProperties<DM> : ReportFilterProperties<DM>, IBalanceSheetReportFilterProperties
        where DM : RFBalanceSheetBaseDataModel
    {
        public BalanceSheetFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            LevelFilter = 4;
            IncludeZeroBalance = false;
        }

        public override bool HasFilters
        {
            get
            {
                // The 4 here must stay equal to the default set in ResetFilters.
                return LevelFilter != 4 || IncludeZeroBalance;
            }
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public int LevelFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Keeps rows down to the chosen level; a header at the chosen level shows its own total,
        /// so subtotal rows are kept only for headers above it. Unless zero balances are wanted,
        /// accounts without a balance are left out; headers and subtotals stay.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var result = PredicateBuilder.True<DM>();

            if (LevelFilter < 4)
            {
                result = result.And(a => a.Level < LevelFilter || (a.Level == LevelFilter && !(a is ISubTotal)));
            }

            if (!IncludeZeroBalance)
            {
                result = result.And(a => a.IsHeader || a is ISubTotal || a.HasBalance);
            }

            return result;
        }
    }
}
