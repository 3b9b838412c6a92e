/*
 * Supplies a picker over tax linked accounts that collapses duplicate account records and orders
 * them to suit the user's account search preference. EntityList removes duplicates with
 * TaxLinkedAccountComparer. It then orders by account type and name when SearchAccountsByName is
 * on, or by AccountIdentifier otherwise. The same preference, read once and held in
 * _SearchAccountsByName, decides whether Columns includes the account number. SelectedValues
 * forwards to the base under the TaxLinkedAccounts mapping key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Filters;
using VALNEVIK.Huxley.RF.API.Business.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class TaxLinkedAccountSelectionWindow : BaseEntitySelectionWindow<RFTaxLinkedAccountDataModel>
    {
        public enum MappingKeys { TaxLinkedAccounts }

        private IEnumerable<RFTaxLinkedAccountDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public TaxLinkedAccountSelectionWindow()
        {
        }

        public TaxLinkedAccountSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        /// <summary>
        /// Two rows count as equal only when both have an AccountRecordID and the ids match. Under
        /// Distinct, rows without an id are therefore never merged with any other row.
        /// </summary>
        private class TaxLinkedAccountComparer : IEqualityComparer<RFTaxLinkedAccountDataModel>
        {
            public Boolean Equals(RFTaxLinkedAccountDataModel x, RFTaxLinkedAccountDataModel y)
            {
                return x.AccountRecordID != null && y.AccountRecordID != null && x.AccountRecordID == y.AccountRecordID;
            }

            public Int32 GetHashCode(RFTaxLinkedAccountDataModel obj)
            {
                // Hashes the same id that Equals compares, so rows that Equals treats as equal
                // share a hash and Distinct can find them.
                return obj.AccountRecordID.GetHashCode();
            }
        }

        public override IEnumerable<RFTaxLinkedAccountDataModel> EntityList
        {
            get
            {
                if (this._entityList == null)
                {
                    IEnumerable<RFTaxLinkedAccountDataModel> accountList = RFDataViewModelFactory.GetTaxLinkedAccountViewModels();

                    // Distinct keeps the first row seen for each record id. For example, rows with
                    // ids 10, 10 and 12 become 10 and 12. The result is cached, but as a deferred
                    // query.
                    this._entityList = accountList.Distinct( new TaxLinkedAccountComparer() );
                }

                // The list is sorted on every read. When searching by name, AccountType is cast to
                // Int32 so types order by numeric value, then by AccountName within each type.
                // Otherwise rows order by AccountIdentifier alone.
                return this.SearchAccountsByName ? from a in this._entityList orderby (Int32) a.AccountType, a.AccountName select a : from a in this._entityList orderby a.AccountIdentifier select a;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // The column list is built once, so it reflects the preference as read at that
                // moment.
                if (this._columns == null)
                {
                    this._columns = new List<ColumnInfo>();
                    // When accounts are searched by name, the number column is left out, leaving
                    // two columns instead of three.
                    if ( !this.SearchAccountsByName )
                        this._columns.Add(new ColumnInfo { HeaderText = "Account Number", DataProperty = "AccountIdentifier" });

                    this._columns.Add(new ColumnInfo { HeaderText = "Account Name", DataProperty = "AccountName" });
                    this._columns.Add(new ColumnInfo { HeaderText = "Account Type", DataProperty = "AccountTypeText" });
                }

                return this._columns;
            }
        }

        protected override String EntityName => "Tax Linked Accounts";

        [FieldMapper(MappingKeys.TaxLinkedAccounts)]
        public override IEnumerable<Int32> SelectedValues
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

        protected Boolean SearchAccountsByName
        {
            get
            {
                // The field is null until the first read. The preference is then fetched once and
                // kept, so later changes to it don't affect this instance's sort or columns.
                if ( this._SearchAccountsByName == null )
                {
                    this._SearchAccountsByName = RFDataViewModelFactory.GetCurrentUserPreferences().SearchAccountsByName;
                }

                return this._SearchAccountsByName.Value;
            }
        }

        private Nullable<Boolean> _SearchAccountsByName;
    }
}
