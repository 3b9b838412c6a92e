/*
 * Data view model for the transaction journal report. It reads the date range, source journal and
 * period-13 option from report parameters, fetches rows through `RFDataViewModelFactory`, and
 * lazily builds its ribbon, date-range and additional-filter views. The constructor seeds
 * `InitialSource` from a SOURCEJOURNAL parameter. `GetDataParameters` copies the current view
 * selections back into the parameters, and `GetDataModels` reads them to load rows.
 * `FilterProperties` is created once and shared with the additional-filters window, which writes
 * into its group.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals;
using System.ComponentModel;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    public class TransactionJournalDataViewModel : ReportDataViewModel<RFTransactionJournalDataModel>
    {
        private IRibbonControl _ribbonFilter;
        private ReportDateRangeFilter _dateRangeFilter;
        private TransactionJournalAdditionalFilters _additionalFilters;
        private TransactionJournalFilterProperties _filterProps;
        /// <summary>
        /// Source journal supplied when the report was opened, or 0 if none was given.
        /// `TransactionJournalFilterProperties` uses it as the value to reset to and as the
        /// baseline for `HasFilters`.
        /// </summary>
        public int InitialSource { get; private set; }

        public TransactionJournalDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {

            // The SOURCEJOURNAL value must be numeric text, because it goes through `int.Parse`.
            if (dataParameters != null && dataParameters.ContainsKey("SOURCEJOURNAL"))
            {
                // `InitialSource` is set before `FilterProperties` is touched. That matters
                // because the first access to `FilterProperties` constructs it, and its
                // `ResetFilters` copies `InitialSource`.
                InitialSource = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
                FilterProperties.SourceJournal = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
            }


            // A sampling report leaves the period-13 option at the `ThisYear` value that the reset
            // sets.
            if (PresumeReportIsSampling)
                return;


            FilterProperties.SelectedPeriod13Option = GetReportParameter<Period13Options>("13OPTION");
        }

        /// <summary>
        /// Reading `DateRangeFilter` and `PrimaryFiltersRibbonView` here creates those views if
        /// they do not exist yet. The parameters therefore reflect the views' current selections.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("SOURCEJOURNAL", ((TransactionJournalFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal);
            SetReportParameter("13OPTION", ((TransactionJournalFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option);
            return DataParameters;
        }

        protected override ObservableCollection<RFTransactionJournalDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            int? sourceJournal = null;
            bool? disbOrPayStatus = null;

            // If the caller gives no collection, or one without both dates, the model's own
            // parameters are used instead, refreshed from the filter views. The dates below are
            // read from the stored report parameters and default to the first day of the client's
            // current month through today.
            if(dataParameters == null || (!dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") ))
               dataParameters = GetDataParameters();

            DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            // Source journal and disbursement/payroll status stay null when absent and are passed
            // to the factory as null. The status must be text that `bool.Parse` accepts, such as
            // "True" or "False".
            if (dataParameters.ContainsKey("SOURCEJOURNAL"))
            {
                sourceJournal = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
            }
            if (dataParameters.ContainsKey("DISBURSEMENT_OR_PAYROLL_STATUS"))
            {
                disbOrPayStatus = bool.Parse(dataParameters["DISBURSEMENT_OR_PAYROLL_STATUS"].ToString());
            }
            Period13Options period13Option = GetReportParameter<Period13Options>("13OPTION");

            // The ID bounds are copied into the filter group. A value that is not a string becomes
            // null, and the setter then rebuilds the comparer for null.
            if (dataParameters.ContainsKey("IdFromFilter"))
                FilterProperties.JournalFilterGroup.IdFromFilter = dataParameters["IdFromFilter"] as string;
            if (dataParameters.ContainsKey("IdToFilter"))
                FilterProperties.JournalFilterGroup.IdToFilter = dataParameters["IdToFilter"] as string;

            // Only the dates, source, period option and status reach the factory. The group
            // filters are not passed here.
            return new ObservableCollection<RFTransactionJournalDataModel>(RFDataViewModelFactory.GetTransactionJournalViewModels(fromDate, toDate, sourceJournal, period13Option, disbOrPayStatus));
        }

        /// <summary>
        /// If any sort is set, an ascending DateOccured sort is put first when none exists. An
        /// existing DateOccured sort keeps its position and direction. With no sort at all, the
        /// defaults apply.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "JournalData.DateOccured"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("JournalData.DateOccured", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// The default order is DateOccured, EventId, Id, SessionDate, then Is13Period. For
        /// example, with `SourceJournal` 6 the result has four descriptions. With any other value,
        /// or null, it has five.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var defaultSortDescriptions = new SortDescriptionCollection();
            var sdDefaultSortByDateOccurred = new SortDescription("JournalData.DateOccured", ListSortDirection.Ascending);
            var sdDefaultSortByEventId = new SortDescription("EventId", ListSortDirection.Ascending);
            var sdDefaultSortById = new SortDescription("Id", ListSortDirection.Ascending);
            var sdDefaultSortByPeriod13 = new SortDescription("Is13Period", ListSortDirection.Ascending);
            var sdDefaultSortBySessionDate = new SortDescription("SessionDate", ListSortDirection.Ascending);

            defaultSortDescriptions.Add(sdDefaultSortByDateOccurred);
            defaultSortDescriptions.Add(sdDefaultSortByEventId);
            defaultSortDescriptions.Add(sdDefaultSortById);
            defaultSortDescriptions.Add(sdDefaultSortBySessionDate);

            if (!FilterProperties.SourceJournal.HasValue || FilterProperties.SourceJournal != 6)
                defaultSortDescriptions.Add(sdDefaultSortByPeriod13);
            
            return defaultSortDescriptions;
        }

        /// <summary>
        /// Created once. Several members cast this view to `TransactionJournalFilterRibbonView`.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView => 
            _ribbonFilter ?? (_ribbonFilter = new TransactionJournalFilterRibbonView(this));

        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The date range is seeded from the parameters only on first access. Later
                // parameter changes do not re-seed it.
                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        /// <summary>
        /// Created once, so the dialog and this model keep sharing one `FilterProperties`.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView =>
            _additionalFilters ?? (_additionalFilters = new TransactionJournalAdditionalFilters(this));

        public override ReportFilterProperties<RFTransactionJournalDataModel> BaseFilterProperties => FilterProperties;

        public TransactionJournalFilterProperties FilterProperties => _filterProps ?? (_filterProps = new TransactionJournalFilterProperties(this));
        
        public DateTime? StartDate => DateRangeFilter.From;

        public DateTime? EndDate => DateRangeFilter.To;

        /// <summary>
        /// Read from the ribbon selection, not from `FilterProperties.SelectedPeriod13Option`.
        /// </summary>
        public Period13Options P13Option => ((TransactionJournalFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option;

        public bool UseMultiCurrency => RFDataViewModelFactory.UseMultiCurrency;

        /// <summary>
        /// Returns -1 only when the ribbon view is not a `TransactionJournalFilterRibbonView`.
        /// </summary>
        public int SourceJournal
        {
            get
            {
                if (PrimaryFiltersRibbonView != null &&
                    PrimaryFiltersRibbonView is TransactionJournalFilterRibbonView)
                {
                    return (PrimaryFiltersRibbonView as TransactionJournalFilterRibbonView).SelectedSourceJournal;
                }
                else
                {
                    return -1;
                }
            }
        }
        
    }
}
