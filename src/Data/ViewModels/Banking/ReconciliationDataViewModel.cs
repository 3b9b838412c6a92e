/*
 * Loads bank reconciliation rows for a report and keeps one account selection shared by the filter
 * properties, the as-of-date/reconcile ribbon filter and the account-option ribbon. GetDataModels
 * copies account lists from the data parameters into FilterPropertyProvider and DateFilter, then
 * queries with that list and the as-at date. It also records whether any row falls in a 13 period.
 * Both filter views are built lazily on first access, and DateFilter reads its report parameters
 * only at that moment. Changing the account option resyncs the date filter and switches its mode,
 * and GetDataParameters writes the date filter state back into the report parameters.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    public class ReconciliationDataViewModel : ReportDataViewModel<RFReconciliationDataModel>
    {
        /// <summary>
        /// Recomputed on every fetch: true when at least one returned row has
        /// DateOccurredIs13Period set, false for an empty result.
        /// </summary>
        public Boolean Has13PeriodTransaction = false;
        #region Constructors

        public ReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        #endregion

        #region Fetching Data

        protected override ObservableCollection<RFReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The flag ends up true only when "Accounts" is present and "PRINTLAST" is absent, for
            // example Accounts plus PRINTLAST gives false, and neither key gives false.
            bool showReconciledTransactions = false;

            if (dataParameters.ContainsKey("Accounts"))
            {
                // The chained assignment gives the date filter and the filter properties the same
                // account list.
                this.DateFilter.AccountFilters = this.FilterPropertyProvider.AccountFilters = dataParameters["Accounts"] as IEnumerable<int>;
                showReconciledTransactions = true;
            }

            if (dataParameters.ContainsKey("PRINTLAST"))
            {
                showReconciledTransactions = false;
            }

            if (dataParameters.ContainsKey("ACCOUNTSSELECTION"))
            {
                // ACCOUNTSSELECTION replaces any list taken from "Accounts" but leaves
                // showReconciledTransactions as already decided.
                this.DateFilter.AccountFilters = this.FilterPropertyProvider.AccountFilters = GetReportParameter<IEnumerable<int>>("ACCOUNTSSELECTION");
            }

            var asAtDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            // The account list handed to the query is the one just stored on
            // FilterPropertyProvider, so it is null if neither account key was supplied and
            // nothing set it earlier.
            var queryResult = RFDataViewModelFactory.GetReconciliation(this.FilterPropertyProvider.AccountFilters, asAtDate, showReconciledTransactions);



            Has13PeriodTransaction = queryResult.Any(a => a.DateOccurredIs13Period);

            return new ObservableCollection<RFReconciliationDataModel>(queryResult);
        }

        /// <summary>
        /// Groups rows by account type and then account header number, with reconcile types in
        /// descending order inside each account, then orders by date and identifier.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
			{
				new SortDescription("ReconciliationAccountGroupingDataModel.AccountType", ListSortDirection.Ascending),
				new SortDescription("ReconciliationAccountGroupingDataModel.DisplayAccHeaderAccountNumber", ListSortDirection.Ascending),
				new SortDescription("ReconcileType", ListSortDirection.Descending),
				new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("Identifier", ListSortDirection.Ascending)
			};
        }

        /// <summary>
        /// When the user has chosen sorts, the three grouping keys are inserted at positions 0, 1
        /// and 2 if absent, so grouping survives. Sorting only by DateOccurred becomes AccountType,
        /// DisplayAccHeaderAccountNumber, ReconcileType, DateOccurred. Keys the user already has
        /// keep their current position and direction.
        /// </summary>
        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "ReconciliationAccountGroupingDataModel.AccountType"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ReconciliationAccountGroupingDataModel.AccountType", ListSortDirection.Ascending));
                }
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "ReconciliationAccountGroupingDataModel.DisplayAccHeaderAccountNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription("ReconciliationAccountGroupingDataModel.DisplayAccHeaderAccountNumber", ListSortDirection.Ascending));
                }
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "ReconcileType"))
                {
                    DataCollectionView.SortDescriptions.Insert(2, new SortDescription("ReconcileType", ListSortDirection.Descending));
                }
            }
            else 
            {
                // With no sort descriptions at all, handling falls to the base class's default
                // routine.
                this.DefaultSortingWhenNoSorting();
            }
        }

        #endregion

        #region Filtering On Data

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return this.PrimaryFilter; }
        }

        private ReconciliationFilterRibbonView _primaryFilterView;

        /// <summary>
        /// Created once, and OnFilterChange is subscribed at creation, so the handler is attached a
        /// single time however often this is read.
        /// </summary>
        public ReconciliationFilterRibbonView PrimaryFilter
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new ReconciliationFilterRibbonView(this);
                    this._primaryFilterView.AccountOptionChange += this.OnFilterChange;
                }
                return _primaryFilterView;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        private ReportAsOfDateReconcileFilter _dateFilter;

        /// <summary>
        /// Built once. It reads ASOFDATE, RECONLSELECTION and ReportSamplingOptimizerKey as they
        /// stand at first access, and later parameter changes reach it only through ChangeMode or
        /// GetDataParameters.
        /// </summary>
        public ReportAsOfDateReconcileFilter DateFilter
        {
            get
            {
                if (this._dateFilter == null)
                {
                    var param = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
                    var mode = GetReportParameter("RECONLSELECTION", ReportAsOfDateReconcileFilter.DisplayMode.AsOfDate);
                    _dateFilter = new ReportAsOfDateReconcileFilter(this);
                    // Defaults to true when the parameter is missing, and drives both
                    // account-filter visibility and InitialiseDate.
                    var samplingOverride = GetReportParameter("ReportSamplingOptimizerKey", true);
                    
                    _dateFilter.ShowAccountFilter(samplingOverride);
                    _dateFilter.AccountFilters = this.FilterPropertyProvider.AccountFilters;

                    // Any mode other than AsOfDate needs statement dates, taken from the first
                    // selected account when an account list has been assigned.
                    if (mode != ReportAsOfDateReconcileFilter.DisplayMode.AsOfDate
                        && this.FilterPropertyProvider.AccountFilters != null
                        && this.FilterPropertyProvider.AccountFilters.Any())
                    {
                        _dateFilter.LoadRecordedStatementDates(this.FilterPropertyProvider.AccountFilters.First());
                    }
                    // Statement dates, when needed, are already loaded before the date and mode
                    // are applied here.
                    _dateFilter.InitialiseDate(param, mode, samplingOverride);
                }
                return _dateFilter;
            }
        }

        /// <summary>
        /// Keeps the date filter's account list in step with the ribbon selection. A single
        /// selected account loads that account's recorded statement dates and switches to
        /// EnteredStatementDate mode, and any other selection goes back to AsOfDate. The
        /// single-account branch relies on the list holding at least one element.
        /// </summary>
        private void OnFilterChange(object sender, System.EventArgs args)
        {
            DateFilter.AccountFilters = this.FilterPropertyProvider.AccountFilters;
            if (this.PrimaryFilter.IsSingleAccountSelected)
            {
                this.DateFilter.LoadRecordedStatementDates(this.FilterPropertyProvider.AccountFilters.First());
                this.DateFilter.ChangeMode(ReportAsOfDateReconcileFilter.DisplayMode.EnteredStatementDate);
            }
            else
            {
                this.DateFilter.ChangeMode(ReportAsOfDateReconcileFilter.DisplayMode.AsOfDate);
            }

        }


        /// <summary>
        /// Force updating Data Parameters during NewReport
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // These three keys are the ones read back by GetDataModels and by DateFilter's first
            // build, so the next report starts from the current statement date, mode and accounts.
            SetReportParameter("ASOFDATE", this.DateFilter.StatementDate);
            SetReportParameter("RECONLSELECTION", this.DateFilter.SelectionMode);
            SetReportParameter("ACCOUNTSSELECTION", this.DateFilter.AccountFilters);

            return DataParameters;
        }

        /// <summary>
        /// Reading this creates the date filter if it does not exist yet.
        /// </summary>
        public System.DateTime? StatementDate { get { return this.DateFilter.StatementDate; } }

        public override ReportFilterProperties<RFReconciliationDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        private ReconciliationFilterProperties _reconciliationFilterProperties;
        /// <summary>
        /// Created on first read and then shared by BaseFilterProperties, GetDataModels and both
        /// filter views, so they all see one AccountFilters value.
        /// </summary>
        public ReconciliationFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_reconciliationFilterProperties == null)
                {
                    _reconciliationFilterProperties = new ReconciliationFilterProperties();
                }
                return _reconciliationFilterProperties;
            }
        }

        #endregion

    }
}
