/*
 * Holds the bank register's account filter and turns it into a predicate over register rows: when
 * AccountFilters is null every row passes, otherwise only rows whose account id is in the list
 * pass.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Misc.Const;
    using VALNEVIK.Huxley.RF.Data.Models;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Resources.Extensions;

    [Serializable]
    public class BankRegisterlFilterProperties : ReportFilterProperties<RFBankRegisterDataModel>
    {
        public override void ResetFilters()
        {
            AccountFilters = null;
        }

        #region FilterProperties

        public override bool HasFilters
        {
            // Any non-null list counts as a filter, including an empty one, whose predicate then
            // matches no row.
            get { return AccountFilters != null; }
        }
        
        /// <summary>
        /// Accounts Filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Combobox)]
        public IEnumerable<int> AccountFilters { get; set; }
        #endregion

        protected override Expression<Func<RFBankRegisterDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so the result is still valid when no account
            // filter is set.
            var filter = PredicateBuilder.True<RFBankRegisterDataModel>();
            if (AccountFilters != null)
                filter = filter.And(
                    item => AccountFilters.Contains(item.Account.Id));

            return filter;
        }
    }
}
