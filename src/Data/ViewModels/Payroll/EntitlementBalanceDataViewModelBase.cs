/*
 * Shared base for the entitlement balance reports, holding the date range, the filter and view
 * property objects, and the ribbon and additional-filter views. Each of these is built on first
 * access and kept for the model's life. Report dates come from the FROMDATE and TODATE report
 * parameters. The date-range filter is seeded from them, and GetDataParameters writes the filter's
 * chosen range back into those parameters before returning them. Subclasses supply the data
 * loading and may replace the default PaidDate sort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	/// <summary>
	/// Base class to use for entitlement balances
	/// </summary>
	public abstract class EntitlementBalanceDataViewModelBase : ReportDataViewModel<RFEntitlementBalanceDataModelBase>
	{
		private ReportPayrollDateRangeFilter _dateFilter;
		private IRibbonControl _primaryFilterView;
		private EntitlementBalanceAdditionalFilters _additionFilterView;
		private EntitlementBalanceFilterProperties _filterProperties;
		private EntitlementBalanceDataViewProperties _dataViewProperties;
		public const string DisplayBy = "DisplayBy";

		protected EntitlementBalanceDataViewModelBase(IRFServiceContext context, RFDataParameterCollection reportParams) : base(context, reportParams)
		{
			// Without report parameters the date filter is not initialised here; it is built
			// later, on first access.
			if (reportParams == null)
				return;
			// Reading DateRangeFilter creates the filter, then InitialiseDateRanges applies both
			// dates together with the sampling flag.
			if (FromDate.HasValue && ToDate.HasValue)
			{
				DateRangeFilter.InitialiseDateRanges(FromDate.Value, ToDate.Value, PresumeReportIsSampling);
			}
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection { new SortDescription("PaidDate", ListSortDirection.Ascending) };
		}

		public DateTime? FromDate
		{
			// The second argument is the first day of the current month in client time.
			get { return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient())); }
		}

		public DateTime? ToDate
		{
			get { return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient())); }
		}

		public override IRibbonControl DateRangeFilterView
		{
			get { return DateRangeFilter; }
		}

		private ReportPayrollDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_dateFilter == null)
				{
					// Only the current pay periods restriction is offered, and the
					// next-payroll-year option is turned off.
					IList<DateRestrictionType> restrictionTypes = new List<DateRestrictionType> { DateRestrictionType.CurrentPayPeriods };
					_dateFilter = new ReportPayrollDateRangeFilter(this, FromDate, ToDate)
					              {
					              	DateRestrictions = restrictionTypes,
					              	IsNextPayrollYearEnabled = false
					              };
				}
				return _dateFilter;
			}
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			// The ribbon view is created once, receives this model, and is reused on later reads.
			get { return _primaryFilterView ?? (_primaryFilterView = new EntitlementBalanceFilterRibbonView(this)); }
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get { return _additionFilterView ?? (_additionFilterView = new EntitlementBalanceAdditionalFilters(this)); }
		}

		/// <summary>
		/// The base-typed accessors return the same cached instances as FilterProperties and
		/// DataViewProperties, so changes made through either are shared.
		/// </summary>
		public override ReportFilterProperties<RFEntitlementBalanceDataModelBase> BaseFilterProperties
		{
			get { return FilterProperties; }
		}

		public EntitlementBalanceFilterProperties FilterProperties
		{
			get { return _filterProperties ?? (_filterProperties = new EntitlementBalanceFilterProperties()); }
		}

		public override ReportDataViewProperties<RFEntitlementBalanceDataModelBase> BaseDataViewProperties
		{
			get { return DataViewProperties; }
		}

		public EntitlementBalanceDataViewProperties DataViewProperties
		{
			get { return _dataViewProperties ?? (_dataViewProperties = new EntitlementBalanceDataViewProperties()); }
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			// Copies the filter's current range into the parameters; the subclasses' GetDataModels
			// checks for these two keys before loading.
			SetReportParameter("FROMDATE", DateRangeFilter.From);
			SetReportParameter("TODATE", DateRangeFilter.To);
			return DataParameters;
		}
	}
}
