/*
 * Lists the cards for a card picker, limited to the card type chosen when the window is built, and
 * passes the selected ids on through the FieldMapper attribute. The type comes from a CARDTYPE or
 * GstFilter entry in the filter parameters; otherwise it stays All. EntityList loads the cards
 * once, using the user's search-by-id preference, and keeps them until ResetEntityList clears the
 * cache. Each read sorts them again by name, and Columns are built once and kept.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Picker over the cards of every type, sorted by name; base of the pickers that narrow it to
    /// some card types.
    /// </summary>
    public class CardsSelectionWindow : BaseEntitySelectionWindow<RFCardFilterDataModel>
    {
        #region Fields
        private IEnumerable<RFCardFilterDataModel> _entityList;
        private List<ColumnInfo> _columns;
        /// <summary>
        /// Stays All when the parameters carry neither key; being readonly, only the constructors
        /// can change it.
        /// </summary>
        private readonly CardType _cardType = CardType.All;
        #endregion

        #region Constructors
        public CardsSelectionWindow()
        {
        }

        public CardsSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        /// <summary>
        /// Lists the cards of the type given as CARDTYPE (the card-type ribbons) or in the
        /// GstFilter (the GST ribbons; no type there means every card).
        /// </summary>
        public CardsSelectionWindow(IEnumerable<int> preSelectedIds, RFDataParameterCollection filterParameters) : base(preSelectedIds)
        {
            object filter;
            // CARDTYPE is checked first, so it wins when both keys are present; a value of another
            // type makes the cast throw.
            if (filterParameters.TryGetValue("CARDTYPE", out filter))
                _cardType = (CardType)filter;
            else if (filterParameters.TryGetValue("GstFilter", out filter))
                _cardType = ((GstFilter)filter).SelectedCardType ?? CardType.All;
        }
        #endregion

        #region Properties
        protected override string EntityName => "Cards";

        protected override SetType? LookupEntityType => SetType.Card;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            // Clearing the cache makes the next EntityList read fetch the cards again and read the
            // preference anew.
            _entityList = null;
        }
        #endregion

        #region Members
        public override IEnumerable<RFCardFilterDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    // The preference is read only while the cache is empty, so a change made later
                    // takes effect after the next reset.
                    var searchById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;
                    _entityList = CardFilterData.GetCardFilterList(_cardType, searchById);
                }

                // The cached list keeps its load order; the name order is produced again on each
                // read.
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
                        new ColumnInfo { HeaderText = "Name", DataProperty = "CardName" },
                        new ColumnInfo { HeaderText = "Card ID", DataProperty = "Identifier" },
                        new ColumnInfo { HeaderText = "Type", DataProperty = "TypeName" }
                    };
                }

                return _columns;
            }
        }

        /// <summary>
        /// These id's must be unique for all controls. See the FieldMapperAttribute for more information
        /// </summary>
        public enum MappingKeys
        {
            Cards
        }

        /// <summary>
        /// The override exists only to carry the mapping attribute; get and set pass straight to
        /// the base.
        /// </summary>
        [FieldMapper(MappingKeys.Cards)]
        public override IEnumerable<int> SelectedValues
        {
            get { return base.SelectedValues; }
            set { base.SelectedValues = value; }
        }
        #endregion
    }
}
