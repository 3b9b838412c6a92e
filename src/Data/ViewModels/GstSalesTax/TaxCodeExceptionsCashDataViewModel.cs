/*
 * Builds the cash-basis tax code exceptions report. The view model turns the date range and ribbon
 * filter choices into report parameters, fetches rows from RFDataViewModelFactory and supplies
 * their default sort order. A filter-properties class then narrows the fetched rows in memory.
 * GetDataModels falls back to GetDataParameters when the date parameters are absent, so the lazily
 * built date range filter and ribbon view feed the query. The transaction type and period 13
 * option are passed to the factory. The exception type and zero-balance choice are not; they act
 * through the predicate built in BuildFilters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.Utilities;

#region ReportView ViewModelImplementation
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    public class TaxCodeExceptionsCashDataViewModel : ReportDataViewModel<RFTaxCodeExceptionsDataModel>
    {
        /// <summary>
        /// Parameter key for the ribbon view's selected transaction type. It is read back as an int
        /// and passed to the factory query.
        /// </summary>
        public const string TRANSACTION_TYPE = "TXNTYPE";
        /// <summary>
        /// Parameter key for the ribbon view's selected exception type. GetDataModels does not pass
        /// this to the factory; exception type is applied by BuildFilters instead.
        /// </summary>
        public const string EXCEPTION_TYPE = "EXCEPTTYPE";

        /// <summary>
        /// Created on the first access of DateRangeFilter and reused afterwards, so the range is
        /// seeded from the stored parameters only once.
        /// </summary>
        private ReportDateRangeFilter _dateRangeFilter = null;

        private IRibbonControl _primaryFilterView;

        private TaxCodeExceptionsCashFilterProperties _taxCodeExceptionsCashFilterProperties;

        #region CONSTRUCTOR
        public TaxCodeExceptionsCashDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var setupSampling = PresumeReportIsSampling;
        }
        #endregion
        #region GetDataModels
        protected override ObservableCollection<RFTaxCodeExceptionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If no collection is given or either date key is missing, all parameters are
            // rewritten from the current date range filter and ribbon selections before they are
            // read.
            if (dataParameters == null || !dataParameters.ContainsKey(ReportParameterNames.FROMDATE) || !dataParameters.ContainsKey(ReportParameterNames.TODATE))
            {
                dataParameters = GetDataParameters();
            }

            // Values are read back through GetReportParameter rather than taken from the argument.
            // A missing date falls back to the first day of the client's current month through to
            // the client's today.
            DateTime fromDate = GetReportParameter(ReportParameterNames.FROMDATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime toDate = GetReportParameter(ReportParameterNames.TODATE, DateUtility.TodayForClient());
            var p13Option = GetReportParameter<Period13Options>("13OPTION");

            int txnType = GetReportParameter<int>(TaxCodeExceptionsCashDataViewModel.TRANSACTION_TYPE);


            var taxCodeExceptionsCashDataModel = RFDataViewModelFactory.GetTaxCodeExceptionsCashViewModels(fromDate, toDate, txnType, p13Option);
            return new ObservableCollection<RFTaxCodeExceptionsDataModel>(taxCodeExceptionsCashDataModel);
        }
        #endregion
        #region GetDataParameters
        /// <summary>
        /// Stores the date range and the ribbon view's period 13, transaction type and exception
        /// type selections, then returns the shared parameter collection. The casts hold because
        /// PrimaryFiltersRibbonView lazily creates a TaxCodeExceptionsCashFilterRibbonView.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter(ReportParameterNames.FROMDATE, DateRangeFilter.From);
            SetReportParameter(ReportParameterNames.TODATE, DateRangeFilter.To);
            SetReportParameter("13OPTION", ((TaxCodeExceptionsCashFilterRibbonView)PrimaryFiltersRibbonView).Period13Option);
            SetReportParameter(TaxCodeExceptionsCashDataViewModel.TRANSACTION_TYPE, ((TaxCodeExceptionsCashFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType);
            SetReportParameter(TaxCodeExceptionsCashDataViewModel.EXCEPTION_TYPE, ((TaxCodeExceptionsCashFilterRibbonView)PrimaryFiltersRibbonView).SelectedExceptionType);
            return DataParameters;
        }
        #endregion
        #region GetDefaultSorting
        /// <summary>
        /// The order of the Add calls sets the sort precedence. Date sorts first, then IsP13,
        /// journal type, ID number, event ID and line number.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sdc = new SortDescriptionCollection();
            var sd = new SortDescription("Date", ListSortDirection.Ascending);
            var sdP13 = new SortDescription("IsP13", ListSortDirection.Ascending);
            var sd1 = new SortDescription("JournalType", ListSortDirection.Ascending);
            var sd2 = new SortDescription("IdNumber", ListSortDirection.Ascending);
            var sd3 = new SortDescription("EventId", ListSortDirection.Ascending);
            var sd4 = new SortDescription("LineNumber", ListSortDirection.Ascending);

            sdc.Add(sd);
            sdc.Add(sdP13);
            sdc.Add(sd1);
            sdc.Add(sd2);
            sdc.Add(sd3);
            sdc.Add(sd4);
            return sdc;
        }
        #endregion
        #region Properties
        #region ReportHeader Views

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        public Period13Options P13Option => (PrimaryFiltersRibbonView as TaxCodeExceptionsCashFilterRibbonView).Period13Option;

        /// <summary>
        /// Built once. The initial range comes from the stored FROMDATE and TODATE parameters, or
        /// from the current month to date. It has an empty restriction list, and
        /// PresumeReportIsSampling is handed to InitialiseDateRanges.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    DateTime fromDate = GetReportParameter(ReportParameterNames.FROMDATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime toDate = GetReportParameter(ReportParameterNames.TODATE, DateUtility.TodayForClient());
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.DateRestrictions = dateRestrictions;
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }
        #endregion

        #region ReportFilter Views

        /// <summary>
        /// Lazily creates the cash filter ribbon view bound to this view model. GetDataParameters
        /// and P13Option both cast this property to that type.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView => _primaryFilterView ?? (_primaryFilterView = new TaxCodeExceptionsCashFilterRibbonView(this));


        #endregion
        #region (Filter) Reset methods
        /// <summary>
        /// Returns the cash filter properties to their neutral values before the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }
        #endregion
        #endregion
        #region Additional Members
        #region ReportFilterProperty provider
        public override ReportFilterProperties<RFTaxCodeExceptionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Created on first access. The object initializer runs after the constructor's
        /// ResetFilters call. As a result, IncludeZeroBalance starts from the stored
        /// INCLUDEZEROBALANCE parameter (false if absent) rather than the reset value.
        /// </summary>
        public TaxCodeExceptionsCashFilterProperties FilterPropertyProvider => _taxCodeExceptionsCashFilterProperties ?? (_taxCodeExceptionsCashFilterProperties = new TaxCodeExceptionsCashFilterProperties
        {
            IncludeZeroBalance = GetReportParameter("INCLUDEZEROBALANCE", false)
        });



        #endregion
        #endregion /* - Additional Members */

    }
}
#endregion ReportView ViewModelImplementation
#region ReportView ViewModel DataModelProperties
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    /// <summary>
    /// Holds the in-memory filter state for the cash report. The constructor calls ResetFilters, so
    /// every property starts at its neutral value.
    /// </summary>
    [Serializable]
    public class TaxCodeExceptionsCashFilterProperties : ReportFilterProperties<RFTaxCodeExceptionsDataModel>
    {
        #region Constructors
        public TaxCodeExceptionsCashFilterProperties()
        {
            ResetFilters();
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Sets the neutral values: 0 for both type selectors, zero-balance rows excluded, and no
        /// period 13 option. HasFilters compares against exactly these values.
        /// </summary>
        public override void ResetFilters()
        {
            SelectedExceptionType = 0;
            SelectedTxnType = 0;
            IncludeZeroBalance = false;
            Period13Option = Period13Options.NoPeriod13;
        }

        #endregion

        [ReportFilterProperty(ReportFilterType.Async)]
        public int SelectedExceptionType { get; set; }

        [ReportFilterProperty(ReportFilterType.Async)]
        public int SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.Async)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.Async)]
        public Period13Options Period13Option { get; set; }

       

        /// <summary>
        /// Starts from an always-true predicate and ANDs conditions onto it. For example,
        /// IncludeZeroBalance false with SelectedExceptionType 1 keeps only rows that have a
        /// non-zero Amount and an empty EnteredCode. Type 2 instead requires a non-empty
        /// EnteredCode, and any other value adds no code condition.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<RFTaxCodeExceptionsDataModel, bool>> BuildFilters()
        {
            var filters = VALNEVIK.Huxley.RF.Data.Models.Utilities.PredicateBuilder.True<RFTaxCodeExceptionsDataModel>();

            if (!IncludeZeroBalance)
            {
                filters = filters.And(a => a.Amount != 0);
            }

            if (SelectedExceptionType == 1)
            {
                filters = filters.And(a => string.IsNullOrEmpty(a.EnteredCode));
            }
            else if (SelectedExceptionType == 2)
            {
                filters = filters.And(a => !string.IsNullOrEmpty(a.EnteredCode));
            }
            
            return filters;
        }

        /// <summary>
        /// True when any property differs from its ResetFilters value. In the default state
        /// BuildFilters still drops zero-amount rows, even though this property reports false.
        /// </summary>
        public override bool HasFilters =>
                        SelectedExceptionType != 0 ||
                        SelectedTxnType != 0 ||
                        IncludeZeroBalance == true ||
                        Period13Option != Period13Options.NoPeriod13;
                           

    }

}  // namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
#endregion /* - ReportView ViewModel DataModelProperties - */
