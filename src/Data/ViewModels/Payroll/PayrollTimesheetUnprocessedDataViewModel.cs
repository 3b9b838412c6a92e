/*
 * Backs the unprocessed payroll timesheet report: it loads rows for a client-local date range,
 * exposes the ribbon date range and primary filter views, and owns the filter properties and
 * additional-filters window. GetDataModels resolves the range from report parameters, seeding them
 * from the date range filter when either date key is missing. It then copies any frequency or
 * single employee parameter into FilterProperties and asks the factory for rows in that range. The
 * date range filter, primary filter view, filter properties and additional filters are each
 * created on first access and then reused. When the user sorts by other columns, employee card
 * name is added as the leading key.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Resources.Identifiers.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Resources.Localisation.Report.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Identifiers;
using VALNEVIK.Huxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Extensions.Helpers;
using VALNEVIK.Huxley.RF.Data.Models.Security;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	public class PayrollTimesheetUnprocessedDataViewModel : ReportDataViewModel<RFPayrollTimesheetUnprocessedDataModel>
	{

		#region Constructors and Destructors

		public PayrollTimesheetUnprocessedDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
			: base(context, reportParameters)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the start date of the timesheet.
		/// </summary>
		/// <value>
		/// The start date.
		/// </value>
		private DateTime FromDate { get; set; }

		/// <summary>
		/// End of the loaded range, set together with FromDate in GetDataModels and read by
		/// PeriodString.
		/// </summary>
		private DateTime ToDate { get; set; }

		#endregion

		#region Protected Methods

		/// <summary>
		/// Gets the data models.
		/// </summary>
		/// <param name="dataParameters">The data parameters.</param>
		/// <returns></returns>
		protected override ObservableCollection<RFPayrollTimesheetUnprocessedDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// If either date key is missing, the collection is replaced by GetDataParameters,
			// which writes both dates from DateRangeFilter and builds that filter on first use.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
			{
				dataParameters = GetDataParameters();
			}
			// FromDate defaults to the first day of the current client month and is cut to
			// midnight by .Date; ToDate defaults to client today and is passed through
			// DateUtility.GetEndOfDay.
			FromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient())).Date;
			ToDate = DateUtility.GetEndOfDay(GetReportParameter("TODATE", DateUtility.TodayForClient()));

			// The selection dates are seeded only on the first load; later loads leave any value
			// already set.
			if (!_selectionStartDate.HasValue)
			{
				_selectionStartDate = FromDate;
			}

			if (!_selectionEndDate.HasValue)
			{
				_selectionEndDate = ToDate;
			}

			// A FREQUENCY value is cast to PayFrequency, and a single EMPLOYEES value becomes a
			// one-element employee list; each replaces whatever FilterProperties held before.
			if (dataParameters.ContainsKey("FREQUENCY"))
			{
				FilterProperties.FrequencyType = (PayFrequency)dataParameters["FREQUENCY"];
			}	

			if (dataParameters.ContainsKey("EMPLOYEES"))
			{
				FilterProperties.EmployeesFilter = new int[] { (int)dataParameters["EMPLOYEES"] };
			}

			// Only the date range is passed to the factory; frequency, employee, status and custom
			// list settings stay in FilterProperties.
			return new ObservableCollection<RFPayrollTimesheetUnprocessedDataModel>(RFDataViewModelFactory.GetPayrollTimesheetsUnprocessedDataModels(FromDate, ToDate));
		}
		#endregion

		#region Methods

		/// <summary>
		/// Reads FromDate and ToDate, so before GetDataModels has run it formats their default
		/// DateTime values.
		/// </summary>
		public string PeriodString { get { return string.Format("{0} To {1}", Formatter.Instance.ShortDate(FromDate), Formatter.Instance.ShortDate(ToDate)); } }

		/// <summary>
		/// Writes the date range filter's current From and To under the same keys GetDataModels
		/// reads, then returns the data parameter collection.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", DateRangeFilter.From);
			SetReportParameter("TODATE", DateRangeFilter.To);

			return DataParameters;
		}

		protected override void OnSorting()
		{
			// With an existing sort, card name is inserted at position 0 only if it is absent, and
			// a card name key already present keeps its place and direction. For example, a sort
			// on EntryDate becomes CardName ascending, then EntryDate.
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Employee.CardName"))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Employee.CardName", ListSortDirection.Ascending));
				}
			}
			else
			{
				DefaultSortingWhenNoSorting();
			}
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// Default order is employee card name, then entry date, then payroll category
			// description, all ascending.
			var desc = new SortDescriptionCollection
			{
				new SortDescription("Employee.CardName", ListSortDirection.Ascending),
				new SortDescription("EntryDate", ListSortDirection.Ascending),
				new SortDescription("PayrollCategoryDesc", ListSortDirection.Ascending)
			};

			return desc;
		}

		#endregion

		#region DATE RANGE FILTER

		public override IRibbonControl DateRangeFilterView
		{
			get { return DateRangeFilter; }
		}

		private DateTime? _selectionStartDate;
		private DateTime? _selectionEndDate;
		private ReportDateRangeFilter _dateRangeFilter;

		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_dateRangeFilter == null)
				{
					// Initialised once from the report parameters present at first access; later
					// parameter changes do not rebuild it.
					var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
					var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

					_dateRangeFilter = new ReportDateRangeFilter(this);
					_dateRangeFilter.InitialiseDateRanges(startDate, endDate, PresumeReportIsSampling);
				}
				return _dateRangeFilter;
			}
		}

		#endregion

		#region Primary Filters

		private IRibbonControl _primaryFilterView;

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			// Created on first access and cached, so the ribbon always gets the same view bound to
			// this view model.
			get { return _primaryFilterView ?? (_primaryFilterView = new PayrollUnprocessedTimesheetFilterRibbonView(this)); }
		}

		#endregion

		#region Filters

		private UnprocessedTimesheetFilterProperties _filterProperties;
		/// <summary>
		/// Hands the base class the same cached UnprocessedTimesheetFilterProperties, so base and
		/// typed access share one filter state.
		/// </summary>
		public override ReportFilterProperties<RFPayrollTimesheetUnprocessedDataModel> BaseFilterProperties
		{
			get { return FilterProperties; }
		}

		public UnprocessedTimesheetFilterProperties FilterProperties
		{
			get { return _filterProperties ?? (_filterProperties = new UnprocessedTimesheetFilterProperties()); }
		}

		#endregion

		#region Additional Filters

		private UnprocessedTimesheetAdditionalFilters _additionalFilters;
		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				// Created lazily with this view model and cached, so repeated opens reuse one
				// window view model.
				return _additionalFilters ?? (_additionalFilters = new UnprocessedTimesheetAdditionalFilters(this));
			}
		}

		#endregion
	}
}
