/*
 * Supplies the supplier picker for report filters, building on the card picker. EntityList reads
 * the current user's SearchCustomersById preference on every access. It loads the supplier card
 * list once with that preference, then orders by card ID or by name according to the preference at
 * each read. When ordering by ID, it also sets SingleSelectedResultColumnName to CardID.
 * ResetEntityList clears this class's cache after the base reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PurchasesSupplierSelectionWindow : CardsSelectionWindow
    {

        #region Fields

        private IEnumerable<RFCardFilterDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructors

        public PurchasesSupplierSelectionWindow()
            : base()
        {
        }

        public PurchasesSupplierSelectionWindow(IEnumerable<int> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        #endregion

        protected override string EntityName => "Suppliers";
        
        #region Overrides of BaseEntitySelectionWindow<RFCardFilterDataModel>

        /// <summary>
        /// Tells the base class which lookup set this picker covers.
        /// </summary>
        protected override Huxley.API.Enums.SetType? LookupEntityType => Huxley.API.Enums.SetType.Supplier;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }

        public override IEnumerable<RFCardFilterDataModel> EntityList
        {
            get
            {
                // Read before the cache check, so a changed preference alters the sort order even
                // when the list is not reloaded.
                var searchById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;

                if (_entityList == null)
                {
                    // The preference at first load is passed to the data call. Later preference
                    // changes do not reload the list.
                    _entityList = CardFilterData.GetCardFilterList(CardType.Supplier, searchById);
                }

                if (searchById)
                {
                    // Set only in this branch; the name-order branch leaves the property as it
                    // was.
                    SingleSelectedResultColumnName = nameof(RFCardFilterDataModel.CardID);
                    // Each read returns a new sorted query over the cached list.
                    return _entityList.OrderBy(t => t.CardID);
                }

                return _entityList.OrderBy(t => t.CardName);
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    // nameof keeps the bindings tied to the model's property names. The balance is
                    // formatted through CurrencyConverter and right aligned.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "Name", DataProperty = nameof(RFCardFilterDataModel.CardName) },
                        new ColumnInfo { HeaderText = "Card ID", DataProperty = nameof(RFCardFilterDataModel.CardID) },
                        new ColumnInfo { HeaderText = "A/P Balance", Alignment = HorizontalAlignment.Right, ValueConvertor = new CurrencyConverter(), DataProperty = nameof(RFCardFilterDataModel.CurrentBalance) }
                    };
                }
                return _columns;
            }
        }

        #endregion
    }
}
