using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Enums;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    /// <summary>
    /// Account History Filter Properties 
    /// </summary>
    [Serializable()]
    public class AccountHistoryFilterProperties : ReportFilterProperties<RFAccountHistoryDataModel>
    {
        #region Construction

        /// <summary>
        /// Properties other than LevelFilter start at their C# defaults until ResetFilters runs;
        /// the default BalanceType value may or may not be All.
        /// </summary>
        public AccountHistoryFilterProperties()
        {
        }

        #endregion

        #region Filters

        /// <summary>
        /// Filter by balance type
        /// </summary>        
        [ReportFilterProperty(ReportFilterType.ComplexValue,"AccountType")]
        public BalanceType BalanceType { get; set; }

        /// <summary>
        /// Filter by list of selected accounts
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ComplexValue)]
        public IEnumerable<int> AccountFilters { get; set; }

        /// <summary>
        /// Deepest account level chosen in the ribbon; 4, the level combo's own default, shows
        /// every level.
        /// </summary>
        public int LevelFilter { get; set; } = 4;

        /// <summary>
        /// Zero balance choice of the ribbon; unchecked leaves out accounts without a balance.
        /// </summary>
        public bool IncludeZeroBalances { get; set; }

        #endregion

        #region Reset Filters

        public override void ResetFilters()
        {
            // All is the "no filter" value for balance type.
            BalanceType = BalanceType.All;
            AccountFilters = null;
            LevelFilter = 4;
            IncludeZeroBalances = false;
        }

        #endregion

        #region Query Builder
        /// <summary>
        /// Build the query predicate
        /// </summary>
        /// <returns>Expression to compare incoming records</returns>
        protected override Expression<Func<RFAccountHistoryDataModel, bool>> BuildFilters()
        {
            // Filters must be set before this method is called

            Expression<Func<RFAccountHistoryDataModel, bool>> predicate = PredicateBuilder.True<RFAccountHistoryDataModel>();

            // BalanceType
            if (BalanceType != BalanceType.All)
            {
                // Only rows whose Balance equals the chosen type are kept.
                predicate = predicate.And(a => a.Balance == BalanceType);
            }

            // An empty, non-null list filters out every row.
            if (AccountFilters != null)
            {
                // This matches on the row's Id, not on an account number.
                predicate = predicate.And(a => AccountFilters.Contains(a.Id));
            }

            // Keeps accounts at or above the chosen depth, e.g. LevelFilter 2 keeps levels 1 and 2.
            if (LevelFilter < 4)
            {
                predicate = predicate.And(a => a.Level <= LevelFilter);
            }

            if (!IncludeZeroBalances)
            {
                predicate = predicate.And(a => a.HasBalance);
            }
            return predicate;
        }

        /// <summary>
        /// A set account list counts as active even when it is empty.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return base.HasFilters == true ||
                    BalanceType != BalanceType.All ||
                    AccountFilters != null;
            }
        }
        #endregion
    }
}
