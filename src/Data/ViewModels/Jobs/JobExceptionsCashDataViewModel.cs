/*
 * Backs the cash job-exceptions report by turning report parameters and on-screen filters into a
 * list of RFJobExceptionsCashDataModel rows, kept sorted with the account number first. The date
 * range filter, ribbon view, filter properties and pre-filter view are each built on first access
 * and then cached in a field. GetDataParameters writes the date range, journal and period choices
 * through SetReportParameter, and GetDataModels reads them back with defaults before calling
 * RFDataViewModelFactory. Card, account and balance-sheet restrictions are not sent to the
 * factory; they stay in JobExceptionsCashFilterProperties.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data.Models.Registers;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Enums;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobExceptionsCashDataViewModel : ReportDataViewModel<RFJobExceptionsCashDataModel>
    {
        /// <summary>
        /// Property path that GetDefaultSorting puts first and that OnSorting keeps at the front of
        /// any non-empty sort list.
        /// </summary>
        private const string FirstSortingFieldName = "Account.FormattedAccountNumber";
        private ReportDateRangeFilter _dateRangeFilter;
        private IRibbonControl _primaryFilterView;
        private JobExceptionsCashFilterProperties _jobExceptionsCashFilterProperties;
        private VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView _preFilters;

        public JobExceptionsCashDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            bool presumeReportIsSampling = PresumeReportIsSampling; // inicializacia
        }
        /// <summary>
        /// Builds a new ObservableCollection on every call from the dates, source journal and
        /// period held in the report parameters.
        /// </summary>
        protected override ObservableCollection<RFJobExceptionsCashDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If no collection was given, or it lacks either date key, GetDataParameters first
            // writes the current filter values through SetReportParameter so the reads below see
            // them.
            if (dataParameters == null || 
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }
            // Defaults apply when a parameter is absent. For example, if the client's today is the
            // 17th, the range runs from the 1st to the 17th of that month, with all journals and
            // period 13 excluded.
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var sourceJournal = GetReportParameter<SourceJournalTypes>("SOURCEJOURNAL", SourceJournalTypes.AllJournals);
            var period = GetReportParameter<Period13Options>("PERIOD", Period13Options.ExcludePeriod13);

            // The journal enum is passed as its int value, and no account, card or balance-sheet
            // choice goes into this call.
            return new ObservableCollection<RFJobExceptionsCashDataModel>(RFDataViewModelFactory.GetJobExceptionsCashViewModels(fromDate, toDate, (int)sourceJournal, period));
        }

        /// <summary>
        /// Reading DateRangeFilter and FilterPropertyProvider here creates them if they do not
        /// exist yet. The four keys written are the ones GetDataModels reads.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("SOURCEJOURNAL", FilterPropertyProvider.SelectedJournalType);
            SetReportParameter("PERIOD", FilterPropertyProvider.Period13Option);
            return DataParameters;
        }

        /// <summary>
        /// Seven ascending keys: account number, date, period 13 flag, journal type, id number,
        /// name and line number, so each account's rows stay together.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription(FirstSortingFieldName, ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("IsP13", ListSortDirection.Ascending),
                new SortDescription("JournalType", ListSortDirection.Ascending),
                new SortDescription("IdNumber", ListSortDirection.Ascending),
                new SortDescription("Name", ListSortDirection.Ascending),
                new SortDescription("LineNumber", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Runs when sorting changes. For example, a user sort on Date alone becomes account number
        /// ascending, then Date.
        /// </summary>
        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                // Check if first sort is first sorting column
                if (this.DataCollectionView.SortDescriptions[0].PropertyName != FirstSortingFieldName)
                {
                    this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription(FirstSortingFieldName, ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort description at all, the base class's default sorting routine is
                // applied instead.
                this.DefaultSortingWhenNoSorting();
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }
        

        /// <summary>
        /// Built once, on first read, from FROMDATE and TODATE (with the same defaults as
        /// GetDataModels) plus PresumeReportIsSampling. The field is never cleared, so later
        /// parameter changes do not rebuild it.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter is null)
                {
                    var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        /// <summary>
        /// StartDate and EndDate forward to DateRangeFilter, so reading either one also creates the
        /// filter.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return DateRangeFilter.From;
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return DateRangeFilter.To;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView is null)
                {
                    _primaryFilterView = new JobExceptionsCashFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override ReportFilterProperties<RFJobExceptionsCashDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        /// <summary>
        /// The getter creates the instance on first use through InitialiseJobFilterProperties.
        /// Assigning null through the setter makes the next read build a fresh one from the report
        /// parameters.
        /// </summary>
        public JobExceptionsCashFilterProperties FilterPropertyProvider
        {
            get
            {
                InitialiseJobFilterProperties();
                return _jobExceptionsCashFilterProperties;
            }
            set
            {
                _jobExceptionsCashFilterProperties = value;
            }
        }

        public JobExceptionsCashDataViewModel()
        {
        }


        /// <summary>
        /// Created on first read as a date range plus card combo with the card filter shown, unless
        /// SetReportPreFiltersView has already supplied a view.
        /// </summary>
        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return _preFilters ?? (_preFilters = new ReportDateRangeWithAllCardsCombo(this, showCardFilter: true));
            }
        }
        public void SetReportPreFiltersView(VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView value)
        {
            _preFilters = value;
        }
        internal void InitialiseJobFilterProperties()
        {
            if(_jobExceptionsCashFilterProperties is null)
            {
                // The constructor's ResetFilters runs before this initializer. Only CardFilters
                // (SELECTEDCARDS, null when absent) and ShowActiveCards (SHOWINACTIVECARDS, true
                // when absent) come from parameters; the journal, period and balance-sheet options
                // keep their reset defaults.
                _jobExceptionsCashFilterProperties = new JobExceptionsCashFilterProperties
                {
                    CardFilters = this.GetReportParameter<IEnumerable<int>>("SELECTEDCARDS", null),
                    ShowActiveCards = GetReportParameter("SHOWINACTIVECARDS", true)
                };
            }
        }

    }
}
