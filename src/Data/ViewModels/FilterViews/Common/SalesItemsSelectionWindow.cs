/*
 * Supplies an item picker limited to sold items, bypassing the filter-flag logic of
 * ItemsSelectionWindow. It keeps its own list and column caches beside those of the base class,
 * and ResetEntityList clears both layers so the next read reloads. The columns match the base item
 * picker, and selection and the mapping key are inherited.
 */
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SalesItemsSelectionWindow : ItemsSelectionWindow
    {

        #region Fields

        /// <summary>
        /// Kept separate from the base class's cache; EntityList here reads only this one.
        /// </summary>
        private IEnumerable<RFItemLookupDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructors

        /// <summary>
        /// Neither constructor takes filter parameters, so the base collection stays empty and
        /// EntityList here ignores it.
        /// </summary>
        public SalesItemsSelectionWindow()
        {
        }

        public SalesItemsSelectionWindow(IEnumerable<int> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        #endregion

        #region Overrides of BaseEntitySelectionWindow<RFItemLookupDataModel>

        /// <summary>
        /// Calls the ItemsSelectionWindow reset, which clears the base cache, and then clears this
        /// class's cache.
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
                    // Only sold items are requested, through the base GetEntityList.
                    _entityList = GetEntityList(ReportFilterTypes.Item, () => RFDataViewModelFactory.GetItemLookupDataModels(ItemType.Sold));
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

    }
}
