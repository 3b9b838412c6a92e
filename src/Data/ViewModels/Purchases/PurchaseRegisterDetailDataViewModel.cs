/*
 * Supplies the data and filter views for a detailed purchase register report. GetDataModels maps
 * the incoming STATUS and SUPPLIER parameters onto the filter-properties object, makes sure the
 * date parameters exist, then loads the rows for that span from the factory and keeps its custom
 * list and field models. The date range filter, the ribbon views and the filter properties are
 * each built on first access and reused after that. StartDate and EndDate read the date range
 * filter, so GetDataParameters writes back whatever span that filter currently holds.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public class PurchaseRegisterDetailDataViewModel : ReportDataViewModel<RFPurchaseRegisterDetailDataModel>,
													   IPurchaseRegisterDetailDataViewModel
	{
		/// <summary>
		/// Each of these caches an object that is built on first use by its property below.
		/// </summary>
		private ReportDateRangeFilter _dateRangeFilter;
		private PurchaseRegisterDetailFilterRibbonView _primaryFilterView;
		private PurchaseRegisterDetailAdditionalFilters _additionalFiltersView;
		private IPurchaseRegisterDetailFilterProperties _purchaseFilterProperties;

		public PurchaseRegisterDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
		{
		}

		protected override ObservableCollection<RFPurchaseRegisterDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters != null)
			{
				if (dataParameters.ContainsKey("STATUS"))
				{
					// A STATUS value that matches none of the six cases leaves the current status
					// filter unchanged.
					switch ((global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes) dataParameters["STATUS"])
					{
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.AllPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.All;
							break;
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.CashPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.CashPurchases;
							break;
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.CreditPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.CreditPurchases;
							break;
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.OpenPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.AllOpenPurchases;
							break;
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.ClosedPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.ClosedPurchases;
							break;
						case global::VALNEVIK.Huxley.UI.API.Enums.PurchaseRegisterTypes.OrderPurchases:
							FilterPropertyProvider.PurchaseStatusFilter = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.PurchaseReportStatus.PurchaseOrders;
							break;
					}
				}

				if (dataParameters.ContainsKey("SUPPLIER"))
				{
					var supplier = (int) dataParameters["SUPPLIER"];
					// A supplier of zero adds no supplier filter. A nonzero value replaces any
					// earlier card list with a one-item list.
					if (supplier != 0)
					{
						FilterPropertyProvider.CardFilters = new List<int> {supplier};
					}
				}
			}

			// When either date is missing, GetDataParameters copies both dates from the date range
			// filter. If that filter is created here, it takes the defaults below, so the span
			// runs from the first of the current month to today; on the 15th, that is the 1st to
			// the 15th.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
			{
				GetDataParameters();
			}
			// These defaults apply only if the parameters still lack the keys after the step
			// above.
			var from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var to = GetReportParameter("TODATE", DateUtility.TodayForClient());

			var resultModel = RFDataViewModelFactory.GetPurchaseRegisterDetailViewModels(from, to);
			// Both models are replaced on every load, so they always match the most recently
			// fetched rows.
			CustomListDataModel = resultModel.CustomListDataModel;
			CustomFieldDataModel = resultModel.CustomFieldDataModel;

			return new ObservableCollection<RFPurchaseRegisterDetailDataModel>(resultModel);
		}

		/// <summary>
		/// Writes the filter's current dates into the parameter collection and returns that same
		/// collection, not a copy.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", StartDate);
			SetReportParameter("TODATE", EndDate);
			return DataParameters;
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
		{
			get { return DateRangeFilter; }
		}

		// This is done just to avoid having to reset the dates to SampleData when showing sample data
		public ReportDateRangeFilter DateRangeFilter
		{
		   get
		   {
			   // The parameters are read only when the filter is first built, so later changes to
			   // FROMDATE or TODATE do not reset it.
			   if (_dateRangeFilter == null)
			   {
				   var from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
				   var to = GetReportParameter("TODATE", DateUtility.TodayForClient());

				   _dateRangeFilter = new ReportDateRangeFilter(this);
				   // PresumeReportIsSampling is passed in so the filter sets its dates up for
				   // sample mode without a later reset.
				   _dateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);
			   }
			   return _dateRangeFilter;
		   }
		}

		/// <summary>
		/// Stays null until GetDataModels has run at least once.
		/// </summary>
		public IRFCustomListDataModel CustomListDataModel
		{
			get;
			private set;
		}

		public IRFCustomFieldDataModel CustomFieldDataModel
		{
			get;
			private set;
		}

		public DateTime? StartDate
		{
		   get { return DateRangeFilter.From; }
		}

		public DateTime? EndDate
		{
			get { return DateRangeFilter.To; }
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// The rows are sorted first by purchase number, then by supplier name. Status sorts
			// descending, and the date and layout keys break any remaining ties.
			return new SortDescriptionCollection { 
                new SortDescription("PurchaseNo", ListSortDirection.Ascending),
                new SortDescription("Supplier.CardName", ListSortDirection.Ascending),
                new SortDescription("Status", ListSortDirection.Descending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("Layout", ListSortDirection.Ascending)
            };
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
		{
			get { return _primaryFilterView ?? (_primaryFilterView = new PurchaseRegisterDetailFilterRibbonView(this)); }
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get { return _additionalFiltersView ?? (_additionalFiltersView = new PurchaseRegisterDetailAdditionalFilters(this)); }
		}

		public override ReportFilterProperties<RFPurchaseRegisterDetailDataModel> BaseFilterProperties
		{
			// Gives null if the provider is not a ReportFilterProperties for this row type.
			get { return FilterPropertyProvider as ReportFilterProperties<RFPurchaseRegisterDetailDataModel>; }
		}

		public IPurchaseRegisterDetailFilterProperties FilterPropertyProvider
		{
			// A single instance is shared by GetDataModels, the ribbon views and
			// BaseFilterProperties, so a filter set in one place is seen in all the others.
			get { return _purchaseFilterProperties ?? (_purchaseFilterProperties = new PurchaseRegisterDetailFilterProperties()); }
		}
	}
}
