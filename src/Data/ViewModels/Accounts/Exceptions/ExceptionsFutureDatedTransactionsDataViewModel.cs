/*
 * Builds the future-dated transactions exception report for one as-of date and a period-13 option
 * taken from the report's own ribbon view. GetDataModels fills ASOFDATE from the lazily created
 * ReportAsOfDateFilter when it is missing. It then reads the date back and casts
 * PrimaryFiltersRibbonView to read Period13Option, and hands both to the factory.
 * FutureTransFilterProperties, returned through BaseFilterProperties, builds the row predicate
 * that can narrow the loaded rows to chosen account ids.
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
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
    public class ExceptionsFutureDatedTransactionsDataViewModel : ReportDataViewModel<RFExceptionsFutureDatedTransactionsDataModel>
    {
        public bool Has13PeriodTransaction;
        /// <summary>
        /// Holds the ribbon view once created, so every later Period13Option read comes from the
        /// same instance and keeps the user's choice.
        /// </summary>
        private IRibbonControl _primaryFilterView;
        private ReportAsOfDateFilter _DateFilter;
        private FutureTransFilterProperties _futureTransFilterProperties;

        #region Constructors
      
        public ExceptionsFutureDatedTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool pisOK = PresumeReportIsSampling;
        }

        #endregion

        #region Overrides of DataViewModel

        protected override ObservableCollection<RFExceptionsFutureDatedTransactionsDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // Only ASOFDATE is checked; the period-13 option is not a parameter and is read from
            // the ribbon view on every load.
            if (dataParameters == null || !(dataParameters.ContainsKey("ASOFDATE")))
            {
                //Force GetDataParameters to be called.
                dataParameters = GetDataParameters();
            }

            var asOfDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            // The direct cast relies on PrimaryFiltersRibbonView returning an
            // ExceptionsFutureDatedTransactionsFilterRibbonView; any other type would throw
            // InvalidCastException here.
            var period13Option = ((ExceptionsFutureDatedTransactionsFilterRibbonView)PrimaryFiltersRibbonView).Period13Option;

            return new ObservableCollection<RFExceptionsFutureDatedTransactionsDataModel>(RFDataViewModelFactory.GetFutureDatedTransactionsViewModels(asOfDate,period13Option));
        }

        
        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsFutureDatedTransactionsDataModel>

        /// <summary>
        /// Builds the data parameters.
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // DateRangeFilterView returns DateFilter, which is a ReportAsOfDateFilter, so this
            // cast matches the object the class builds; a null AsOfDate is stored as null.
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);
            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sorting = new SortDescriptionCollection();

            // Rows are ordered by DateOccured, then JournalType, IdNo and BusinessEventId, all
            // ascending.
            var sort1 = new SortDescription("DateOccured", ListSortDirection.Ascending);
            var sort2 = new SortDescription("JournalType", ListSortDirection.Ascending);
            var sort3 = new SortDescription("IdNo", ListSortDirection.Ascending);
            var sort4 = new SortDescription("BusinessEventId", ListSortDirection.Ascending);

            sorting.Add(sort1);
            sorting.Add(sort2);
            sorting.Add(sort3);
            sorting.Add(sort4);

            return sorting;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ExceptionsFutureDatedTransactionsFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsFutureDatedTransactionsDataModel>

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        /// <summary>
        /// Created once, seeded with the stored ASOFDATE or, when that is absent, the client's
        /// today, plus the sampling flag.
        /// </summary>
        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        public DateTime? AsOf
        {
            get
            {
                return ((ReportAsOfDateFilter) DateRangeFilterView).AsOfDate;
            }
        }

        /// <summary>
        /// Unlike GetDataModels, this uses an as cast, so a view of another type gives a
        /// NullReferenceException rather than an InvalidCastException.
        /// </summary>
        public Period13Options P13Option
        {
            get { return (PrimaryFiltersRibbonView as ExceptionsFutureDatedTransactionsFilterRibbonView).Period13Option; }
        }

        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsFutureDatedTransactionsDataModel>

        /// <summary>
        /// The base class reaches the account filter through this override, which creates
        /// FutureTransFilterProperties on first use.
        /// </summary>
        public override ReportFilterProperties<RFExceptionsFutureDatedTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public FutureTransFilterProperties FilterPropertyProvider
        {
            get { return _futureTransFilterProperties ?? (_futureTransFilterProperties = new FutureTransFilterProperties()); }
        }

        #endregion
    }

    /// <summary>
    /// Filter properties for future-dated transactions, built around one account-id list tagged as
    /// an InList filter.
    /// </summary>
    [Serializable]
    public class FutureTransFilterProperties : ReportFilterProperties<RFExceptionsFutureDatedTransactionsDataModel>
    {
        public override void ResetFilters()
        {
            // With the list cleared, BuildFilters returns the bare true predicate and no row is
            // excluded.
            AccountFilters = null;
        }

        protected override Expression<Func<RFExceptionsFutureDatedTransactionsDataModel, bool>> BuildFilters()
        {
            // Starting from a predicate that is always true lets conditions be joined with And,
            // and leaves every row included when no filter is set.
            Expression<Func<RFExceptionsFutureDatedTransactionsDataModel, bool>> predicate = PredicateBuilder.True<RFExceptionsFutureDatedTransactionsDataModel>();

            // Both null and empty lists skip the condition, so an empty selection means all
            // accounts rather than none.
            if (AccountFilters != null && AccountFilters.Count() > 0)
            {
                // The lambda reads the AccountFilters property itself, so it tests against
                // whatever list the property holds when the predicate is evaluated; for example,
                // with AccountFilters holding 3 and 8, a row with Id 5 is dropped.
                predicate = predicate.And(a => AccountFilters.Contains(a.Id));
            }

            return predicate;
        }

        [ReportFilterPropertyAttribute(ReportFilterType.InList)]
        public IEnumerable<int> AccountFilters { get; set; }
    }
}
