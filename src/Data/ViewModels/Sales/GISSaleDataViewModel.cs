/*
 * Supplies the data and filter plumbing for a GIS sale report. It loads rows for a date range and
 * sale status from the data-model factory. It orders them by status, date, event and customer. It
 * lazily creates the ribbon filter view, the additional-filters view and the filter properties it
 * hands to the base sale view model. The filter ribbon and filter properties reuse the item-sale
 * types, typed for RFGISSaleDataModel.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class GISSaleDataViewModel : BaseSaleDataViewModel<RFGISSaleDataModel>
	{
		public GISSaleDataViewModel( IRFServiceContext context
									, RFDataParameterCollection saleParams )
			: base( context, saleParams )
		{
		}

		protected override ObservableCollection<RFGISSaleDataModel> GetDataModels( RFDataParameterCollection dataParameters )
		{			
			// this can happen when we use this directly from report, tested only for the item sales, but should works for all
			if (dataParameters == null || ! dataParameters.ContainsKey( "FROMDATE" ) || ! dataParameters.ContainsKey( "TODATE" ) || ! dataParameters.ContainsKey( "STATUS" ) )
			{
				// All three keys must be present. If any one is missing, or the collection is
				// null, the whole parameter set is rebuilt from GetDataParameters() rather than
				// patched.
				dataParameters = GetDataParameters();
			}

			// The second argument supplies a fallback of the first day of the current client
			// month, so an unset range starts at the month's beginning.
			var fromDate = GetReportParameter<DateTime>( "FROMDATE", DateUtility.GetFirstDayOfThisMonth( DateUtility.NowForClient() ) );
			// With no TODATE, the range ends today in client time. For example, on the 17th it
			// covers the 1st through the 17th.
			var toDate = GetReportParameter<DateTime>( "TODATE", DateUtility.TodayForClient() );
			// No fallback is passed for STATUS, unlike the two dates.
			var saleStatus = GetReportParameter<SaleReportStatus>( "STATUS" );

			return new ObservableCollection<RFGISSaleDataModel>( DataModelsService.RFDataViewModelFactory.GetGISSaleViewModels( fromDate, toDate, saleStatus ) );
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
            // Status sorts descending first, so rows group by status before date. Ties are broken
            // by event id, then customer card name.
            return new SortDescriptionCollection
			{
				new SortDescription( "Status", ListSortDirection.Descending ),
				new SortDescription( "DateOccurred", ListSortDirection.Ascending ),
				new SortDescription( "EventId", ListSortDirection.Ascending ),
				new SortDescription( "Customer.CardName", ListSortDirection.Ascending )
			};
		}

		private ItemSaleFilterRibbonView _primaryFilterView;

		public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
		{
			// Created on first access and cached, so every caller shares one ribbon view bound to
			// this view model.
			get { return _primaryFilterView ?? (_primaryFilterView = new ItemSaleFilterRibbonView( this )); }
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get { return _AdditionalFiltersView ?? (_AdditionalFiltersView = new GISSaleAdditionalFilters( this )); }
		}

		private GISSaleAdditionalFilters _AdditionalFiltersView;

		private ItemSaleFilterProperties<RFGISSaleDataModel> _filterPropertyProvider;

		public override BaseSaleFilterProperties<RFGISSaleDataModel> FilterPropertyProvider
		{
			// Cached after first access, so filter values set through this instance persist until
			// reset.
			get { return _filterPropertyProvider ?? (_filterPropertyProvider = new ItemSaleFilterProperties<RFGISSaleDataModel>()); }
		}

		public override BaseSaleDataViewProperties<RFGISSaleDataModel> DataViewProperties
		{
			get { return null; }
		}
	}
}
