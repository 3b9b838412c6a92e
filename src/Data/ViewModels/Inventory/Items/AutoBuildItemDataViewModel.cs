/*
 * Supplies the auto build item report with its rows, its default sort order and its filter
 * objects. Rows come from RFDataViewModelFactory whatever parameter collection is passed in, and
 * the parameter collection this class offers is empty. The primary ribbon view, the filter
 * properties and the additional filters window are each created on first access and reused
 * afterwards. BaseFilterProperties hands out the same filter properties instance that the
 * additional filters window writes into, so both sides share one filter state.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items
{
    public class AutoBuildItemDataViewModel : ReportDataViewModel<RFAutoBuildItemDataModel>
    {
        #region fields
        /// <summary>
        /// These fields cache the lazily created views and filter object; each stays null until its
        /// property is first read.
        /// </summary>
        private IRibbonControl _primaryFiltersView;
        private AutoBuildItemFilterProperties _autoBuildItemProperties;
        private AutoBuildItemAdditionalFilters _additionalFiltersView;
        #endregion

        #region Constructors

        public AutoBuildItemDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {

        }

        #endregion

        /// <summary>
        /// Load call for the report data.
        /// </summary>
        /// <returns></returns>
        protected override ObservableCollection<RFAutoBuildItemDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The dataParameters argument is not consulted here, and the factory result is wrapped
            // in a new collection on every call.
            var items = RFDataViewModelFactory.GetAutoBuildItemDataModels();
            return new ObservableCollection<RFAutoBuildItemDataModel>(items);
        }
        /// <summary>
        /// Creates the original data parameters.
        /// </summary>
        /// <returns>Returns original data parameters</returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            return new RFDataParameterCollection();
        }

        /// <summary>
        /// The default sorting applied to the report when its loaded
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows sort by built item number, then by built item name, then by Id, so rows that
            // share a number and name still get a fixed order.
            return new SortDescriptionCollection
            {
                new SortDescription("HeaderGrouping.BuiltItemNumber", ListSortDirection.Ascending),
                new SortDescription("HeaderGrouping.BuiltItemName", ListSortDirection.Ascending),
                new SortDescription("Id", ListSortDirection.Ascending)
            };
        }

        #region Base Data Load overrides

        /// <summary>
        /// Use's the default sorting if no sort was applied by the user.
        /// </summary>
        protected override void OnSorting()
        {
            DefaultSortingWhenNoSorting();
        }

        #endregion

        #region Primary Filters Ribbon view

        /// <summary>
        /// Gets the ribbon view of primary filters.
        /// </summary>
        /// <value>The ribbon view.</value>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ?? assignment makes the first read create the ribbon view, handing it this
                // view model, and every later read returns that same object.
                return this._primaryFiltersView ?? (this._primaryFiltersView = new AutoBuildItemFilterRibbonView(this));
            }
        }
        #endregion
        #region Additional Filtes Filter Properties provider.
        /// <summary>
        /// Provides the filter peroperty object.
        /// </summary>
        public AutoBuildItemFilterProperties FilterPropertyProvider
        {
            get
            {
                // The filter object is created once and never replaced. ResetFilters clears it in
                // place, so every holder of this reference keeps seeing the current values.
                return this._autoBuildItemProperties ?? (this._autoBuildItemProperties = new AutoBuildItemFilterProperties());
            }
        }
        #endregion

        #region IFilterable members


        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The window is given this view model, and its committing list reads
                // FilterPropertyProvider.ItemFilterGroup from it.
                return this._additionalFiltersView ??
                       (this._additionalFiltersView = new AutoBuildItemAdditionalFilters(this));
            }
        }

        public override ReportFilterProperties<RFAutoBuildItemDataModel> BaseFilterProperties
        {
            // Returns the same instance as FilterPropertyProvider, so the base class filters rows
            // with the values that the additional filters window commits.
            get { return FilterPropertyProvider; }
        }
        #endregion

    }
}
