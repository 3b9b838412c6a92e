/*
 * Builds the job profit and loss report from report parameters: it reads the date range, financial
 * period, selected jobs, consolidation flag, 13th-period option and rounding flag, fetches rows
 * from RFDataViewModelFactory and fills each row's display strings. The date filter, filter
 * ribbon, pre-filter view, filter properties and data view properties are each created on first
 * access and then kept. GetDataParameters copies their current values back into the report
 * parameters under the same keys that GetDataModels reads. When the incoming parameters lack the
 * date keys, GetDataModels calls GetDataParameters first, so its reads see the values held by
 * those filter objects.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.API.Core.Exceptions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Decorators;
using VALNEVIK.Huxley.RF.API.Reports.Attributes;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
	/// <summary>
	/// Report view model whose rows are RFJobProfitAndLossDataModel records, one per job and
	/// account as the default sort implies.
	/// </summary>
	public class JobProfitAndLossDataViewModel : ReportDataViewModel<RFJobProfitAndLossDataModel>
	{
		/// <summary>
		/// Created on first read of DateFilter, seeded from the FROMDATE and TODATE parameters at
		/// that moment.
		/// </summary>
		private ReportFiscalDateRangeFilter _dateFilter;
		/// <summary>
		/// Left null until ReportPreFiltersView is read, unless SetReportPreFiltersView supplies
		/// one first.
		/// </summary>
		private IReportPreFiltersView _preFiltersBase;
        private JobProfitAndLossFilterRibbonView _jobProfitAndLossFilterRibbonView;
        private JobsProfitAndLossFilterProperties _jobFilterProfitAndLossProperties;
        private JobsProfitAndLossReportDataViewProperties _dataViewProperties;

        #region ctor

        public JobProfitAndLossDataViewModel()
        {
        }

        public JobProfitAndLossDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) :
			base(context, dataParameters)
		{
			var presumIsSampling = PresumeReportIsSampling;
		}

		#endregion ctor

		#region Properties

		/// <summary>
		/// Resolves the parameters, fetches the rows, formats them and wraps them in a new
		/// collection on every call.
		/// </summary>
		protected override ObservableCollection<RFJobProfitAndLossDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// Any missing date key, or a null collection, makes the current filter state the
			// source of all the parameters read below.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
			{
				dataParameters = GetDataParameters();
			}

			// Missing dates default to the current month so far: with a client date of the 17th,
			// the range runs from the 1st to the 17th.
			var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
			var period = GetReportParameter("PERIOD", FinancialYearTypes.ThisYear);
			var selectedJobs = GetReportParameter<IEnumerable<int>>("SELECTEDJOBS");
			var consolidated = GetReportParameter<bool>("CONSOLIDATED", false);
			var display13Option = GetReportParameter<Period13Options>("13OPTION");
            var roundToWholeDollar = GetReportParameter<bool>("RoundToWholeDollar", false);
			// The period enum is passed as its integer value; filtering by job and consolidation
			// happens in this fetch, not in a client-side predicate.
			var data = RFDataViewModelFactory.GetJobProfitAndLoss(fromDate, toDate, (int)period, selectedJobs, consolidated, display13Option);

			// Display strings are filled before wrapping, so the rows already carry formatted
			// amounts when the collection is bound.
			PreSetModel(data, roundToWholeDollar);
			return new ObservableCollection<RFJobProfitAndLossDataModel>(data);
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// Rows group by job, then by account type, then by formatted account number.
			return new SortDescriptionCollection
			{
				new SortDescription("Job.Identifier", ListSortDirection.Ascending),
				new SortDescription("Account.AccountType", ListSortDirection.Ascending),
				new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending)
			};
		}

		/// <summary>
		/// Each key written here must match the key GetDataModels reads, including the mixed-case
		/// "RoundToWholeDollar".
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			// Reading DateFilter here creates it if needed, so this call never sees a null filter.
			SetReportParameter("FROMDATE", DateFilter.From);
			SetReportParameter("TODATE", DateFilter.To);
			SetReportParameter("PERIOD", DateFilter.SelectedFinancialYearType);
			SetReportParameter("13OPTION", FilterPropertyProvider.DisplayTransaction);
			SetReportParameter("CONSOLIDATED", FilterPropertyProvider.IsConsolidated);
			SetReportParameter("SELECTEDJOBS", FilterPropertyProvider.JobsFilters);
            SetReportParameter("RoundToWholeDollar", DataViewProperties.RoundToWholeDollar);
			return DataParameters;
		}

        /// <summary>
        /// Reading this property creates the date filter if it does not exist yet.
        /// </summary>
        public override IRibbonControl DateRangeFilterView => DateFilter;

        public ReportFiscalDateRangeFilter DateFilter
		{
			get
			{
                // FROMDATE and TODATE are read only on first access, so later changes to those
                // parameters do not re-seed an existing filter.
                if (_dateFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    // Four restriction kinds are handed to the filter to constrain which ranges it
                    // offers.
                    var dateRestrictionList = new List<DateRestrictionType>
                    {
                        DateRestrictionType.NoFutureTransactions,
                        DateRestrictionType.EntireYear,
                        DateRestrictionType.FullMonth,
                        DateRestrictionType.IncompleteTransactions
                    };

                    _dateFilter = new ReportFiscalDateRangeFilter(this, true)
                    {
                        DateRestrictions = dateRestrictionList
                    };
                    // Dates are initialised after construction, so the restriction list is already
                    // in place when the ranges are set up.
                    _dateFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling, false);
                }
                return _dateFilter;
			}
		}

		public override IRibbonControl PrimaryFiltersRibbonView => JobProfitAndLossFilterRibbonView;

        /// <summary>
        /// Built lazily; a view set earlier through SetReportPreFiltersView is returned instead.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView => _preFiltersBase ?? (_preFiltersBase = new ReportFiscalDateRangeWithJobsPreFilter(this, true));

        /// <summary>
        /// Replaces the cached pre-filter view whether or not the default one was already built.
        /// </summary>
        public void SetReportPreFiltersView(IReportPreFiltersView prefFilterView)
        {
            _preFiltersBase = prefFilterView;
        }

        public JobProfitAndLossFilterRibbonView JobProfitAndLossFilterRibbonView
		{
			get
			{
				// One ribbon view is built per view model and reused on every later read.
				if (_jobProfitAndLossFilterRibbonView == null)
				{
                    _jobProfitAndLossFilterRibbonView = new JobProfitAndLossFilterRibbonView(this);
                }
				return _jobProfitAndLossFilterRibbonView;
			}
		}

        public override ReportFilterProperties<RFJobProfitAndLossDataModel> BaseFilterProperties => FilterPropertyProvider;

        public JobsProfitAndLossFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobFilterProfitAndLossProperties == null)
                {
                    // The job selection is seeded once from SELECTEDJOBS; a null default means no
                    // job restriction.
                    _jobFilterProfitAndLossProperties = new JobsProfitAndLossFilterProperties
                    {
                        JobsFilters = GetReportParameter("SELECTEDJOBS", (IEnumerable<int>)null)
                    };
                }
                return _jobFilterProfitAndLossProperties;
            }
        }

        public override ReportDataViewProperties<RFJobProfitAndLossDataModel> BaseDataViewProperties => DataViewProperties;

        public JobsProfitAndLossReportDataViewProperties DataViewProperties
        {
            get
            {
                // Created with default settings; RoundToWholeDollar starts as false.
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new JobsProfitAndLossReportDataViewProperties();
                }
                return _dataViewProperties;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Each element is cast to RFJobProfitAndLossDataModel in the loop, so an element of any
        /// other type throws InvalidCastException.
        /// </summary>
        private void PreSetModel(IEnumerable models, bool roundToWholeDollar)
        {
            foreach (RFJobProfitAndLossDataModel reportData in models)
            {
                // The same rounding flag drives all three display amounts, so a row never mixes
                // rounded and unrounded values.
                reportData.SelectedPeriodDisplay = reportData.SelectedPeriod.FormatCurrency(roundToWholeDollar);
                reportData.YearToDateDisplay = reportData.YearToDate.FormatCurrency(roundToWholeDollar);
                reportData.BeginningBalanceDisplay = reportData.BeginningBalance.FormatCurrency(roundToWholeDollar);
            }
        }

        #endregion Methods

    }
}
