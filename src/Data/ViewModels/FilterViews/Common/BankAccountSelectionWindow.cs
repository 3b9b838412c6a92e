/*
 * Supplies an account picker limited to accounts whose sub-type is bank account or credit card.
 * The filtered list is cached in the inherited AccountsEntityList, but it is re-sorted on every
 * read, so its order follows the current SearchAccountsByName value. The column set is built once
 * and keeps whatever layout that flag selected at the first read.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class BankAccountSelectionWindow : AccountSelectionWindow
    {
        #region Fields
        private List<ColumnInfo> _columns;
        #endregion

        public BankAccountSelectionWindow()
        {
        }

        public BankAccountSelectionWindow(IEnumerable<int> preSelectedAccountIds) : base(preSelectedAccountIds)
        {
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new List<ColumnInfo>();

                    // The account-number column appears only when searching by number. When
                    // searching by name the grid starts at Account Name and has two columns
                    // instead of three.
                    if (!SearchAccountsByName)
                    {
                        _columns.Add(new ColumnInfo { HeaderText = "A/C No.", DataProperty = "Identifier" });
                    }

                    _columns.Add(new ColumnInfo
                    {
                        HeaderText = "Account Name",
                        DataProperty = "AccountName"
                    });

                    _columns.Add(new ColumnInfo { HeaderText = "Account Type", DataProperty = "AccountTypeText" });
                }

                return _columns;
            }
        }

        #region Members
        public override IEnumerable<RFAccountFilterDataModel> EntityList
        {
            get
            {
                if (AccountsEntityList == null)
                {
                    AccountsEntityList = GetAccountsFilterDataModels().Where(a => a.SubType == SubAccountType.BankAccount || a.SubType == SubAccountType.CreditCard);
                }

                // Unlike the cached filter above, this ordering is evaluated on each get and
                // returns a new sorted sequence. In name mode it sorts by numeric account type,
                // then by name; otherwise it sorts by identifier.
                if (SearchAccountsByName)
                {
                    return AccountsEntityList.OrderBy(a => (int)a.AccountType).ThenBy(a => a.AccountName);
                }
                return AccountsEntityList.OrderBy(a => a.Identifier);
            }
        }

        public enum MappingKeys
        {
            BankAccounts
        }

        [FieldMapper(MappingKeys.BankAccounts)]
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
        #endregion
    }
}
