/*
 * Supplies the item picker for report filters and chooses which item set to load from flags in a
 * parameter collection. EntityList checks the flags in a fixed order, asks the base GetEntityList
 * for the matching item type, and caches the result until ResetEntityList clears it. Columns are
 * built once and reused. SelectedValues carries the ItemIds mapping key and leaves storage to the
 * base class. Only the presence of a key in the collection matters; its value is never read.
 */
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ItemsSelectionWindow : BaseEntitySelectionWindow<RFItemLookupDataModel>
    {

        public enum MappingKeys
        {
            ItemIds,
        }

        /// <summary>
        /// Keys looked up in the filter parameter collection. Each one selects one ItemType in
        /// EntityList.
        /// </summary>
        public struct ParamKeys
        {
            public const string OnlySoldItems = "OnlySoldItems";
            public const string OnlyPurchasedItems = "OnlyPurchasedItems";
            public const string OnlyInventoriedItems = "OnlyInventoriedItems";
        }

        #region Fields

        private IEnumerable<RFItemLookupDataModel> _entityList;
        private List<ColumnInfo> _columns;
        /// <summary>
        /// Starts empty, so pickers built with the first two constructors load all items. The third
        /// constructor replaces it.
        /// </summary>
        private readonly RFDataParameterCollection _filterParameters = new RFDataParameterCollection();

        #endregion

        #region Constructors

        public ItemsSelectionWindow()
        {
        }

        public ItemsSelectionWindow(IEnumerable<int> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        /// <summary>
        /// filterParameters must not be null, because EntityList calls ContainsKey on it without a
        /// check.
        /// </summary>
        public ItemsSelectionWindow(IEnumerable<int> preSelectedIds, RFDataParameterCollection filterParameters)
            : base(preSelectedIds)
        {
            _filterParameters = filterParameters;
        }

        #endregion

        #region Overrides of BaseEntitySelectionWindow<RFItemLookupDataModel>

        /// <summary>
        /// Tells the base class which lookup set this picker covers.
        /// </summary>
        protected override SetType? LookupEntityType => SetType.Item;

        /// <summary>
        /// The base reset runs first. Then this cache is cleared, so the next EntityList read loads
        /// the list again.
        /// </summary>
        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }

        public override IEnumerable<RFItemLookupDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    // Checks run in this order and stop at the first match: inventoried, then
                    // purchased, then sold, otherwise all. For example, a collection holding both
                    // OnlySoldItems and OnlyPurchasedItems yields ItemType.Purchased. The factory
                    // call is wrapped in a lambda, so GetEntityList decides when to run it.
                    if (_filterParameters.ContainsKey(ParamKeys.OnlyInventoriedItems))
                        _entityList = GetEntityList(ReportFilterTypes.Item, () => RFDataViewModelFactory.GetItemLookupDataModels(ItemType.Stock));
                    else if (_filterParameters.ContainsKey(ParamKeys.OnlyPurchasedItems))
                        _entityList = GetEntityList(ReportFilterTypes.Item, () => RFDataViewModelFactory.GetItemLookupDataModels(ItemType.Purchased));
                    else if (_filterParameters.ContainsKey(ParamKeys.OnlySoldItems))
                        _entityList = GetEntityList(ReportFilterTypes.Item, () => RFDataViewModelFactory.GetItemLookupDataModels(ItemType.Sold));
                    else
                        _entityList = GetEntityList(ReportFilterTypes.Item, () => RFDataViewModelFactory.GetItemLookupDataModels(ItemType.All));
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
                    // Quantity on hand is right aligned; the other two columns keep the default
                    // alignment.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "ItemNumber", DataProperty = "ItemNumber" },
                        new ColumnInfo { HeaderText = "Name", DataProperty = "Name" },
                        new ColumnInfo { HeaderText = "On Hand", DataProperty = "QuantityOnHand", Alignment = HorizontalAlignment.Right }
                    };
                }
                return _columns;
            }
        }

        #endregion

        /// <summary>
        /// The attribute ties the selected IDs to the ItemIds key. Reads and writes go straight to
        /// the base property.
        /// </summary>
        [FieldMapper(MappingKeys.ItemIds)]
        public override IEnumerable<int> SelectedValues
        {
            get => base.SelectedValues;
            set => base.SelectedValues = value;
        }

        protected override string EntityName => "Items";
    }
}
