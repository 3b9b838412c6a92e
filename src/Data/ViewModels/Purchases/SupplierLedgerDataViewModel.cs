/*
 * Drives the supplier ledger report: it loads ledger rows for a date range, supplies the ribbon
 * and additional filter views and the filter properties that narrow the rows, and keeps a running
 * balance on each row. Dates flow from the date range filter, built on first use, into the
 * FROMDATE and TODATE report parameters, which GetDataModels reads back. The balance is
 * accumulated in the order rows appear in DataCollectionView, so it is recomputed after the
 * collection is regenerated, after each sort and after the date range changes, each time with a
 * fresh accumulator so each card restarts from its opening balance.
 */
using System;
using System.Collections.Generic;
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
	public class SupplierLedgerDataViewModel : ReportDataViewModel<RFSupplierLedgerDataModel>, ISupplierLedgerDataViewModel
	{
		private ReportDateRangeFilter _DateRangeFilter = null;
		private SupplierLedgerFilterRibbonView _primaryFilterView = null;
		private SupplierLedgerAdditionalFilters _AdditionalFiltersView = null;
		private ISupplierLedgerFilterProperties _purchaseFilterProperties = null;

		public SupplierLedgerDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters) 
		{
			var presume = PresumeReportIsSampling;
		}

		/// <summary>
		/// When the incoming parameters lack either date, GetDataParameters first writes the date
		/// filter's current From and To into the report parameters. The reads that follow fall back
		/// to the first day of the client's current month and to today if a parameter is still
		/// absent. Only the two dates are passed to the factory here.
		/// </summary>
		protected override ObservableCollection<RFSupplierLedgerDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
			{
				GetDataParameters();
			}

			var fromDate = base.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var toDate = base.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

			return new ObservableCollection<RFSupplierLedgerDataModel>(RFDataViewModelFactory.GetSupplierLedgerViewModels(fromDate, toDate));
		}

		/// <summary>
		/// Reading DateRangeFilter builds it on first use from the existing parameters or the same
		/// defaults, so on a first call the dates written back are the ones just read.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", DateRangeFilter.From);
			SetReportParameter("TODATE", DateRangeFilter.To);

			return DataParameters;
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection {
				new SortDescription("Card.CardName", ListSortDirection.Ascending),				
				new SortDescription("DateOccurred", ListSortDirection.Ascending),				
				new SortDescription("InvoiceNo", ListSortDirection.Ascending)
			};
		}

		/// <summary>
		/// Because the running balance depends on row order, balances are recomputed at the end. A
		/// user sort whose first key is not the card name gets card name inserted ahead of it,
		/// which keeps each card's rows together. An empty sort falls back to the default sort.
		/// </summary>
		protected override void OnSorting()
		{
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
				{
					if (DataCollectionView.SortDescriptions[0].PropertyName != "Card.CardName")
					{
						this.DataCollectionView.SortDescriptions.Insert(0, 
							new SortDescription("Card.CardName", ListSortDirection.Ascending));
					}
				}
			}
			else
			{
				this.DefaultSortingWhenNoSorting();
			}

			DoBalanceCalculations();
		}

		public override IRibbonControl DateRangeFilterView
		{
			get { return this.DateRangeFilter; }
		}

		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_DateRangeFilter == null)
				{
					var fromDate = base.GetReportParameter<DateTime>(
						"FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
					var toDate = base.GetReportParameter<DateTime>(
						"TODATE", DateUtility.TodayForClient());
					var restrictions = new List<DateRestrictionType>();
					_DateRangeFilter = new ReportDateRangeFilter(this) { DateRestrictions = restrictions };
					_DateRangeFilter.InitialiseDateRanges(fromDate, toDate, base.PresumeReportIsSampling);
					this._DateRangeFilter.DateRangeChanged += OnReportDateRangeChanged;
				}
				return _DateRangeFilter;
			}
		}

		/// <summary>
		/// Marking the event handled stops further routed handlers from acting on it. Balances are
		/// then recomputed over the current view.
		/// </summary>
		private void OnReportDateRangeChanged(object sender, DateRangeChangedRoutedEventArgs e)
		{
			e.Handled = true;
			DoBalanceCalculations();
		}

		public override void ResetFilters()
		{
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		public DateTime? StartDate
		{
			get { return DateRangeFilter.From; }
		}

		public DateTime? EndDate
		{
			get { return DateRangeFilter.To; }
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new SupplierLedgerFilterRibbonView(this);
				}
				return _primaryFilterView;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				return _AdditionalFiltersView ?? (_AdditionalFiltersView = new SupplierLedgerAdditionalFilters(this));
			}
		}

		/// <summary>
		/// The provider is always created as a SupplierLedgerFilterProperties, so this cast yields
		/// a non-null result.
		/// </summary>
		public override ReportFilterProperties<RFSupplierLedgerDataModel> BaseFilterProperties
		{
			get { return FilterPropertyProvider as ReportFilterProperties<RFSupplierLedgerDataModel>; }
		}

		public ISupplierLedgerFilterProperties FilterPropertyProvider
		{
			get
			{
				return _purchaseFilterProperties ?? (_purchaseFilterProperties = new SupplierLedgerFilterProperties());
			}
		}

		protected override void OnDataCollectionRegenerated()
		{
			//call base function
			base.OnDataCollectionRegenerated();

			//calculate balances once the collection has been regenerated.
			DoBalanceCalculations();
		}

		/// <summary>
		/// A new accumulator each time means no balance carries over from an earlier pass. Items
		/// that are not ledger models are skipped by the accumulator.
		/// </summary>
		private void DoBalanceCalculations()
		{
			var balanceAccumulator = new SupplierBalanceAccumulator();
			balanceAccumulator.CalculateBalance(DataCollectionView);
		}
	}
}
