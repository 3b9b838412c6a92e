#region Usings

// Default
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.API.DialogPresentation;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// View model for the item purchase summary report. It lazily creates its filter views, filter
    /// property provider and display properties. It loads rows from RFDataViewModelFactory, and it
    /// sorts according to the display properties' GroupBy setting and whether there are multiple
    /// locations.
    /// </summary>
    public class ItemPurchaseSummaryDataViewModel : BaseItemPurchasesDataViewModel<RFItemPurchasesSummaryDataModel, RfItemPurchasesFilterProperties>
    {
        #region Members

        private ItemPurchaseFilterRibbonView _primaryFilterView;

        private ItemPurchaseSummaryAdditionalFilters _AdditionalFiltersView;


        private ItemPurchaseFilterProperties<RFItemPurchasesSummaryDataModel> _filterPropertyProvider;

        private ItemPurchaseSummaryDataViewProperties _dataViewProperties;

        /// <summary>
        /// Key name that matches the GroupBy property of the display properties.
        /// </summary>
        public const string GROUP_BY = "GroupBy";

        #endregion Members

        #region Constructor

        public ItemPurchaseSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection purchaseParams)
            : base(context, purchaseParams)
        {
        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// Falls back to GetDataParameters() when the collection is null or lacks FROMDATE, TODATE
        /// or STATUS, then fills the shared filter properties and queries the factory.
        /// </summary>
        protected override ObservableCollection<RFItemPurchasesSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") ||
                !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }

            RfItemPurchasesFilterProperties filterProperties = FilterPropertyProvider.FilterProperties;

            
                // When FROMDATE is absent, the range defaults to the first day of the client's
                // current month through the client's today. On the 15th of a month, the range runs
                // from the 1st to the 15th.
                filterProperties.DateOccurredFrom =
                    GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                filterProperties.DateOccurredTo =
                    GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                filterProperties.Status = GetReportParameter<PurchaseReportStatus>("STATUS");
         

            // The local variable is the provider's own FilterProperties object, so this is the
            // same object the filter views edit.
            return new ObservableCollection<RFItemPurchasesSummaryDataModel>(RFDataViewModelFactory.GetItemPurchaseSummaryViewModels(filterProperties));
        }
  
        #endregion 

        #region Sorting

        /// <summary>
        /// Once the user sorts, the grouping keys are forced to the front. Grouping by Location
        /// puts LocationGroup.Identifier first and ItemGroup.Identifier second. Any other grouping
        /// puts ItemGroup.Identifier first and Location.Identifier second. The second key is added
        /// only with multiple locations. For example, grouping by Item with multiple locations and
        /// a sort on SupplierCardName gives [ItemGroup.Identifier, Location.Identifier,
        /// SupplierCardName].
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // DataViewProperties in this class always creates
                // ItemPurchaseSummaryDataViewProperties, so this cast holds.
                var groupBy = ((ItemPurchaseSummaryDataViewProperties)DataViewProperties).GroupBy;
                
                var sortProperty_1st = groupBy == ItemGroupBy.Location ? "LocationGroup.Identifier" : "ItemGroup.Identifier";
                var sortProperty_2nd = groupBy == ItemGroupBy.Location ? "ItemGroup.Identifier" : "Location.Identifier";

                var firstSorting = DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_1st);
                if (!firstSorting)
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(sortProperty_1st, ListSortDirection.Ascending));
                }

                if (RFDataViewModelFactory.IsMultipleLocations && !DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_2nd))
                {
                    // The key is inserted at index 1 even when the first key was already present
                    // at a later position rather than at index 0.
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription(sortProperty_2nd, ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Ignores GroupBy: item group first, then location group only when there are multiple
        /// locations, then supplier card name.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sorting = new SortDescriptionCollection();
            sorting.Add(new SortDescription("ItemGroup.Identifier", ListSortDirection.Ascending));
            if (RFDataViewModelFactory.IsMultipleLocations)
            {
                sorting.Add(new SortDescription("LocationGroup.Identifier", ListSortDirection.Ascending));
            }
            sorting.Add(new SortDescription("SupplierCardName", ListSortDirection.Ascending));

            return sorting;
        }

        #endregion Sorting

        #region Properties
        public override IPurchasePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ItemPurchaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                    _AdditionalFiltersView = new ItemPurchaseSummaryAdditionalFilters(this);
                return _AdditionalFiltersView;
            }
        }

        /// <summary>
        /// Returns one lasting instance, so GetDataModels and the additional filter window's cast
        /// both see this exact type and state.
        /// </summary>
        public override BaseItemPurchasesFilterProperties<RFItemPurchasesSummaryDataModel, RfItemPurchasesFilterProperties> FilterPropertyProvider
        {
            get
            {
                if (_filterPropertyProvider == null)
                    _filterPropertyProvider = new ItemPurchaseFilterProperties<RFItemPurchasesSummaryDataModel>();

                return _filterPropertyProvider;
            }
        }

        public override BaseItemPurchasesDataViewProperties<RFItemPurchasesSummaryDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                    _dataViewProperties = new ItemPurchaseSummaryDataViewProperties();
                return _dataViewProperties;
            }
        }

        #endregion Properties
    }
}
