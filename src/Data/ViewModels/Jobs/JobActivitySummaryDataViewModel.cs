/*
 * Serves the job activity summary report. It collects a date range plus job, account and secondary
 * filters, stores them as report parameters, and passes them to
 * RFDataViewModelFactory.GetJobActivitySummary to fetch the rows. All filter state sits in one
 * lazily built JobActivitySummaryFilterProperties object, which the ribbon, additional-filter and
 * pre-filter views reach through this view model. GetDataParameters writes the dates and that
 * object into the report parameters, and GetDataModels reads them back, first calling
 * GetDataParameters when either date is missing. Once any sort is applied, the formatted account
 * number stays among the sort keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobActivitySummaryDataViewModel : ReportDataViewModel<RFJobActivitySummaryDataModel>
    {

        private IRibbonControl _primaryFiltersView;
        private JobActivitySummaryAdditionalFiltersViewModel _additionalFilters;
        private ReportDateRangeFilter _dateRangeFilter;
        private IReportPreFiltersView _preFilters;
        private JobActivitySummaryFilterProperties _jobActivitySummaryFilterProperties;

        /// <summary>
        /// Set on each GetDataModels call: true when any fetched row has a 13th-period record, and
        /// false for an empty result.
        /// </summary>
        public bool Has13PeriodRecords { get; private set; }
      
        public JobActivitySummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var isSampling = PresumeReportIsSampling;
        }

        public JobActivitySummaryDataViewModel()
        { }

        protected override ObservableCollection<RFJobActivitySummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Missing dates are filled by running GetDataParameters for its side effect of writing
            // FROMDATE, TODATE and the filter object. DateRangeFilter then supplies the stored
            // dates or, when none exist, the first day of the current month through today.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }
            var fromDate = GetReportParameter<DateTime>("FROMDATE");
            var toDate = GetReportParameter<DateTime>("TODATE");
            // Overwrites the cached filter object with the stored one. If none was stored, the
            // field becomes null and the next line rebuilds it with only SELECTEDJOBS set.
            _jobActivitySummaryFilterProperties = GetReportParameter("FilterPropertyProvider", (JobActivitySummaryFilterProperties)null);
            InitialiseJobFilterProperties();
            // Read only after InitialiseJobFilterProperties has run, so the provider is not null
            // here.
            var jobActivitySummaryFilterGroup = FilterPropertyProvider.JobActivitySummaryFilterGroup;

            // Primary filters come from the provider and secondary ones from its group;
            // SourceJournal is passed as its integer enum value.
            var periodicals = RFDataViewModelFactory.GetJobActivitySummary(fromDate, toDate,
                                                                           FilterPropertyProvider.DisplayTransaction,
                                                                           FilterPropertyProvider.
                                                                               IncludeBalanceSheetAccounts,
                                                                           FilterPropertyProvider.JobsFilters,
                                                                           FilterPropertyProvider.AccountFilters,
                                                                           (int) FilterPropertyProvider.SourceJournal,
                                                                           jobActivitySummaryFilterGroup.AmountFromFilter,
                                                                           jobActivitySummaryFilterGroup.AmountToFilter,
                                                                           jobActivitySummaryFilterGroup.IdFromFilter,
                                                                           jobActivitySummaryFilterGroup.IdToFilter,
                                                                           jobActivitySummaryFilterGroup.MemoFilter,
                                                                           jobActivitySummaryFilterGroup.
                                                                               SessionFromFilter,
                                                                           jobActivitySummaryFilterGroup.SessionToFilter,
                                                                           jobActivitySummaryFilterGroup.CategoriesFilter,
                                                                           jobActivitySummaryFilterGroup.CardsFilter,
                                                                           jobActivitySummaryFilterGroup.
                                                                               LinkedCustomerFilter,
                                                                           jobActivitySummaryFilterGroup.CurrencyFilter,
                                                                           jobActivitySummaryFilterGroup.UserIdFilter);
            Has13PeriodRecords = periodicals.Any(i => i.Has13PeriodRecord);
            // A new collection is built on every call, and Has13PeriodRecords was set from the
            // same rows just before.
            return new ObservableCollection<RFJobActivitySummaryDataModel>(periodicals);
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                           new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending),
                           new SortDescription("Job.Identifier", ListSortDirection.Ascending)
                       };
        }

        /// <summary>
        /// If a user sort lacks the account number, it is inserted first, so sorting by
        /// Job.Identifier descending becomes account number ascending, then Job.Identifier
        /// descending. An account number key already present at any position is left alone, and
        /// with no sorts DefaultSortingWhenNoSorting is called.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Account.FormattedAccountNumber"))
                    DataCollectionView.SortDescriptions.Insert(0,
                                                               new SortDescription("Account.FormattedAccountNumber",
                                                                                   ListSortDirection.Ascending));
            }
            else
                DefaultSortingWhenNoSorting();
        }


        /// <summary>
        /// Reading DateRangeFilter here may create it with default dates; the filter object is
        /// stored as a whole under FilterPropertyProvider for GetDataModels to read back.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("FilterPropertyProvider", FilterPropertyProvider);
            return DataParameters;

        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first read and cached; each view is built with this view model.
                return _primaryFiltersView ?? (_primaryFiltersView = new JobActivitySummaryFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFilters ?? (_additionalFilters = new JobActivitySummaryAdditionalFiltersViewModel(this));
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built once from the stored FROMDATE and TODATE, defaulting to the first day of the
        /// current month and today in client time; later parameter changes do not rebuild it.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter<DateTime>("FROMDATE",
                                                                DateUtility.GetFirstDayOfThisMonth(
                                                                    DateUtility.NowForClient()));
                    var toDate = GetReportParameter<DateTime>("TODATE",
                                                              DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            // Defaults to ReportDateRangeWithJobCombo; after SetReportPreFiltersView(null), the
            // next read creates a new default.
            get { return _preFilters ?? (_preFilters = new ReportDateRangeWithJobCombo(this)); }
        }

        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }

        /// <summary>
        /// Returns the same object as FilterPropertyProvider.
        /// </summary>
        public override ReportFilterProperties<RFJobActivitySummaryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Never returns null: a null field, whether set through the setter or cleared by
        /// GetDataModels, is rebuilt from SELECTEDJOBS on read.
        /// </summary>
        public JobActivitySummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                InitialiseJobFilterProperties();
                return _jobActivitySummaryFilterProperties;
            }
            set { _jobActivitySummaryFilterProperties = value; }
        }

        /// <summary>
        /// Creates the object only when none exists, so an existing object and its filters are
        /// kept; a new one has ResetFilters defaults with JobsFilters taken from SELECTEDJOBS or
        /// null.
        /// </summary>
        internal void InitialiseJobFilterProperties()
        {
            if (_jobActivitySummaryFilterProperties == null)
            {
                _jobActivitySummaryFilterProperties = new JobActivitySummaryFilterProperties
                                                          {
                                                              JobsFilters =
                                                                  GetReportParameter<IEnumerable<int>>(
                                                                  "SELECTEDJOBS", null)
                                                          };
            }
        }
    }
}
