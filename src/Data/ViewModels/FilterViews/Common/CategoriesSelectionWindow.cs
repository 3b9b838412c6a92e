/*
 * Supplies a cost-centre picker over category lookup rows, shown as Cost Centre ID and Name
 * columns and titled with the localised Cost_Centres string. The rows come from the base
 * GetEntityList helper, which receives the Categories filter type and the factory's category
 * lookup method. They are cached in _entityList until ResetEntityList clears them.
 * LookupEntityType marks the window as a CategoryLookup, and the chosen ids map to the Categories
 * key.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Resources.Languages;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class CategoriesSelectionWindow : BaseEntitySelectionWindow<RFCategoryLookupDataModel>
    {
        #region Fields
        private IEnumerable<RFCategoryLookupDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructor
        public CategoriesSelectionWindow()
        {
        }

        public CategoriesSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }
        #endregion

        #region Properties
        protected override SetType? LookupEntityType => SetType.CategoryLookup;

        protected override void ResetEntityList()
        {
            // The base reset runs first and then the local cache is cleared, so the next
            // EntityList read fetches again instead of returning old rows.
            base.ResetEntityList();
            _entityList = null;
        }
        #endregion

        #region Members
        public override IEnumerable<RFCategoryLookupDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
					// The factory method is handed over as a delegate rather than called here,
					// which leaves it to GetEntityList to decide how and when it is invoked.
					var categoriesModels = GetEntityList(ReportFilterTypes.Categories, RFDataViewModelFactory.GetCategoryLookupListViewModels);
                    _entityList = categoriesModels;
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
                        new ColumnInfo {HeaderText="Cost Centre ID",DataProperty="CategoryNumber"},
                        new ColumnInfo { HeaderText="Name",DataProperty="CategoryName"}
                    };
                }

                return _columns;
            }
        }

        protected override string EntityName => RFStrings.Cost_Centres;

        public enum MappingKeys
        {
            Categories
        }

        [FieldMapper(MappingKeys.Categories)]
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
