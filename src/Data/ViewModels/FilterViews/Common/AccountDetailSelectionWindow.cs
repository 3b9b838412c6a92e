/*
 * Supplies an account picker that offers only posting accounts: the base account list drops
 * top-level header accounts, header accounts and current-year-earnings entries. It is then ordered
 * by account type and name, or by identifier, depending on SearchAccountsByName. The result is
 * cached in the inherited AccountsEntityList, and the chosen account ids are exposed under the
 * Accounts mapping key.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Lookups;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class AccountDetailSelectionWindow : AccountSelectionWindow
    {
        public AccountDetailSelectionWindow()
        {
        }

        public AccountDetailSelectionWindow(IEnumerable<int> preSelectedAccountIds) : base(preSelectedAccountIds)
        {
        }

        public override IEnumerable<RFAccountFilterDataModel> EntityList
        {
            get
            {
                // The filter and the sort run only on this first read. The order is fixed by
                // SearchAccountsByName at that moment, so a later change to it has no effect until
                // AccountsEntityList is cleared.
                if (AccountsEntityList == null)
                {
                    AccountsEntityList = GetAccountsFilterDataModels().Where(a => !a.IsTopLevelHeaderAccount && !a.IsHeader && !a.IsCurrentYearEarning);

                    if (SearchAccountsByName)
                    {
                        AccountsEntityList = AccountsEntityList.OrderBy(a => (int)a.AccountType).ThenBy(a => a.AccountName);
                    }
                    else
                    {
			            AccountsEntityList = AccountsEntityList.OrderBy(a => a.Identifier);
                    }
                }

                return AccountsEntityList;
            }
        }

        public enum MappingKeys
        {
            Accounts
        }
        [FieldMapper(MappingKeys.Accounts)]
        public override IEnumerable<int> SelectedValues
        {
            get
            {
                return base.SelectedValues;
            }
            set
            {
                base.SelectedValues = value;
            }
        }
    }
}
