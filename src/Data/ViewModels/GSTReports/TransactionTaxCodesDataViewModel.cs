/*
 * Drives the transaction tax codes detail report. It gathers a date range, a source journal and a
 * period 13 option, fetches the matching rows from the factory, and keeps sorting anchored on the
 * account number. The primary ribbon view, the date range filter, the additional filters window
 * and the filter properties are each created on first read and cached in a field. GetDataModels
 * depends on the ribbon view being a TransactionTaxCodesFilterRibbonView, since both the source
 * journal and the period 13 option are read from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class TransactionTaxCodesDataViewModel : ReportDataViewModel<RFTransactionTaxCodesDataModel>
    {
        /// <summary>
        /// The date range filter.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;

        /// <summary>
        /// The primary filter view.
        /// </summary>
        private IRibbonControl _ribbonFilter;

        /// <summary>
        /// The additional filters.
        /// </summary>
        private TransactionTaxCodesAdditionalFiltersViewModel _additionalFilters;

        /// <summary>
        /// The filter properties
        /// </summary>
        private TransactionTaxCodesFilterProperties _filterProps;

        /// <summary>
        /// Gets the total debit in detail report.
        /// </summary>
        public decimal TotalDebit { get; private set; }

        /// <summary>
        /// Gets the total credit in detail report.
        /// </summary>
        public decimal TotalCredit { get; private set; }
        
        public int InitialSource { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="TransactionTaxCodesDataViewModel" /> class. 
        /// Transaction Tax Code Details.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="dataParameters">
        /// The data parameters.
        /// </param>
        public TransactionTaxCodesDataViewModel(
            IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var demo = this.PresumeReportIsSampling;
        }
        
        /// <summary>
        /// Builds a fresh parameter set from the current filter state: FROMDATE and TODATE come
        /// from the date range filter, and SOURCEJOURNAL comes from the ribbon view's selection.
        /// Reading DateRangeFilter here creates that filter if needed, and creating it reads
        /// FROMDATE and TODATE from the report parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            RFDataParameterCollection dataParameters = new RFDataParameterCollection();
            dataParameters.Add("FROMDATE", this.DateRangeFilter.From);
            dataParameters.Add("TODATE", this.DateRangeFilter.To);
            dataParameters.Add("SOURCEJOURNAL", (this.PrimaryFiltersRibbonView as TransactionTaxCodesFilterRibbonView).SelectedSourceJournal);

            return dataParameters;
        }

        /// <summary>
        /// The get data models.
        /// </summary>
        /// <returns>
        /// Observable collection of transaction tax codes data models.
        /// </returns>
        protected override ObservableCollection<RFTransactionTaxCodesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A parameter set that is null or lacks either date is replaced by rebuilding
            // DataParameters from the current filters. SOURCEJOURNAL is not checked, so a set that
            // has both dates but no journal is kept as it is.
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE")
                )
            {
                this.DataParameters = this.GetDataParameters();
            }

            // When no FROMDATE or TODATE is found, the range defaults to the first of the client's
            // current month through the client's today. For example, on the 17th the range is the
            // 1st to the 17th.
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            int sourceJ = GetReportParameter<int>("SOURCEJOURNAL");
            // The int is widened to int?, so the journal value passed to the factory from this
            // path is never null.
            int? sourceJournal = (int?)sourceJ;

            // The period 13 option is read from the ribbon view rather than from dataParameters,
            // so it follows the ribbon's current selection whatever parameters were passed in.
            Period13Options p13Option = (this.PrimaryFiltersRibbonView as TransactionTaxCodesFilterRibbonView).SelectedPeriod13Option;

            return new ObservableCollection<RFTransactionTaxCodesDataModel>(
                RFDataViewModelFactory.GetTransactionTaxCodesViewModels(fromDate, toDate, p13Option, sourceJournal));
        }

        /// <summary>
        /// A view containing filtering options related to Date Ranges
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        /// <summary>
        /// A view containing filtering options related to Date Ranges
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The filter is built only once, so the FROMDATE and TODATE parameters seed it on
                // the first access alone; later reads return the cached filter.
                if (_DateRangeFilter != null) return _DateRangeFilter;
                // The restriction list set here is empty, whereas the cash summary view model sets
                // InARBASession.
                IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                _DateRangeFilter = new ReportDateRangeFilter(this);
                _DateRangeFilter.DateRestrictions = restrictions;

                //Get dates or default to this month
                DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);

                return _DateRangeFilter;
            }
        }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public DateTime? StartDate
        {
            get
            {
                return DateRangeFilter.From;
            }
        }

        /// <summary>
        /// Gets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public DateTime? EndDate
        {
            get
            {
                return DateRangeFilter.To;
            }
        }

        public Period13Options P13Option
        {
            get
            {
                // This reads the same ribbon selection that GetDataModels passes to the factory.
                return (this.PrimaryFiltersRibbonView as TransactionTaxCodesFilterRibbonView).SelectedPeriod13Option;
            }
        }
    

        /// <summary>
        /// The on sorting.
        /// </summary>
        protected override void OnSorting()
        {
            // When any sort exists, account number is inserted at the front if it is absent from
            // the list; if it is already present at any position, it is left where it is. For
            // example, a sort on DateOccurred alone becomes account number, then DateOccurred.
            // With no sorts at all, the default sorting is applied instead.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "TransactionTaxCodesGroup.FormattedAccountNumber"))
                {
                    var sortDateOccurred = new SortDescription("TransactionTaxCodesGroup.FormattedAccountNumber", ListSortDirection.Ascending);
                    DataCollectionView.SortDescriptions.Insert(0, sortDateOccurred);
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Gets the default sorting for the viewmodel.
        /// </summary>
        /// <returns>
        /// Returns SortDescriptionCollection object.
        /// </returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are ordered by account number, then DateOccurred, then EventId, so the first
            // key matches the one OnSorting keeps at the front.
            var sortCollection = new SortDescriptionCollection();
            var sortAccountNumber = new SortDescription("TransactionTaxCodesGroup.FormattedAccountNumber", ListSortDirection.Ascending);
            var sortDateOccurred = new SortDescription("DateOccurred", ListSortDirection.Ascending);
            var sortEventID = new SortDescription("EventId", ListSortDirection.Ascending);
            sortCollection.Add(sortAccountNumber);
            sortCollection.Add(sortDateOccurred);
            sortCollection.Add(sortEventID);
            return sortCollection;
        }

        /// <summary>
        /// Define the primary filter view
        /// </summary>
        /// <returns></returns>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_ribbonFilter == null)
                {
                    // The ribbon view is given this view model and kept, so GetDataParameters,
                    // GetDataModels and P13Option all read selections from the same instance.
                    _ribbonFilter = new TransactionTaxCodesFilterRibbonView(this);
                }

                return _ribbonFilter;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The window view model is created once with this report, so its committing list
                // targets this instance's filter properties.
                return _additionalFilters ?? (_additionalFilters = new TransactionTaxCodesAdditionalFiltersViewModel(this));
            }
        }

        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFTransactionTaxCodesDataModel> BaseFilterProperties
        {
            get
            {
                return FilterProperties;
            }
        }

        public TransactionTaxCodesFilterProperties FilterProperties
        {
            get
            {
                // The object is created on the first read, and BaseFilterProperties returns this
                // same object, so the base class and the additional filters window share one
                // instance.
                return _filterProps ?? (_filterProps = new TransactionTaxCodesFilterProperties());
            }
        }
    }
}
