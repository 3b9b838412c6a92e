/*
 * Loads expiring-discount rows for a to-do list as of a single date. If ASOFDATE is missing,
 * GetDataModels calls GetDataParameters, which stores the date filter's AsOfDate as ASOFDATE. The
 * ASOFDATE parameter, defaulting to the client's today, then goes to RFDataViewModelFactory. The
 * as-of filter is built on first use and serves as the ribbon date control. Rows sort by due date,
 * then IdNumber.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.Database;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.RF.API.Reports.Util;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class ToDoListExpiringDiscountsDataViewModel : ReportDataViewModel<RFToDoListExpiringDiscountsDataModel>
    {
        /// <summary>
        /// Backing field for DateFilter; it stays null until that getter first runs.
        /// </summary>
        private ReportAsOfDateFilter _DateFilter;

        public ToDoListExpiringDiscountsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters) 
        {
            var isSampling = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFToDoListExpiringDiscountsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

            return new ObservableCollection<RFToDoListExpiringDiscountsDataModel>(
                    RFDataViewModelFactory.GetToDoListExpiringDiscountsDataModels(GetReportParameter("ASOFDATE", DateUtility.TodayForClient())));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // The cast relies on DateRangeFilterView returning DateFilter; reading it also creates
            // the filter if it does not exist yet.
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);

            return DataParameters;
        }

        /// <summary>
        /// Returns a new collection on each call, with DueDate ascending first and IdNumber
        /// ascending to order rows that share a due date.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sorts = new SortDescriptionCollection();
            var dueDate = new SortDescription("DueDate", ListSortDirection.Ascending);
            var idNumber = new SortDescription("IdNumber", ListSortDirection.Ascending);

            sorts.Add(dueDate);
            sorts.Add(idNumber);

            return sorts;    
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;

            }
        }

        /// <summary>
        /// Created once from the ASOFDATE parameter, or the client's today, plus the sampling flag;
        /// it is not rebuilt when the parameter changes later.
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

        /// <summary>
        /// The date currently held by the filter, which can differ from the ASOFDATE parameter
        /// until GetDataParameters copies it across.
        /// </summary>
        public DateTime? AsOf
        {
            get { return ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate; }
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
        }
    }
}
