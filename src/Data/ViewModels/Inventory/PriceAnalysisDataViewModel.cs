/*
 * Loads price analysis rows and derives each row's cost basis, current price, gross profit, margin
 * and markup from the chosen tax and cost-basis options. GetDataModels fetches the rows through
 * the factory using the filter provider's properties, then runs PresetModelValues on them before
 * wrapping them for the view. The filter provider, data view properties and the two filter views
 * are each created lazily on first access and then reused. The ribbon and additional-filters views
 * write into that one provider instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class PriceAnalysisDataViewModel : ReportDataViewModel<RFPriceAnalysisDataModel>, IPriceAnalysisDataViewModel
    {
        /// <summary>
        /// Key under which PriceAnalysisDataViewProperties stores and restores its cost basis
        /// during serialization.
        /// </summary>
        public const string COST_BASIS = "CostBasis";
        private PriceAnalysisDataViewProperties _dataViewProperties;
        private PriceAnalysisAdditionalFilters _additionalFiltersView;
        private IRibbonControl _primaryFilterView;
        private PriceAnalysisFilterProperties _priceAnalysisFilterProperties;

        public PriceAnalysisDataViewModel( IRFServiceContext context, RFDataParameterCollection itemsListParams ) : base( context, itemsListParams )
        {
            var check = PresumeReportIsSampling;
        }

        /// <summary>
        /// Fills the derived figures in place on each fetched model. With no item filter group it
        /// returns at once and leaves every model untouched.
        /// </summary>
        private void PresetModelValues(IEnumerable models)
        {
            var filter = FilterPropertyProvider.ItemFilterGroup;
            if( filter == null ) return;

            foreach( RFPriceAnalysisDataModel dataModel in models )
            {
                decimal currentPriceTax;
                decimal costBasisTax;
                // The cost-basis tax option picks both candidate costs together: last purchase
                // price and average cost, either both tax-exclusive or both tax-inclusive.
                if( filter.CostBasisTax == PriceCostBasisTax.TaxExclusive )
                {
                    currentPriceTax = dataModel.LastPurchasePriceTaxExclusive;
                    costBasisTax = dataModel.AverageCostTaxExclusive;
                }
                else
                {
                    currentPriceTax = dataModel.LastPurchasePriceTaxInclusive;
                    costBasisTax = dataModel.AverageCostTaxInclusive;
                }

                // Choosing LastPrice uses the last purchase price as the cost basis. Any other
                // setting uses average cost.
                dataModel.CostBasis = _dataViewProperties.CostBasis == PriceCostBasis.LastPrice ? currentPriceTax : costBasisTax;

                // The current price follows its own tax option, separate from the cost-basis tax
                // option, so price and cost can be on different tax bases.
                dataModel.CurrentPrice = PriceCurrentPriceTax.TaxExclusive == filter.CurrentPriceTax 
                    ? dataModel.CurrentPriceTaxExclusive 
                    : dataModel.CurrentPriceTaxInclusive;
                dataModel.GrossProfit = dataModel.CurrentPrice - dataModel.CostBasis;

                // Margin is profit as a percentage of price. For example, price 10 and cost 8 give
                // profit 2 and margin 20. A zero price skips the division, so Margin is not
                // assigned.
                if ( 0.0M != dataModel.CurrentPrice )
                    dataModel.Margin = (double) (dataModel.GrossProfit / dataModel.CurrentPrice) * 100;

                // A zero cost basis skips the markup division and also the sign adjustments below,
                // so Margin keeps whatever sign the division gave it.
                if ( 0.0M == dataModel.CostBasis )
                    continue;

                // Markup is profit as a percentage of cost. Price 10 and cost 8 give markup 25.
                dataModel.Markup = (double)(dataModel.GrossProfit / dataModel.CostBasis) * 100;

                // Sign correction runs only when profit is positive. Price -5 and cost -10 give
                // profit 5, margin -100 and markup -50; both are negated to 100 and 50.
                if( dataModel.GrossProfit <= 0 )
                    continue;
                if( dataModel.CurrentPrice < 0 )
                    dataModel.Margin = -dataModel.Margin;
                if( dataModel.CostBasis < 0 )
                    dataModel.Markup = -dataModel.Markup;
            }
        }

        protected override ObservableCollection<RFPriceAnalysisDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return GetPriceAnalysisDataModels(dataParameters);
        }

        internal ObservableCollection<RFPriceAnalysisDataModel> GetPriceAnalysisDataModels( RFDataParameterCollection dataParameters )
        {
            // The query is built from the filter provider's FilterProperties, so the
            // dataParameters argument plays no part in which rows are returned.
            var resultModels = RFDataViewModelFactory.GetPriceAnalysisDataModels(FilterPropertyProvider.FilterProperties);
            PresetModelValues( resultModels );
            return new ObservableCollection<RFPriceAnalysisDataModel>( resultModels );
        }

        public RFDataParameterCollection GetItemSelectionFilterParam(string selectionKey)
        {
            var dict = new RFDataParameterCollection();
            // The returned collection maps the given key to a single-element array holding the
            // all-items selection.
            dict.Add(selectionKey, new object[]{ReportItemSelectionFilterPane.ItemType.ALL_ITEMS});
            return dict;
        }

        public override ReportDataViewProperties<RFPriceAnalysisDataModel> BaseDataViewProperties
        { 
            // The properties object is created on first read, and PresetModelValues reads its
            // CostBasis through the backing field.
            get { return _dataViewProperties ?? (_dataViewProperties = new PriceAnalysisDataViewProperties()); }
        }

        protected override void OnSorting()
        {
            // When the view has no sort descriptions, DefaultSortingWhenNoSorting is called
            // instead.
            if(DataCollectionView.SortDescriptions.Count > 0)
                DataCollectionView.SortDescriptions.Union(GetDefaultSorting());
            else
                DefaultSortingWhenNoSorting();
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows sort by item number, and item name breaks ties.
            SortDescriptionCollection sorts = new SortDescriptionCollection
                {
                    new SortDescription("ItemNumber", ListSortDirection.Ascending),
                    new SortDescription("ItemName", ListSortDirection.Ascending)
                };
            return sorts;
        }

        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new PriceAnalysisAdditionalFilters(this)); }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new PriceAnalysisFilterRibbonView(this)); }
        }

        public override void ResetFilters()
        {
            // The provider's own filters are cleared first, then the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFPriceAnalysisDataModel> BaseFilterProperties 
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Created on first access and reused after that. BaseFilterProperties, the filter views
        /// and the data fetch all share this one instance.
        /// </summary>
        public PriceAnalysisFilterProperties FilterPropertyProvider 
        {
            get
            {
                if (_priceAnalysisFilterProperties == null)
                {
                    _priceAnalysisFilterProperties = new PriceAnalysisFilterProperties();
                }
                return _priceAnalysisFilterProperties;
            }
        }
    }
}
