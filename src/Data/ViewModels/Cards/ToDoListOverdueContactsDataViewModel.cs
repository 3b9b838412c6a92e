/*
 * Backs the overdue contacts to-do report for one as-of date, which defaults to the client's
 * current date. The date lives in a ReportAsOfDateFilter created on first access, which also
 * serves as the ribbon date filter view. GetDataParameters copies the filter's date into the
 * "ASOFDATE" report parameter. GetDataModels reads that parameter back and asks the factory for
 * the contacts. Rows sort by recontact date, then by Id.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public class ToDoListOverdueContactsDataViewModel : ReportDataViewModel<RFToDoListOverdueContactsDataModel>
    {
        private ReportAsOfDateFilter _DateFilter;

        public ToDoListOverdueContactsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFToDoListOverdueContactsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If the caller gave no as-of date, the filter's current date is stored as the
            // "ASOFDATE" report parameter first.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
                dataParameters = GetDataParameters();

            // The date is read from the stored report parameter, not from the dataParameters
            // argument. It falls back to the client's today if the parameter is absent.
            var asof = GetReportParameter<DateTime>("ASOFDATE" , DateUtility.TodayForClient());
            return new ObservableCollection<RFToDoListOverdueContactsDataModel>(RFDataViewModelFactory.GetToDoListOverdueContactsDataModels(asof));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Stores the filter's date, then returns the view model's own parameter collection.
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);            
            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var defaultSorting = new SortDescriptionCollection();
            // Contacts are ordered by recontact date; those sharing a date are ordered by Id, so
            // the row order is stable.
            var recontactDateSort = new SortDescription("RecontactDate", ListSortDirection.Ascending);
            var idSort = new SortDescription("Id", ListSortDirection.Ascending);

            defaultSorting.Add(recontactDateSort);
            defaultSorting.Add(idSort);

            return defaultSorting;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        #region properties

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    // Starts from a stored "ASOFDATE" if present, or else today for the client. It
                    // also passes PresumeReportIsSampling to the filter.
                    _DateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Reading this creates the date filter if it does not exist yet.
        /// </summary>
        public DateTime? AsOf { get { return DateFilter.AsOfDate; } }

        #endregion
    }
}
