/*
 * Builds the time billing rate exceptions report. GetDataModels takes the date range and activity
 * type from the report parameters, with default dates, and takes the amount, ID, note, activity
 * and job filters from the filter provider. The activity type and slip status come from the
 * primary ribbon once it exists. It passes these filters to the factory's rate exception query.
 * After each data regeneration, the hour columns are filled with formatted text or a "not
 * available" label. Sorting always keeps employee name as the leading key.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	/// <summary>
	/// Report view model for rate exceptions, built on the activity log detail view model with its
	/// own filter views, sorting and hour formatting.
	/// </summary>
	public class OtherTimeBillingReportsRateExceptionsDataViewModel : ActivityLogDetailDataViewModel
	{
		public const string PRINT_CARD_TOTALS = "PrintCardTotals";
		#region Costructors

		/// <summary>
		/// Passes null as the base constructor's first argument and hands the parameter collection
		/// on unchanged.
		/// </summary>
		public OtherTimeBillingReportsRateExceptionsDataViewModel(RFDataParameterCollection saleParams) : base(null, saleParams)
		{
		}
		#endregion

		#region Functions

		protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// Any of the three required keys missing, or a null collection, causes a fresh
			// parameter set to be built.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("ACTIVITYTYPE"))
			{
				dataParameters = GetDataParameters();
                if (this._primaryFilterRibbonView != null)
                {
                    dataParameters.Add("SLIPSTATUS", this._primaryFilterRibbonView.SelectedSlipStatus);
                }
            }

            // Missing dates default to the first day of the current client month through to today.
            var dateFrom = base.GetReportParameter<DateTime>("FROMDATE", VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var dateTo = base.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var activityType = base.GetReportParameter<VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType>("ACTIVITYTYPE");
            
            IEnumerable<RFActivityLogBaseDataModel> selectedActivities = null;
            RptTimeBillingFilters filters = new RptTimeBillingFilters();
            filters.FromDate = dateFrom;
            filters.ToDate = dateTo;
            //adding filters
            if (this._filterPropertyProvider != null)
            {
                // An empty amount bound becomes 0, so an unset "from" filter gives FromAmount 0.
                filters.FromAmount = this._filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ? this._filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
                filters.ToAmount = this._filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ? this._filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
                filters.Notes = this._filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                filters.FromId = this._filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                filters.ToId = this._filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                filters.ActivityId = this._filterPropertyProvider.EmployeeSuppliersFilters;
                // Job filters are read straight from the provider's activity log filter group
                // field.
                filters.JobId = this._filterPropertyProvider._activityLogFilterGroup.JobFilters;
            }

            // The ribbon exists only after PrimaryFiltersView has been read; until then the
            // activity type comes from the report parameter and no slip status is set.
            if (this._primaryFilterRibbonView != null)
            {
                filters.ActivityType = this._primaryFilterRibbonView.cmbActivityType.SelectedValue;
                filters.ActivitySlipStatus = this._primaryFilterRibbonView.cmbSlipStatus.SelectedValue;
            }
            else
            {
                filters.ActivityType = activityType;
            }
            // The filters object is cast to the reporting API's filter interface that the factory
            // query takes.
            selectedActivities = RFDataViewModelFactory.GetRateExceptions((VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.IRptTimeBillingFilters)filters);
            return new ObservableCollection<RFActivityLogBaseDataModel>(selectedActivities);
        }

		private RateExceptionsAdditionalFilters _additionalFiltersView;

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				// Created on first access and reused afterwards, so every caller shares one
				// additional filters view.
				if (_additionalFiltersView == null)
				{
					_additionalFiltersView = new RateExceptionsAdditionalFilters(this);
				}
				return _additionalFiltersView;
			}
		}
           /// <summary>
           /// Stays null until PrimaryFiltersView creates it, which is why GetDataModels checks it
           /// before reading the ribbon's combo boxes.
           /// </summary>
           protected VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling.ActivitySlipFilterRibbonView _primaryFilterRibbonView;

        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                if (this._primaryFilterRibbonView == null)
                {
                    this._primaryFilterRibbonView = new VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling.ActivitySlipFilterRibbonView(this);
                }
                return this._primaryFilterRibbonView;
            }
        }

		#endregion

		#region Sorting

		protected override void OnSorting()
		{
			// If the user has sorted, employee name is inserted as the first key unless it is
			// already present. A Date sort, for example, becomes name then Date.
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeDetails.Name"))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
				}
			}
			else
			{
				DefaultSortingWhenNoSorting();
			}
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// With no sort chosen, rows are sorted by employee name and then by date, both
			// ascending.
			return new SortDescriptionCollection
						{
							new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending),
							new SortDescription("Date", ListSortDirection.Ascending)
						};
		}
		#endregion Sorting

		protected override void OnDataCollectionRegenerated()
		{
			// The base regeneration runs first, and then the display hour fields are set on the
			// regenerated items.
			base.OnDataCollectionRegenerated();
			PreSetModel(DataCollectionView);
		}

		private void PreSetModel(System.Collections.IEnumerable models)
		{
			// Each item is cast to the activity log model, so any other element type throws
			// InvalidCastException.
			foreach (RFActivityLogBaseDataModel temp in models)
			{
				// Only Time activities show formatted hour values. All other activity types show
				// the "not available" label in all four hour columns.
				var isTimeBilling = temp.ActivityType == VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.Time;
				temp.ViewHours = isTimeBilling ? DecimalConverter.Convert(temp.Hours) : RFStrings.Report_Text_NotAvailable;
				temp.ViewAdjustHours = isTimeBilling ? DecimalConverter.Convert(temp.AdjustHours) : RFStrings.Report_Text_NotAvailable;
				temp.ViewBilledHours = isTimeBilling ? DecimalConverter.Convert(temp.BilledHours) : RFStrings.Report_Text_NotAvailable;
				temp.ViewBalanceHours = isTimeBilling ? DecimalConverter.Convert(temp.BalanceHours) : RFStrings.Report_Text_NotAvailable;
			}
		}
	}
	
	/// <summary>
	/// Additional filters panel for the rate exceptions report, which extends the base time billing
	/// filters with job selection.
	/// </summary>
	public class RateExceptionsAdditionalFilters : BaseTimeBillingAdditionalFilters<OtherTimeBillingReportsRateExceptionsDataViewModel, RFActivityLogBaseDataModel>
	{
		#region Constructors

		public RateExceptionsAdditionalFilters(OtherTimeBillingReportsRateExceptionsDataViewModel dvm) : base(dvm)
		{
		}
		#endregion

		#region OVERRIDING

		protected override FilterViews.Base.ResultCommittingList DefineResultCommittingList()
		{
			var result = base.DefineResultCommittingList();
            // The cast goes through object to reach the concrete generic group type, and it throws
            // InvalidCastException if the provider holds a different group type.
            var x = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)(object)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;
            // Links the group's JobFilters property to the jobs selection window's Jobs key and
            // adds this link to the list the base builds.
            result.Set<TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>, System.Collections.Generic.IEnumerable<int>>(x, obj => obj.JobFilters, JobsSelectionWindow.MappingKeys.Jobs);
			return result;
		}
		#endregion
	}
}
