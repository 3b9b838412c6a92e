/*
 * To-do list report view model for recurring transactions due as of a date, with a transaction
 * type taken from the REPORTTYPE parameter. The as-of date comes from a lazily created
 * ReportAsOfDateFilter used as the date-range ribbon view. GetDataParameters writes that date into
 * the ASOFDATE report parameter, and GetDataModels reads it back with today for the client as the
 * fallback. The type is set in the constructor and refreshed on any fetch that carries REPORTTYPE.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common
{
    public class ToDoListRecurringSalesPurchasesDataViewModel : ReportDataViewModel<RFRecurringTransactionsDataModel>
    {
        /// <summary>
        /// The default 1 stands when sampling or when no REPORTTYPE is given; because the field
        /// persists, a later fetch without REPORTTYPE reuses the last type seen.
        /// </summary>
        int type = 1;
        private ReportAsOfDateFilter _DateFilter = null;

        public ToDoListRecurringSalesPurchasesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // When sampling, the constructor stops here, so type keeps 1 even if REPORTTYPE was
            // passed.
            if (PresumeReportIsSampling)
                return;

            // The (int) cast unboxes, so the stored value must be a boxed int; a boxed long or a
            // string throws InvalidCastException.
            if (dataParameters != null && dataParameters.ContainsKey("REPORTTYPE"))
                type = (int)dataParameters["REPORTTYPE"];

        }

        protected override ObservableCollection<RFRecurringTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // This runs before any parameter rebuild, so only a REPORTTYPE in the collection
            // passed in can change the type.
            if (dataParameters != null && dataParameters.ContainsKey("REPORTTYPE"))
                type = (int)dataParameters["REPORTTYPE"];

            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
                dataParameters = GetDataParameters();

            // The date comes from the report parameters whether or not the collection passed in
            // held ASOFDATE.
            var asOf = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFRecurringTransactionsDataModel>(RFDataViewModelFactory
                .GetToDoListRecurringTransactionsDataModels(type, asOf));
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);

            return DataParameters;
        }

        /// <summary>
        /// NextDue comes first, so the earliest due items lead; name and Id break ties.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var newSortDescCollection = new SortDescriptionCollection();

            var NextDueSortDescription = new SortDescription("NextDue", ListSortDirection.Ascending);
            var transactionsSortDescription = new SortDescription("TransactionName", ListSortDirection.Ascending);
            var idSortDescription = new SortDescription("Id", ListSortDirection.Ascending);

            newSortDescCollection.Add(NextDueSortDescription);
            newSortDescCollection.Add(transactionsSortDescription);
            newSortDescCollection.Add(idSortDescription);

            return newSortDescCollection;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                // Created once, seeded with the ASOFDATE report parameter or today for the client,
                // together with the sampling flag.
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Reading this creates the date filter if it does not exist yet.
        /// </summary>
        public DateTime? AsOf { get { return ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate; } }


        /// <summary>
        /// Only the base reset runs; neither type nor the date filter is restored here.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
        }
    }
}
