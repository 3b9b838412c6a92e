/*
 * Supplies a picker over the bank-account records returned by the factory's GetMPowerBankAccount,
 * sorted by Description. It shows an untitled DisplayBankAccountName column and a Bank Account
 * Name column. The row list and the column list are each built on first read and then reused. No
 * ResetEntityList override clears the private _entityList, so once built it stays for the life of
 * the instance. Chosen ids map to the BankAccountNames key.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class MPowerBankSelectionWindow : BaseEntitySelectionWindow<RFMPowerBankAccountDataModel>
    {
        #region Fields
        private IEnumerable<RFMPowerBankAccountDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructor
        public MPowerBankSelectionWindow()
        {
        }

        public MPowerBankSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }
        #endregion

        #region Members
        public override IEnumerable<RFMPowerBankAccountDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
					var mpowerBanks = RFDataViewModelFactory.GetMPowerBankAccount();
                    // OrderBy is deferred, so the cached value is a query over the factory result.
                    // The factory is called once, but the sort runs again each time the list is
                    // enumerated.
                    _entityList = mpowerBanks.OrderBy(t => t.Description);
                }
                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    // The empty header leaves the first column untitled while it still binds
                    // DisplayBankAccountName.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo {HeaderText="",DataProperty="DisplayBankAccountName"},
                        new ColumnInfo {HeaderText="Bank Account Name",DataProperty="AccountName"}
                    };
                }

                return _columns;
            }
        }

        protected override string EntityName => "Bank Account Name";

        public enum MappingKeys
        {
            BankAccountNames
        }

        [FieldMapper(MappingKeys.BankAccountNames)]
        public override IEnumerable<int> SelectedValues {
            get { return base.SelectedValues; }
            set
            {
                base.SelectedValues = value;
            }
        }
        #endregion
    }
}
