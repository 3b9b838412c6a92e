/*
 * Loads and presents per-activity productivity rows for the hourly report. GetDataModels turns the
 * report dates, the ribbon's slip status and any additional filter values into an
 * RptTimeBillingFilters, fetches rows through RFDataViewModelFactory, then fills each row's
 * display strings. The ribbon view, view properties, additional filters window and filter provider
 * are created lazily on first access and cached in fields, and filter values and slip status only
 * reach the query once those objects exist. Sorting keeps rows grouped by employee name, and the
 * summary view model derives from this class and reuses the protected ribbon field.
 */
using System.Collections.Generic; 
using System.Collections.ObjectModel; 
using System.ComponentModel; 
using System.Linq; 
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling; 
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling; 
using VALNEVIK.Huxley.RF.API.Core.Models; 
using VALNEVIK.Huxley.RF.API.Core.ViewModels; 
using VALNEVIK.Huxley.RF.API.Reports.ViewModels; 
using VALNEVIK.Huxley.RF.Core.Services.Data; 
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling; 
using VALNEVIK.Huxley.RF.Resources.Languages; 
using VALNEVIK.Huxley.Utilities; 
using Microsoft.Windows.Controls.Ribbon; 
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService; 
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	public class ProductivityHourlyDetailDataViewModel : BaseTimeBillingDataViewModel
	{
		#region Field
		/// <summary>
		/// Protected so the summary subclass can read the slip status combo; only the
		/// PrimaryFiltersRibbonView getter assigns it here, which keeps the casts to
		/// ProductivityHourlyFilterRibbonView valid.
		/// </summary>
		protected IRibbonControl _primaryFilterView;
		private ProductivityHourlyDataViewProperties _dataViewProperties;
		private ProductivityHourlyAdditionalFilters _additionalFiltersView;
		/// <summary>
		/// Stays null until FilterPropertyProvider is first read, and GetDataModels skips all
		/// additional filters while it is null.
		/// </summary>
		private ProductivityHourlyFilterProperties _filterPropertyProvider;
		public const string PRINT_CARD_TOTALS = "PrintCardTotals";
		#endregion Field

		public ProductivityHourlyDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams) { }

		/// <summary>
		/// Gets the data models.
		/// </summary>
		/// <param name="dataParameters">The data parameters.</param>
		/// <returns>ObservableCollection{RFActivityLogBaseDataModel}.</returns>
		protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters) 
		{
			// When the caller supplies no date range, the report parameters are refreshed from
			// StartDate, EndDate and the ribbon before they are read below.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
				dataParameters = GetDataParameters();

			// The second argument is the fallback: the first day of the client's current month for
			// the start, and the client's today for the end.
			var fDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var tDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
			IEnumerable<RFActivityLogBaseDataModel> dataModels = null;
			var paramerters = new RptTimeBillingFilters
							  {
								   FromDate = fDate,
								   ToDate = tDate,
							  };

			if (_filterPropertyProvider != null)
			{
				// Unset amount bounds are sent as 0, so a report with no amount filter passes
				// FromAmount = 0 and ToAmount = 0.
				paramerters.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ?
						   _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
				paramerters.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ?
						  _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
				paramerters.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
				paramerters.Identifiers = _filterPropertyProvider.TimeBillingFilterGroup.IdentifierFilter;
				paramerters.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
				paramerters.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
				paramerters.CardId = _filterPropertyProvider.EmployeeSuppliersFilters;
				// Job selections come from the activity-log filter group, where the additional
				// filters window commits them, not from TimeBillingFilterGroup like the other
				// values.
				paramerters.JobId = _filterPropertyProvider._activityLogFilterGroup.JobFilters;
			}
			// Slip status defaults to AllSlips when no ribbon has stored a SLIPSTATUS parameter.
			paramerters.ActivitySlipStatus = GetReportParameter("SLIPSTATUS", SlipStatus.AllSlips);
			dataModels = RFDataViewModelFactory.GetProductivityDetails(paramerters);
			// Display strings are filled before the rows are wrapped, so the first binding already
			// shows formatted values.
			PreSetModel(dataModels);
			return new ObservableCollection<RFActivityLogBaseDataModel>(dataModels);
		}

		/// <summary>
		/// GetDataParameters
		/// </summary>
		public override RFDataParameterCollection GetDataParameters() 
		{
			// Writes the current date range and, once the ribbon exists, its selected slip status
			// into the report parameters, then returns the shared DataParameters collection.
			SetReportParameter("FROMDATE", StartDate);
			SetReportParameter("TODATE", EndDate);

			if (_primaryFilterView != null) 
			{
				var filterView = (ProductivityHourlyFilterRibbonView)_primaryFilterView;
				SetReportParameter("SLIPSTATUS", filterView.cmbSlipStatus.SelectedValue);
			}
			return DataParameters;
		}

		/// <summary>
		/// Called when sorting.
		/// </summary>
		protected override void OnSorting() 
		{
			if (DataCollectionView.SortDescriptions.Count > 0) 
			{
				// Any user sort gets employee name inserted first unless it already sorts on it;
				// for example, a sort on Activity descending becomes name ascending, then Activity
				// descending.
				if (!DataCollectionView.SortDescriptions.Any(s => (s.PropertyName == "EmployeeDetails.Name"))) 
				{
					DataCollectionView.SortDescriptions.Insert(0,
										new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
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
			// Rows sort by employee name, then by Activity within each employee.
			var sorting = new SortDescriptionCollection
						  {
							  new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending),
							  new SortDescription("Activity", ListSortDirection.Ascending)
						  };
			return sorting;
		}

		/// <summary>
		/// Gets the primary filters ribbon view.
		/// </summary>
		public override IRibbonControl PrimaryFiltersRibbonView 
		{
			get 
			{
				// Created once and cached, and the view receives this view model.
				if (_primaryFilterView == null)
					_primaryFilterView = new ProductivityHourlyFilterRibbonView(this);

				return _primaryFilterView;
			}
		}       
		
		/// <summary>
		/// Gets the data view properties.
		/// </summary>
		public override BaseTimeBillingDataViewProperties DataViewProperties 
		{
			get 
			{
				if (_dataViewProperties == null)
					_dataViewProperties = new ProductivityHourlyDataViewProperties();

				return _dataViewProperties;
			}
		}

		/// <summary>
		/// Gets the additional filters view.
		/// </summary>
		public override IReportAdditionalFiltersView AdditionalFiltersView 
		{
			get 
			{
				// Created on first access and reused, so the same window view model instance is
				// returned each time.
				return _additionalFiltersView ?? (_additionalFiltersView = new ProductivityHourlyAdditionalFilters(this));
			}
		}

		/// <summary>
		/// Gets the <see cref="ProductivityHourlyFilterProperties" /> property provider.
		/// </summary>
		public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider 
		{
			get 
			{
				// The field is typed as ProductivityHourlyFilterProperties so GetDataModels can
				// reach its _activityLogFilterGroup, while the property exposes only the base
				// type.
				return _filterPropertyProvider ??
					   (_filterPropertyProvider = new ProductivityHourlyFilterProperties());
			}
		}

		/// <summary>
		/// Called when [data collection regenerated].
		/// </summary>
		protected override void OnDataCollectionRegenerated() 
		{
			base.OnDataCollectionRegenerated();

			// Regenerating the collection view reruns the formatting over its items; every item
			// must be an RFActivityLogBaseDataModel, or the foreach cast throws
			// InvalidCastException.
			PreSetModel(DataCollectionView);
		}

		/// <summary>
		/// Presets the display values of the models.
		/// </summary>
		/// <param name="models">The models.</param>
		private void PreSetModel(System.Collections.IEnumerable models) 
		{
			foreach (RFActivityLogBaseDataModel t in models) 
			{
				// Amounts, adjustments, charges and percentages are formatted only for active time
				// entries, and other rows show the not-available text; for example, an inactive
				// time entry shows not-available for its amount.
				var isEntry = t.ActivityType == ActivityType.TimeEntry;
				var isActive = t.ActivityStatus == ActivityStatus.Active;

				t.ViewAmount = isActive && isEntry ? t.Amount.FormatCurrency(false) : RFStrings.Report_Text_NotAvailable;
				t.ViewAdjustAmount = isActive && isEntry ? t.AdjustAmount.FormatCurrency(false) : RFStrings.Report_Text_NotAvailable;
				t.ViewBilledAmount = isActive && isEntry ? t.BilledAmount.FormatCurrency(false) : RFStrings.Report_Text_NotAvailable;
				t.ViewBalanceAmount = isActive && isEntry ? t.BalanceAmount.FormatCurrency(false) : RFStrings.Report_Text_NotAvailable;
				// Hours depend only on the entry type, so an inactive time entry still shows its
				// hours.
				t.ViewHours = isEntry ? DecimalConverter.Convert(t.Hours, null) : RFStrings.Report_Text_NotAvailable;
				t.ViewAdjustHours = isActive && isEntry ? DecimalConverter.Convert(t.AdjustHours, null) : RFStrings.Report_Text_NotAvailable;
				t.ViewChargeableAmount = isActive && isEntry ? t.ChargeableAmount.FormatCurrency(false) : RFStrings.Report_Text_NotAvailable;
				t.ViewCharge = isActive && isEntry ? DecimalConverter.Convert(t.Charge, null) : RFStrings.Report_Text_NotAvailable;
				t.ViewNonCharge = isActive && isEntry ? RFStrings.Report_Text_NotAvailable : DecimalConverter.Convert(t.NonCharge, null);
				t.ViewPerofHours = isActive && isEntry ? PercentageConverter.Convert(t.PerofHours, null) : RFStrings.Report_Text_NotAvailable;
				t.ViewPercentChargableHours = isActive && isEntry ? PercentageConverter.Convert(t.PercentChargableHours, null) : RFStrings.Report_Text_NotAvailable;
				t.ViewPercentNonChargebleHours = isActive && isEntry ? RFStrings.Report_Text_NotAvailable : PercentageConverter.Convert(t.PercentNonChargebleHours, null);
			}
		}
	}
}
