/*
 * Loads user audit rows for a date range and narrows them for the user audit summary report. When
 * either date key is missing, GetDataModels first calls GetDataParameters. That copies the From
 * and To values of the date range filter, which is built on first use, into the report parameters.
 * It then reads both dates, falling back to the first day of the current month and today, converts
 * them to UTC and fetches the rows. UserAuditFilterProperties further narrows the loaded rows by a
 * set of user ids and by calendar day.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.ComponentModel;
using System.Linq.Expressions;

using VALNEVIK.Huxley.API.Extensions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Data.Models.DataModels.Contacts;
using VALNEVIK.Huxley.Data.Models.DataModels.Accounts;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.General.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
	public class UserAuditSummaryDataViewModel : ReportDataViewModel<RFUserAuditSummaryDataModel>
	{
		/// <summary>
		/// Key names shared by GetDataModels, GetDataParameters and the date range filter's initial
		/// values.
		/// </summary>
		private const string START_DATE_DATAPARAM = "FROMDATE";
		private const string END_DATE_DATAPARAM = "TODATE";

		private ReportDateRangeFilter _dateRangeFilter;
		private IRibbonControl _primaryFilterView;
        private UserAuditFilterProperties _filterProps;

		public UserAuditSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			var presumeReportIsSampling = this.PresumeReportIsSampling;
		}

		protected override ObservableCollection<RFUserAuditSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// If either date key is absent, GetDataParameters stores the filter's current From and
			// To before they are read below.
			if (dataParameters == null || (!dataParameters.ContainsKey(START_DATE_DATAPARAM) || !dataParameters.ContainsKey(END_DATE_DATAPARAM)))
			{
				dataParameters = this.GetDataParameters();
			}

			// Without stored values, a load on the 15th of a month covers the 1st through the 15th
			// of that month.
			DateTime startDate = GetReportParameter(START_DATE_DATAPARAM, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			DateTime endDate = GetReportParameter(END_DATE_DATAPARAM, DateUtility.TodayForClient());

			// ToUniversalTime treats a value of Unspecified kind as local time and leaves a Utc
			// value unchanged.
			return new ObservableCollection<RFUserAuditSummaryDataModel>(RFDataViewModelFactory.GetUserAuditSummaryViewModels(startDate.ToUniversalTime(), endDate.ToUniversalTime()));
		}

        /// <summary>
        /// Sets and returns the data parameters required for all data to be retrieved for the report
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // StartDate reads DateRangeFilter.From, so this call creates the date range filter if
            // it does not exist yet. The values stored here can be null.
            SetReportParameter(START_DATE_DATAPARAM, StartDate);
            SetReportParameter(END_DATE_DATAPARAM, EndDate);

            return this.DataParameters;
        }

		public override IRibbonControl DateRangeFilterView
		{
			get 
			{
				return this.DateRangeFilter;
			}
		}

		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_dateRangeFilter == null)
				{
					// Uses the same defaults as GetDataModels, so the filter first shows the range
					// a load without parameters would fetch.
					DateTime dtStartDate = GetReportParameter(START_DATE_DATAPARAM, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
					DateTime dtEndDate = GetReportParameter(END_DATE_DATAPARAM, DateUtility.TodayForClient());

					_dateRangeFilter = new ReportDateRangeFilter(this);
					// Built once. Later calls return this instance even if the stored parameters
					// change.
					_dateRangeFilter.InitialiseDateRanges(dtStartDate, dtEndDate, this.PresumeReportIsSampling);
				}

				return _dateRangeFilter;
			}
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// Default sorting - date
			SortDescriptionCollection defaultSortDescriptions = new SortDescriptionCollection();
			// Rows appear in the order their events occurred, oldest first.
			defaultSortDescriptions.Add(new SortDescription("DateOccurred", ListSortDirection.Ascending));

			return defaultSortDescriptions;
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new UserAuditSummaryRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

        public override ReportFilterProperties<RFUserAuditSummaryDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public UserAuditFilterProperties FilterProperties
        {
            get
            {
                // Created on first access. The same instance is returned here and through
                // BaseFilterProperties.
                if (_filterProps == null) _filterProps = new UserAuditFilterProperties();
                return _filterProps;
            }
        }

		public override void ResetFilters()
		{
            // Clears the user and date filters first, then lets the base class run its own reset.
            FilterProperties.ResetFilters();
			base.ResetFilters();
		}

		public DateTime? StartDate
		{
			get
			{
				// Nullable; reading it forces the date range filter to be built.
				return this.DateRangeFilter.From;
			}
		}

		public DateTime? EndDate
		{
			get
			{
				return this.DateRangeFilter.To;
			}
		}
	}

    /// <summary>
    /// Filter Properties for the User Audit Summary data view model
    /// </summary>
    [Serializable]
    public class UserAuditFilterProperties : ReportFilterProperties<RFUserAuditSummaryDataModel>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UserAuditFilterProperties() : base() {}

        /// <summary>
        /// Resets the filters to their default search values
        /// </summary>
        public override void ResetFilters()
        {
            // Null is also the state after construction, so none of these three makes HasFilters
            // true after a reset.
            UserId = null;
            DateFrom = null;
            DateTo = null;
        }

		/// <summary>
		/// Builds the filters
		/// </summary>
		/// <returns></returns>
		protected override Expression<Func<RFUserAuditSummaryDataModel, bool>> BuildFilters()
		{
			// Starts from an always-true predicate. Each non-null filter ANDs one more clause onto
			// it.
			var filter = PredicateBuilder.True<RFUserAuditSummaryDataModel>();

			if (this.UserId != null)
			{
				// While this filter is set, rows with no UserId are excluded. An empty, non-null
				// id set excludes every row.
				filter = filter.And(c => c.UserId != null && UserId.Contains(c.UserId.Value));
			}

            // Filtering is based on the Date only, not the actual time.
            if (this.DateFrom != null)
            {
                // Example: a DateFrom of 14:30 on some day still keeps a row logged at 09:00 that
                // same day.
                filter = filter.And(c => c.DateOccurred.Date >= DateFrom.Value.Date);
            }

            if (this.DateTo != null)
            {
                // The whole DateTo day is included, so a row at 23:59 on that day passes.
                filter = filter.And(c => c.DateOccurred.Date <= DateTo.Value.Date);
            }

			return filter;
		}

        /// <summary>
        /// Returns if there are any filters on the view model
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // An empty but non-null UserId set still counts as a filter here.
                return base.HasFilters || 
					UserId != null || DateFrom != null || DateTo != null;
            }
        }

        /// <summary>
        /// The date from filter
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean, "Date", null)]
        public DateTime? DateFrom { get; set; }

        /// <summary>
        /// The date to filter
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean, "Date", null)]
        public DateTime? DateTo { get; set; }

        /// <summary>
        /// The user to filter by
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean, "UserId", null)]
        public IEnumerable<int> UserId { get; set; }

    }

}
