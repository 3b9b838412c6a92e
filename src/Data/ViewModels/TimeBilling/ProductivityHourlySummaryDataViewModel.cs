/*
 * Produces the summary form of the hourly productivity report, reusing the detail view model's
 * ribbon, view properties and additional filters but fetching aggregated rows through
 * RFDataViewModelFactory.GetProductivitySummary. It keeps its own filter provider field, which its
 * FilterPropertyProvider override fills lazily, and GetDataModels reads filters from that
 * instance. Slip status comes straight from the ribbon combo rather than the report parameters.
 * GetDataModels returns rows unformatted, while the inherited OnDataCollectionRegenerated still
 * formats the items of a regenerated view.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.Utilities;
using System;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	/// <summary>
	/// ProductivityHourlySummaryDataViewModel contains overriden methods and properties for <see cref="RFActivityLogBaseDataModel" />
	/// related report
	/// </summary>
	public class ProductivityHourlySummaryDataViewModel : ProductivityHourlyDetailDataViewModel
	{
		/// <summary>
		/// Separate from the base class's private field of the same name; this one is filled by the
		/// override below and is the one GetDataModels checks.
		/// </summary>
		private ProductivityHourlySummaryFilterProperties _filterPropertyProvider;
		public ProductivityHourlySummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams) { }

		/// <summary>Gets data models</summary>
		/// <remarks>GetDataModels</remarks>
		protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters) 
		{
			// As in the detail model, a missing date range refreshes the report parameters first;
			// that refresh also stores SLIPSTATUS, but this method reads the combo directly below.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
				dataParameters = GetDataParameters();

			var fDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var tDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

			var paramerters = new RptTimeBillingFilters()
							  {
								  FromDate = fDate,
								  ToDate = tDate,
							  };
			// Filters apply only once FilterPropertyProvider has been read, and unset amounts go
			// out as 0.
			if (_filterPropertyProvider != null)
			{
				paramerters.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ?
						   _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
				paramerters.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ?
						  _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
				paramerters.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
				paramerters.Identifiers = _filterPropertyProvider.TimeBillingFilterGroup.IdentifierFilter;
				paramerters.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
				paramerters.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
				paramerters.CardId = _filterPropertyProvider.EmployeeSuppliersFilters;
				paramerters.JobId = _filterPropertyProvider._activityLogFilterGroup.JobFilters;
			}
			// Until the ribbon view has been created, every slip status is included.
			if (_primaryFilterView != null)
			{
				var filterView = (ProductivityHourlyFilterRibbonView)_primaryFilterView;
				paramerters.ActivitySlipStatus = filterView.cmbSlipStatus.SelectedValue;
			}
			else
				paramerters.ActivitySlipStatus = SlipStatus.AllSlips;

			// Rows are returned as fetched, with no PreSetModel formatting at this point.
			return new ObservableCollection<RFActivityLogBaseDataModel>(RFDataViewModelFactory.GetProductivitySummary(paramerters));
		}

		/// <summary>
		/// Called when sorting.
		/// </summary>
		protected override void OnSorting() 
		{
			// Only an empty sort list takes the default path.
			if (DataCollectionView.SortDescriptions.Count > 0) 
			{
				var sd = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
				if (DataCollectionView.SortDescriptions.Contains(sd)) 
				{
					if (!DataCollectionView.SortDescriptions.Any(s => (s.PropertyName == "EmployeeDetails.Name"))) 
					{
						DataCollectionView.SortDescriptions.Insert(0,
											new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
					}
				}
				return;
			}

			DefaultSortingWhenNoSorting();
		}

		/// <summary>
		/// Gets the default sorting.
		/// </summary>
		/// <returns>SortDescriptionCollection.</returns>
		public override SortDescriptionCollection GetDefaultSorting() 
		{
			// The summary's default sort is employee name alone, ascending.
			var sorting = new SortDescriptionCollection
						  {
							  new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending),
						  };
			return sorting;
		}

		/// <summary>
		/// Gets the <see cref="ProductivityHourlySummaryFilterProperties" /> property provider.
		/// </summary>
		public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider 
		{
			get 
			{
				// Created once and cached; ProductivityHourlySummaryFilterProperties adds nothing
				// to the detail filter properties.
				return _filterPropertyProvider ??
					   (_filterPropertyProvider = new ProductivityHourlySummaryFilterProperties());
			}
		}

	}
}
