/*
 * Drives the price list summary report and sets each row's CurrentPrice from one of three
 * precomputed prices. The choice follows the filter provider's SellingPriceType. This choice runs
 * in two places: on freshly loaded models before they are wrapped, and again on the data
 * collection view after each regeneration. The view then shows the prices for the current setting
 * without a reload. Filter views and the filter provider are created lazily, once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class PriceListSummaryDataViewModel : ReportDataViewModel<RFPriceListSummaryDataModel>,
        IPriceListSummaryDataViewModel
    {
        private PriceListSummaryAdditionalFilters _additionalFiltersView = null;
        private IRibbonControl _primaryFilterView = null;
        private PriceListSummaryFilterProperties _priceListSummaryFilterProperties = null;

        #region Constructors.

        /// <summary>
        /// Constructor Initializes the instance of <see cref="PriceListSummaryDataViewModel"/>
        /// </summary>
        /// <param name="context"> The service context.</param>
        /// <param name="priceListParams">The service parameters being passed into the model.</param>
        public PriceListSummaryDataViewModel(IRFServiceContext context,
            RFDataParameterCollection priceListParams)
            : base(context, priceListParams)
        {
            var presume = PresumeReportIsSampling;
        }

        /// <summary>
        /// Overrides the dataCollectionRegenerated event, to modify the Price based on view setting.
        /// </summary>
        protected override void OnDataCollectionRegenerated()
        {            
            // The base regeneration runs first, and prices are then applied to the rows in the
            // regenerated view.
            base.OnDataCollectionRegenerated();
            PresetModelValues(DataCollectionView);
        }

        public RFDataParameterCollection GetItemSelectionFilterParam(string selectionKey)
        {
            // Returns a one-entry collection whose key is the given selection key and whose value
            // is an object array holding ItemType.None.
            return new RFDataParameterCollection()
            {
                {
                    selectionKey, new object[] {ItemType.None}
                }
            };
        }

        /// <summary>
        /// Apply the current view's selling price in the CurrentPrice property of given data model.
        /// </summary>
        /// <param name="models">Data models.</param>
        private void PresetModelValues(IEnumerable models)
        {
            // Each element is cast to RFPriceListSummaryDataModel, so an element of another type
            // throws an InvalidCastException.
            foreach (RFPriceListSummaryDataModel dataModel in models)
            {
                // Example: with CalculatedAsTaxInclusive, CurrentPrice is set to
                // CurrentPriceTaxInclusive. A value outside the three cases leaves CurrentPrice as
                // it was.
                switch (FilterPropertyProvider.SellingPriceType)
                {
                    case SellPriceType.AsRecorded:
                        dataModel.CurrentPrice = dataModel.CurrentPriceAsRecorded;
                        break;
                    case SellPriceType.CalculatedAsTaxInclusive:
                        dataModel.CurrentPrice = dataModel.CurrentPriceTaxInclusive;
                        break;
                    case SellPriceType.CalculatedAsTaxExclusive:
                        dataModel.CurrentPrice = dataModel.CurrentPriceTaxExclusive;
                        break;
                }
            }
        }

        protected override ObservableCollection<RFPriceListSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var models = RFDataViewModelFactory.GetPriceListSummaryViewModels();

            // Prices are set before wrapping, so rows show the chosen price even before any
            // regeneration.
            PresetModelValues(models);
            return new ObservableCollection<RFPriceListSummaryDataModel>(models);
        }

        /// <summary>
        /// Gets Default Report Sort Direction.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                {
                    new SortDescription("ItemNumber", ListSortDirection.Ascending)
                };
        }

        #endregion

        #region Interface IRFReportDataViewModel

        /// <summary>
        /// Gets the IReportAdditionalFilterView.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            // Created on first access and then reused.
            get { return _additionalFiltersView ?? (_additionalFiltersView = new PriceListSummaryAdditionalFilters(this)); }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    // Built once with this view model as its argument.
                    _primaryFilterView =
                        new PriceListSummaryFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override void ResetFilters()
        {
            // The price-list filters are cleared first, then the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #endregion

        #region IPriceListSummaryDataViewModel

        public override ReportFilterProperties<RFPriceListSummaryDataModel> BaseFilterProperties
        {
            // The base class works with the same provider instance whose SellingPriceType drives
            // PresetModelValues.
            get { return FilterPropertyProvider; }
        }

        public PriceListSummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created without arguments on first access and then kept for the life of the view
                // model.
                if (_priceListSummaryFilterProperties == null)
                    _priceListSummaryFilterProperties = new PriceListSummaryFilterProperties();

                return _priceListSummaryFilterProperties;
            }
        }

        #endregion
    }
}
