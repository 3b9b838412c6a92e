/*
 * Supplies the location picker for report filters. It loads the location list from the data
 * factory once, shows an ID column and a name column, and exposes the picked location IDs under
 * the LocationIds mapping key. The list keeps whatever order the factory returns. There is no
 * ResetEntityList override here, so the cached list lasts for the life of the object.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class LocationsSelectionWindow : BaseEntitySelectionWindow<RFLocationsListDataModel>
    {


        public enum MappingKeys
        {
            LocationIds,
        }

        #region Fields

        private IEnumerable<RFLocationsListDataModel> _entityList;
        private List<ColumnInfo> _columns;

        #endregion

        #region Constructors

        public LocationsSelectionWindow()
        {
        }

        public LocationsSelectionWindow(IEnumerable<int> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        #endregion

        #region Overrides of BaseEntitySelectionWindow<RFLocationsListDataModel>

        public override IEnumerable<RFLocationsListDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    // Cached exactly as returned, with no sorting applied.
                    _entityList = RFDataViewModelFactory.GetLocationsListDataModels();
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
                    // The model's Identifier property is shown under the heading Location ID.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "Location ID", DataProperty = "Identifier" },
                        new ColumnInfo { HeaderText = "Name", DataProperty = "Name" }
                    };
                }
                return _columns;
            }
        }

        #endregion

        /// <summary>
        /// The attribute ties the selected IDs to the LocationIds key. Reads and writes go straight
        /// to the base property.
        /// </summary>
        [FieldMapper(MappingKeys.LocationIds)]
        public override IEnumerable<int> SelectedValues
        {
            get => base.SelectedValues;
            set => base.SelectedValues = value;
        }

        protected override string EntityName => "Locations";
    }
}
