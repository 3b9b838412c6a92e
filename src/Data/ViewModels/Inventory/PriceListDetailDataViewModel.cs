/*
 * Supplies price list detail rows to the report framework. It also creates and caches the filter
 * objects and the ribbon and additional-filters views that operate on those rows. Rows come
 * straight from the factory without any derived-value pass. The filter provider is created lazily
 * and shared by the views and BaseFilterProperties. ResetFilters clears the provider first and
 * then runs the base reset.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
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
    public class PriceListDetailDataViewModel : ReportDataViewModel<RFPriceListDetailDataModel>, IPriceListDetailDataViewModel
    {
        private PriceListDetailAdditionalFilters _additionalFiltersView;
        private IRibbonControl _primaryFilterView;
        private PriceListDetailFilterProperties _priceListDetailFilterProperties;

        public PriceListDetailDataViewModel( IRFServiceContext context, RFDataParameterCollection priceListParams ) : base( context, priceListParams )
        {
            var check = PresumeReportIsSampling;
        }

        /// <summary>
        /// The dataParameters argument is not passed on. The factory call takes no filter
        /// properties, and its result is wrapped as it comes back.
        /// </summary>
        protected override ObservableCollection<RFPriceListDetailDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFPriceListDetailDataModel>(RFDataViewModelFactory.GetPriceListDetailViewModels());
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // The default sort is a single ascending key on item number, with no secondary key.
            SortDescriptionCollection sorts = new SortDescriptionCollection
                {
                    new SortDescription("ItemNumber", ListSortDirection.Ascending)
                };
            return sorts;
        }

        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView AdditionalFiltersView
        {
            // Created on first access with this view model as its owner, and reused after that.
            get { return _additionalFiltersView ?? (_additionalFiltersView = new PriceListDetailAdditionalFilters(this)); }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and reused after that, so filter state held by the
                // ribbon survives repeated reads.
                return _primaryFilterView ?? (_primaryFilterView = new PriceListDetailFilterRibbonView(this));
            }
        }

        public override void ResetFilters()
        {
            // The provider's filters are cleared before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFPriceListDetailDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Lazily created and reused, so BaseFilterProperties and both filter views always get the
        /// same instance.
        /// </summary>
        public PriceListDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_priceListDetailFilterProperties == null)
                {
                    _priceListDetailFilterProperties = new PriceListDetailFilterProperties();
                }
                return _priceListDetailFilterProperties;
            }
        }
    }
}
