/*
 * Supplies a customer picker over Customer card rows, with columns for name, card id and a
 * right-aligned A/R balance passed through a CurrencyConverter. Each EntityList read fetches the
 * current user's SearchCustomersById preference. The preference shapes the card lookup only on the
 * first load, but the sort order (by CardID or by CardName) follows its current value. Fetched
 * rows stay cached until ResetEntityList clears them, and chosen ids map to the Customers key.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SaleCustomersSelectionWindow : BaseEntitySelectionWindow<RFCardFilterDataModel>
    {
        #region Fields
        private IEnumerable<RFCardFilterDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructor
        public SaleCustomersSelectionWindow()
        {
        }

        public SaleCustomersSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }
        #endregion

        #region Properties
        protected override string EntityName => "Customers";
        protected override SetType? LookupEntityType => SetType.CustomerNameLookup;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }
        #endregion

        #region Members
        public override IEnumerable<RFCardFilterDataModel> EntityList
        {
            get
            {
                // Read before the cache check so that the ordering below reflects the preference
                // at every access, not just at first load.
                bool searchCustomersById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;

                if (_entityList == null)
                {
                    var customers = CardFilterData.GetCardFilterList(CardType.Customer, searchCustomersById);
                    _entityList = customers;
                }

                if (searchCustomersById)
                {
                    // This assignment runs on every read in id mode. The name-mode branch leaves
                    // SingleSelectedResultColumnName as it was.
                    SingleSelectedResultColumnName = "CardID";
                    return _entityList.OrderBy(t => t.CardID);
                }

                // Each branch returns a new sorted sequence over the cached rows; the cache itself
                // stays unsorted.
                return _entityList.OrderBy(t => t.CardName);
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new List<ColumnInfo>
                    {
						new ColumnInfo { HeaderText="Name",DataProperty="CardName"},
						new ColumnInfo { HeaderText="Card ID",DataProperty="CardID"},
						new ColumnInfo { HeaderText="A/R Balance",Alignment=HorizontalAlignment.Right,ValueConvertor = new CurrencyConverter(), DataProperty="CurrentBalance"}
					};
                }

                return _columns;
            }
        }

        public enum MappingKeys
        {
            Customers
        }

        [FieldMapper(MappingKeys.Customers)]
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
