/*
 * Drives the supplier payment history report: it loads payment rows for a date range together with
 * the current filter settings, and supplies the ribbon filter view, the additional-filters window
 * and the filter properties. The date range filter is built on first use and feeds FROMDATE and
 * TODATE into the report parameters, which GetDataModels reads back. Filtering is handed to the
 * data factory through FilterPropertyProvider.FilterProperties rather than applied as an in-memory
 * predicate. The provider's BuildFilters returns an always-true result.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases; 
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public class SupplierPaymentHistoryDataViewModel : ReportDataViewModel<RFSupplierPaymentHistoryDataModel>
	{
		private ReportDateRangeFilter _dateRangeFilter = null;
		private SupplierPaymentHistoryFilterRibbonView _primaryFilterView = null;
		private SupplierPaymentHistoryAdditionalFilters _additionalFiltersView = null;
		private SupplierPaymentHistoryFilterProperties _purchaseFilterProperties = null;

		public SupplierPaymentHistoryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters) { }  

		/// <summary>
		/// If either date is missing, it is first written from the date filter. The reads that
		/// follow default to the first day of the client's current month and to today.
		/// </summary>
		protected override ObservableCollection<RFSupplierPaymentHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
			{
				GetDataParameters();
			}

			var FromDate = base.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var ToDate = base.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

			return new ObservableCollection<RFSupplierPaymentHistoryDataModel>(RFDataViewModelFactory.GetSupplierPaymentHistoryViewModels(FromDate, ToDate, this.FilterPropertyProvider.FilterProperties));
		}

		/// <summary>
		/// StartDate and EndDate both read through DateRangeFilter, so the first call builds that
		/// filter from the existing parameters or their defaults.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", StartDate);
			SetReportParameter("TODATE", EndDate);

			return DataParameters;
		}

		public override IRibbonControl DateRangeFilterView
		{
			get { return this.DateRangeFilter; }
		}

		/// <summary>
		/// This filter is given no date restrictions list and no DateRangeChanged handler. The
		/// dates it holds reach the query only through GetDataParameters.
		/// </summary>
		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_dateRangeFilter == null)
				{
					var FromDate = base.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
					var ToDate = base.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
					_dateRangeFilter = new ReportDateRangeFilter(this);
					_dateRangeFilter.InitialiseDateRanges(FromDate, ToDate, base.PresumeReportIsSampling);
				}
				return _dateRangeFilter;
			}
		}

		public override void ResetFilters()
		{
			FilterPropertyProvider.ResetFilters();

			base.ResetFilters();
		}
		
		public DateTime? StartDate { get { return this.DateRangeFilter.From; } }
		public DateTime? EndDate { get { return this.DateRangeFilter.To; } }

		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection {
				new SortDescription("Supplier.CardName", ListSortDirection.Ascending),				
				new SortDescription("ChequeNo", ListSortDirection.Ascending),				
				new SortDescription("PONo", ListSortDirection.Ascending)
			};
		}

		/// <summary>
		/// A user sort that is not led by the supplier name gets it inserted as the first key, so
		/// each supplier's rows stay together. With no sort, the default applies. This report keeps
		/// no balances, so nothing is recomputed after sorting.
		/// </summary>
		protected override void OnSorting()
		{
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()))
				{
					if (DataCollectionView.SortDescriptions[0].PropertyName != "Supplier.CardName")
					{
						this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Supplier.CardName", ListSortDirection.Ascending));
					}
				}

			}
			else
			{
				this.DefaultSortingWhenNoSorting();
			}
		}



		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new SupplierPaymentHistoryFilterRibbonView(this);
				}
				return _primaryFilterView;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				return _additionalFiltersView ?? (_additionalFiltersView = new SupplierPaymentHistoryAdditionalFilters(this));
			}
		}

		public override ReportFilterProperties<RFSupplierPaymentHistoryDataModel> BaseFilterProperties
		{
			get { return this.FilterPropertyProvider; }
		}

		/// <summary>
		/// Created with the parameterless constructor, which resets every filter, and kept for the
		/// life of this view model.
		/// </summary>
		public SupplierPaymentHistoryFilterProperties FilterPropertyProvider
		{
			get
			{
				return _purchaseFilterProperties ?? (_purchaseFilterProperties = new SupplierPaymentHistoryFilterProperties());
			}
		}
	}
}
