/*
 * Supplies the rows, sort order and filter controls for a statement of cash flow report. The date
 * range starts as this month to date and can be replaced by FROMDATE and TODATE from the incoming
 * parameters; GetDataParameters later copies the date range filter and the period 13 choice from
 * the ribbon back into the parameters. GetDataModels loads statement records for that range, moves
 * the single NetIncome balance into CashBeginningBalance, and swaps the NetIncome rows for three
 * placeholder rows, one per activity section. Sorting always puts
 * ClassificationForStatementOfCashFlow first and NetIncome.AccountNumber second so the section
 * layout holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities.Extensions;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GeneralLedgerSetupAccounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Identifying;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    public class StatementOfCashFlowDataViewModel : ReportDataViewModel<RFStatementOfCashFlowDataModel>
    {
        private StatementOfCashFlowFilterRibbonView _filterRibbonView;
        private ReportFiscalDateRangeFilter _dateFilter;

        /// <summary>
        /// Default range is the first of the current month through today; these remain in force
        /// when sampling or when no parameters are passed.
        /// </summary>
        private DateTime _fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        private DateTime _toDate = DateUtility.TodayForClient();

        public StatementOfCashFlowDataViewModel(IRFServiceContext context, RFDataParameterCollection parameters)
            : base(context, parameters)
        {
            // While sampling, or without parameters, the defaults are kept and nothing is read.
            if (PresumeReportIsSampling)
                return;
            if (parameters == null)
                return;
            _fromDate = GetReportParameter<DateTime>("FROMDATE", _fromDate);
            _toDate = GetReportParameter<DateTime>("TODATE", _toDate);
        }

        protected override ObservableCollection<RFStatementOfCashFlowDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Fills the report parameters from the filter views so the reads below find values;
            // the returned collection itself is not used here.
            if (dataParameters == null)
                GetDataParameters();
            // Read without a fallback, unlike the constructor, so these rely on the parameters
            // already holding both dates.
            _fromDate = GetReportParameter<DateTime>("FROMDATE");
            _toDate = GetReportParameter<DateTime>("TODATE");
            var period13Option = GetReportParameter<Period13Options>("13OPTION", Period13Options.Include13);
            var statementRecords = RFDataViewModelFactory.GetStatementOfCashFlow(_fromDate, _toDate, period13Option);

            // Single throws unless exactly one NetIncome record is returned; a null balance
            // becomes 0.
            CashBeginningBalance = statementRecords.Single(a => a.AccountType == AccountType.NetIncome).Balance.GetValueOrDefault();
            // only show statement records with account types other than NetIncome, as we will add custom rows instead.
            var filteredStatementRecords = new ObservableCollection<RFStatementOfCashFlowDataModel>(statementRecords.Where(a => a.AccountType != AccountType.NetIncome));

            // Negative keys give placeholder rows, one per section: -2 operating, -3 investing, -4
            // financing.
            var customRows = new Dictionary<int, CashFlowClassification> { { -2, CashFlowClassification.OperatingActivities }, { -3, CashFlowClassification.InvestingActivities }, { -4, CashFlowClassification.FinancingActivities } };
            foreach (var customRow in customRows)
            {
                filteredStatementRecords.Add(new RFStatementOfCashFlowDataModel(customRow.Key, customRow.Value));
            }
            
            return filteredStatementRecords;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            return DataParameters;
        }

        /// <summary>
        /// Example: a user sort on AccountName becomes ClassificationForStatementOfCashFlow
        /// ascending, NetIncome.AccountNumber descending, then AccountName; a key the user already
        /// has is left where it is.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // we want the sorting of "ClassificationForStatementOfCashFlow" first, as this is required to display the statement of cash flow properly for particular report layout, ie. section subtotals.
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "ClassificationForStatementOfCashFlow"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ClassificationForStatementOfCashFlow", ListSortDirection.Ascending));
                }
                // we want the sorting for NetIncome records to be always at the top of the statement, but the account numbers must be also sorted descending.
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "NetIncome.AccountNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription("NetIncome.AccountNumber", ListSortDirection.Descending));
                }
                // otherwise use the sorting applied by the user
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Used when no sort is set: section, then NetIncome account number descending, then
        /// account number and name ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection { new SortDescription("ClassificationForStatementOfCashFlow", ListSortDirection.Ascending), new SortDescription("NetIncome.AccountNumber", ListSortDirection.Descending),
                new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending), new SortDescription("AccountName", ListSortDirection.Ascending) };
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return FilterRibbonView; }
        }

        /// <summary>
        /// Created on first access and reused; SelectedPeriod13Option and PrimaryFiltersRibbonView
        /// both go through it.
        /// </summary>
        public StatementOfCashFlowFilterRibbonView FilterRibbonView
        {
            get
            {
                if (_filterRibbonView == null)
                {
                    _filterRibbonView = new StatementOfCashFlowFilterRibbonView(this);
                }
                return _filterRibbonView;
            }
        }

        public Period13Options SelectedPeriod13Option
        {
            get { return FilterRibbonView.Period13Option; }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built once, on first access, from the current _fromDate and _toDate; later changes to
        /// those fields do not reach it.
        /// </summary>
        public ReportFiscalDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    // Limits the offered ranges to this month, previous year and this year.
                    var dateRestrictions = new List<DateRestrictionType>
                                               {
                                                   DateRestrictionType.ThisMonth,
                                                   DateRestrictionType.PreviousYear,
                                                   DateRestrictionType.ThisYear,
                                               };

                    _dateFilter = new ReportFiscalDateRangeFilter(this, true) { DateRestrictions = dateRestrictions };
                    _dateFilter.InitialiseDateRanges(_fromDate, _toDate, PresumeReportIsSampling, false);
                }
                return _dateFilter;
            }
        }

        /// <summary>
        /// StartDate and EndDate come from the date filter, not from _fromDate and _toDate, so they
        /// are what GetDataParameters stores.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return DateRangeFilter.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return DateRangeFilter.To;
            }
        }

        /// <summary>
        /// Set by GetDataModels from the NetIncome record's balance; 0 until data has been loaded.
        /// </summary>
        public decimal CashBeginningBalance { get; set; }
    }
}
