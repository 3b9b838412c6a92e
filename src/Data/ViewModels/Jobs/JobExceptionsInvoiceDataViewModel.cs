/*
 * Backs the invoice job-exceptions report, turning report parameters and filters into a list of
 * RFJobExceptionsInvoiceDataModel rows. Dates come from a ReportDateRangeFilter built on first
 * use, while journal type and sale/purchase status come from JobExceptionsInvoiceFilterProperties.
 * GetDataParameters stores these values as report parameters, and GetDataModels reads them back
 * with defaults before calling RFDataViewModelFactory. The ribbon view, pre-filter view and filter
 * properties are also created on first access and cached. There is no OnSorting override here, so
 * user sorts are used as they are.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobExceptionsInvoiceDataViewModel : ReportDataViewModel<RFJobExceptionsInvoiceDataModel>
    {
        private ReportDateRangeFilter _dateRangeFilter;
        private IRibbonControl _primaryFiltersView;
        private JobExceptionsInvoiceFilterProperties _jobExceptionsInvoiceFilterProperties;
        private VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView _reportPreFiltersView;

        public JobExceptionsInvoiceDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            bool presumeReportIsSampling = PresumeReportIsSampling; // inicializacia
        }


        /// <summary>
        /// If the parameters are missing or lack either date, GetDataParameters pushes the current
        /// filter values through SetReportParameter before they are read.
        /// </summary>
        protected override ObservableCollection<RFJobExceptionsInvoiceDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Missing values default to the first of the client's current month through the
            // client's today, all journals and SalePurchaseReportStatus.DisplayAll.
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var sourceJournal = GetReportParameter<SourceJournalTypes>("SOURCEJOURNAL", SourceJournalTypes.AllJournals);
            var status = GetReportParameter<SalePurchaseReportStatus>("STATUS", SalePurchaseReportStatus.DisplayAll);

            // The journal goes to the factory as its int value and the status as the enum. Card
            // and balance-sheet choices are not sent; they live in the filter properties'
            // predicate.
            return new ObservableCollection<RFJobExceptionsInvoiceDataModel>(RFDataViewModelFactory.GetJobExceptionsInvoiceViewModels(fromDate, toDate, (int)sourceJournal, status));
        }
        /// <summary>
        /// Touching DateRangeFilter and FilterPropertyProvider creates them if needed. The four
        /// keys written are exactly the ones GetDataModels reads.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("SOURCEJOURNAL", FilterPropertyProvider.SelectedJournalType);
            SetReportParameter("STATUS", FilterPropertyProvider.SelectedStatusType);
            return DataParameters;
        }
        /// <summary>
        /// Date, id number and line number ascending, with Status descending between id number and
        /// line number.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("IdNumber",ListSortDirection.Ascending),
                new SortDescription("Status", ListSortDirection.Descending),
                new SortDescription("LineNumber",ListSortDirection.Ascending)
            };
        }
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }
        /// <summary>
        /// Made once, on first read, from FROMDATE and TODATE (with the same defaults as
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
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFiltersView is null)
                {
                    _primaryFiltersView = new JobExceptionsInvoiceFilterRibbonView(this);
                }
                return _primaryFiltersView;
            }
        }
        /// <summary>
        /// StartDate and EndDate forward to DateRangeFilter and so create it on first read.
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
        public override ReportFilterProperties<RFJobExceptionsInvoiceDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }
        /// <summary>
        /// Created once and read-only, with no setter, so the instance cannot be replaced. The
        /// constructor's ResetFilters defaults stand, except CardFilters from SELECTEDCARDS (null
        /// when absent) and ShowActiveCards from SHOWINACTIVECARDS (true when absent).
        /// </summary>
        public JobExceptionsInvoiceFilterProperties FilterPropertyProvider
        {
            get
            {
                return _jobExceptionsInvoiceFilterProperties ?? (_jobExceptionsInvoiceFilterProperties = new JobExceptionsInvoiceFilterProperties
                {
                    CardFilters = this.GetReportParameter<IEnumerable<int>>("SELECTEDCARDS", null),
                    ShowActiveCards = GetReportParameter("SHOWINACTIVECARDS", true),
                });
            }
        }
        /// <summary>
        /// Defaults to a date range plus card combo with the card filter shown. This class offers
        /// no method to supply a different view.
        /// </summary>
        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return _reportPreFiltersView ?? (_reportPreFiltersView = new ReportDateRangeWithAllCardsCombo(this, showCardFilter: true));
            }
        }
    }
}
