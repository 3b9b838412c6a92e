/*
 * Loads GIS customer report rows for a date range and a sale status. It also supplies that
 * report's ribbon filter view, additional filters window and filter properties. Each of those
 * objects is created on first access and then cached for the life of the view model. The
 * additional filters window depends on FilterPropertyProvider being a
 * CustomerSaleFilterProperties, which this class guarantees.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class GISCustomerDataViewModel:BaseSaleDataViewModel<RFGISCustomerDataModel>
    {
        #region Fields
        /// <summary>
        /// Cached by PrimaryFiltersView.
        /// </summary>
        CustomerSaleFilterRibbonView _primaryFilterView;
        /// <summary>
        /// Cached by AdditionalFiltersView.
        /// </summary>
        GISCustomerAdditionalFilters _AdditionalFiltersView;
        /// <summary>
        /// Cached by FilterPropertyProvider.
        /// </summary>
        CustomerSaleFilterProperties<RFGISCustomerDataModel> _filterPropertyProvider;
        #endregion
           
        #region Constructors
        public GISCustomerDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
			: base(context, saleParams)
        {
            
        }
        #endregion

        protected override ObservableCollection<RFGISCustomerDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If any of FROMDATE, TODATE or STATUS is missing, the parameters are rebuilt from
            // GetDataParameters.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
                dataParameters = this.GetDataParameters();
            // A missing FROMDATE falls back to the first day of the client's current month and a
            // missing TODATE to the client's today, so the default range runs from the 1st up to
            // today. STATUS has no fallback value given.
            var FromDate = GetReportParameter<DateTime>("FROMDATE", VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(VALNEVIK.Huxley.Utilities.DateUtility.NowForClient()));
            var ToDate = GetReportParameter<DateTime>("TODATE", VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient());
            var Status = GetReportParameter<SaleReportStatus>("STATUS");
            return new ObservableCollection<RFGISCustomerDataModel>(RFDataViewModelFactory.GetGISCustomerViewModels(FromDate,ToDate,Status));
        }
            
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Sorts rows by card name, ascending.
            return new SortDescriptionCollection { new SortDescription("Card.CardName", ListSortDirection.Ascending) };
        }

        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get 
            { 
                if (_primaryFilterView == null)
                    _primaryFilterView = new CustomerSaleFilterRibbonView(this);
                return _primaryFilterView; 
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                    this._AdditionalFiltersView = new GISCustomerAdditionalFilters(this);
                return this._AdditionalFiltersView;
            }
        }

        public override BaseSaleFilterProperties<RFGISCustomerDataModel> FilterPropertyProvider
        {
            get
            {
                if (this._filterPropertyProvider == null)
                    this._filterPropertyProvider = new CustomerSaleFilterProperties<RFGISCustomerDataModel>();
                return this._filterPropertyProvider;
            }
        }

        public override BaseSaleDataViewProperties<RFGISCustomerDataModel> DataViewProperties
        {
            get { return null; }
        }
    }
}
