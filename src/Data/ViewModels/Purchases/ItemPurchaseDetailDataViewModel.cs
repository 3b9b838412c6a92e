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
using VALNEVIK.Huxley.UI.API.Presentation;
using System.Xml.Serialization;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.API.Core.Entities;
using System.Windows.Controls.Primitives;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// View model for the detailed item purchase report. It lazily creates its ribbon filter view,
    /// its additional filter window, its filter property provider and its display properties, and
    /// it loads rows from RFDataViewModelFactory using the provider's filter properties.
    /// </summary>
    public class ItemPurchaseDetailDataViewModel : BaseItemPurchasesDataViewModel<RFItemPurchasesDetailDataModel, RfItemPurchasesFilterProperties>
    {
        #region Members

        private ItemPurchaseFilterRibbonView _primaryFilterView;
        private ItemPurchaseDetailAdditionalFilters _additionalFiltersView;


        /// <summary>
        /// Created on first access by FilterPropertyProvider and kept afterwards, so filter values
        /// survive reloads.
        /// </summary>
        private ItemPurchaseFilterProperties<RFItemPurchasesDetailDataModel> _filterPropertyProvider;

        private ItemPurchaseDetailDataViewProperties _dataViewProperties;

        /// <summary>
        /// Key name that matches the PrintCardTotals property of the display properties.
        /// </summary>
        public const string PRINT_CARD_TOTALS = "PrintCardTotals";

        #endregion Members

        #region Constructor

        public ItemPurchaseDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection purchaseParams)
            : base(context, purchaseParams)
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Falls back to GetDataParameters() when the incoming collection is null or lacks any one
        /// of FROMDATE, TODATE or STATUS. It then copies the report parameters into the provider's
        /// filter properties and queries the factory with them.
        /// </summary>
        protected override ObservableCollection<RFItemPurchasesDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") ||
                !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }

            RfItemPurchasesFilterProperties filterProperties = FilterPropertyProvider.FilterProperties;
            
                // No default values are supplied here, unlike the summary view model, which
                // defaults the date range.
                filterProperties.DateOccurredFrom = GetReportParameter<DateTime>("FROMDATE");
                filterProperties.DateOccurredTo = GetReportParameter<DateTime>("TODATE");
                filterProperties.Status = GetReportParameter<PurchaseReportStatus>("STATUS");

            // The factory receives the provider's shared FilterProperties object, so values set
            // through the filter views on the same provider are part of the query.
            return new ObservableCollection<RFItemPurchasesDetailDataModel>(RFDataViewModelFactory.GetItemPurchaseDetailViewModels(FilterPropertyProvider.FilterProperties));
        }

        #endregion Methods

        #region Sorting

        /// <summary>
        /// Keeps item group as the leading sort key whenever the user has sorted. For example, a
        /// sort on DateOccurred becomes [ItemGroup.Identifier asc, DateOccurred]. If
        /// ItemGroup.Identifier is already present at any position, nothing is inserted and it
        /// keeps that position. With no sort descriptions at all, the default sorting is applied.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != "ItemGroup.Identifier"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ItemGroup.Identifier", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }        

        /// <summary>
        /// Default order is supplier card name, then date occurred, then event ID, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("SupplierCardName", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending),
            };
        } 

        #endregion Sorting

        #region Properties

        /// <summary>
        /// Created once and reused on every later access.
        /// </summary>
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
                if (_additionalFiltersView == null)
                    _additionalFiltersView = new ItemPurchaseDetailAdditionalFilters(this);
                return _additionalFiltersView;
            }
        }

        /// <summary>
        /// Returns the same provider instance on every access, which is why GetDataModels and the
        /// filter views see the same filter state.
        /// </summary>
        public override BaseItemPurchasesFilterProperties<RFItemPurchasesDetailDataModel, RfItemPurchasesFilterProperties> FilterPropertyProvider
        {
            get
            {
                if (_filterPropertyProvider == null)
                    _filterPropertyProvider = new ItemPurchaseFilterProperties<RFItemPurchasesDetailDataModel>();
                return _filterPropertyProvider;
            }
        }

        /// <summary>
        /// Lazily creates ItemPurchaseDetailDataViewProperties. Code that casts DataViewProperties
        /// to that type relies on this.
        /// </summary>
        public override BaseItemPurchasesDataViewProperties<RFItemPurchasesDetailDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                    _dataViewProperties = new ItemPurchaseDetailDataViewProperties();
                return _dataViewProperties;
            }
        }

        #endregion Properties
    }
}
