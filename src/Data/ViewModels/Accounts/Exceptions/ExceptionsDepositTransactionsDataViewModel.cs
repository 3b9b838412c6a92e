/*
 * Builds the deposit-transaction exception report for a date range, and also supplies its default
 * sort order and its ribbon date-range filter. GetDataModels first makes sure FROMDATE and TODATE
 * exist in the parameters. If either is missing, GetDataParameters copies the current From and To
 * of the lazily built DateRangeFilter into them. The dates are then read back through
 * GetReportParameter, not from the method argument, and passed to the factory. The filter is
 * seeded from those same stored parameters, so a range already held by the report is what the user
 * sees first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
    public class ExceptionsDepositTransactionsDataViewModel : ReportDataViewModel<RFExceptionsDepositTransactionsDataModel>
    {
        #region Fields

        /// <summary>
        /// Backing field for DateRangeFilter; it stays null until that property is first read and
        /// is then reused for the life of the view model.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionsDepositTransactionsDataViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The account params.</param>
        public ExceptionsDepositTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool pisOK = PresumeReportIsSampling;
        }

        #endregion
    
        #region Overrides of DataViewModel

        protected override ObservableCollection<RFExceptionsDepositTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Both keys are needed, so a collection holding FROMDATE but not TODATE still goes
            // through GetDataParameters.
            if (dataParameters == null || !(dataParameters.ContainsKey("FROMDATE")) || !(dataParameters.ContainsKey("TODATE")))
            {
                //Force GetDataParameters to be called.
                dataParameters = GetDataParameters();
            }
            // With no stored FROMDATE, the start falls back to the first day of the client's
            // current month; for example, on the 15th of a month the start is the 1st of that
            // month, while the end below falls back to the client's today.
            var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFExceptionsDepositTransactionsDataModel>(RFDataViewModelFactory.GetDepositTransactionsViewModels(startDate, endDate));
        }

       
        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsDepositTransactionsDataModel>

        /// <summary>
        /// Builds the data parameters.
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // From and To are nullable, so a cleared date in the filter is written into the
            // parameters as null rather than skipped.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            return DataParameters;
        }

        /// <summary>
        /// When overidden defines sorting for the report.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sorting = new SortDescriptionCollection();

            // Rows are ordered by DateOccured, then OrderNo, then CardName, all ascending; these
            // strings must match the data model's property names exactly as spelled for the sort
            // to apply.
            var sort1 = new SortDescription("DateOccured", ListSortDirection.Ascending);
            var sort2 = new SortDescription("OrderNo", ListSortDirection.Ascending);
            var sort3 = new SortDescription("CardName", ListSortDirection.Ascending);

            sorting.Add(sort1);
            sorting.Add(sort2);
            sorting.Add(sort3);

            return sorting;
        }

        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsDepositTransactionsDataModel>

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Created on first access, so reading DateRangeFilterView, StartDate or EndDate, or
        /// calling GetDataParameters, builds the filter from the stored FROMDATE and TODATE (or
        /// their defaults) together with the sampling flag.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    var restrict = new List<DateRestrictionType>();
                    _DateRangeFilter = new ReportDateRangeFilter(this) { DateRestrictions = restrict };

                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        /// <summary>
        /// Reads go through DateRangeFilter, so asking for StartDate before the filter exists
        /// creates it.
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
            get { return DateRangeFilter.To; }
        }

        #endregion
    }
}
