/*
 * To-do list report view model for recurring transactions due as of a date, which always asks the
 * factory for type 0. The date lives in a lazily created ReportAsOfDateFilter that also serves as
 * the date-range ribbon view. GetDataParameters copies that date into the ASOFDATE report
 * parameter, and GetDataModels reads the parameter back, falling back to today for the client.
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
    public class ToDoListRecurringBankingDataViewModel : ReportDataViewModel<RFRecurringTransactionsDataModel>
    {
        private ReportAsOfDateFilter _DateFilter = null;

        public ToDoListRecurringBankingDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var setFiltersForDesignTimeSampling = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFRecurringTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When ASOFDATE is missing, GetDataParameters writes it from the date filter; the date
            // below is read through GetReportParameter in both cases, not from the collection
            // passed in.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
                dataParameters = GetDataParameters();

            var asOf = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());

            // The type argument is fixed at 0 for this report.
            return new ObservableCollection<RFRecurringTransactionsDataModel>(RFDataViewModelFactory
                .GetToDoListRecurringTransactionsDataModels(0, asOf));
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
                // Created on first access, seeded with the ASOFDATE report parameter or today for
                // the client, together with the sampling flag.
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Reading this creates the date filter if it does not exist yet, through
        /// DateRangeFilterView.
        /// </summary>
        public DateTime? AsOf { get { return ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate; } }

        /// <summary>
        /// Adds nothing to the base reset; the date filter is not reinitialised here.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
        }
    }
}
