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
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class ToDoListPayablesDataViewModel : ReportDataViewModel<RFToDoListPayablesDataModel>
    {
        /// <summary>
        /// Each of these fields is filled by its property getter on first access and reused
        /// afterwards.
        /// </summary>
        private ReportAsOfDateFilter _DateFilter;
        private IRibbonControl _primaryFilterView;
        private ToDoListPayablesFilterProperties _payablesFilterProperties;

        public ToDoListPayablesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters) 
        {
            var isSampling = PresumeReportIsSampling;
        }

        /// <summary>
        /// The date used for the query comes from GetReportParameter with the client's today as
        /// fallback, whichever collection dataParameters ends up holding.
        /// </summary>
        protected override ObservableCollection<RFToDoListPayablesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

            return new ObservableCollection<RFToDoListPayablesDataModel>(
                RFDataViewModelFactory.GetToDoListPayablesDataModels(GetReportParameter("ASOFDATE", DateUtility.TodayForClient())));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // The cast relies on DateRangeFilterView returning DateFilter; reading it also creates
            // the filter if needed.
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);

            return DataParameters;
        }

        /// <summary>
        /// Returns a new collection on each call, with DueDate ascending and then IdNumber
        /// ascending for rows sharing a due date.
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
        /// later parameter changes do not rebuild it.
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
        /// The date currently held by the filter, which can differ from ASOFDATE until
        /// GetDataParameters copies it.
        /// </summary>
        public DateTime? AsOf
        {
            get { return ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate; }
        }

        /// <summary>
        /// Ribbon view for the primary filters, built once with this view model and then reused.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ToDoListPayablesFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Clears IncludeOverdueOnly first, then runs the base reset.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Gives the base class the same lazily created instance as FilterPropertyProvider.
        /// </summary>
        public override ReportFilterProperties<RFToDoListPayablesDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public ToDoListPayablesFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_payablesFilterProperties == null)
                {
                    _payablesFilterProperties = new ToDoListPayablesFilterProperties();
                }
                return _payablesFilterProperties;
            }
        }
    }

    [Serializable]
    public class ToDoListPayablesFilterProperties : ReportFilterProperties<RFToDoListPayablesDataModel>
    {
        /// <summary>
        /// Calls ResetFilters so a new instance starts with IncludeOverdueOnly false.
        /// </summary>
        public ToDoListPayablesFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            IncludeOverdueOnly = false;
        }

        protected override Expression<Func<RFToDoListPayablesDataModel, bool>> BuildFilters()
        {
            // PredicateBuilder.True starts the chain with a condition every row meets, so with no
            // flag set every row passes.
            var result = PredicateBuilder.True<RFToDoListPayablesDataModel>();

            if (IncludeOverdueOnly)
            {
                // Keeps only rows whose Overdue is not false.
                result = result.And(a => a.Overdue != false);
            }

            return result;
        }

        /// <summary>
        /// True only while IncludeOverdueOnly is set, the one condition BuildFilters can add.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                if (IncludeOverdueOnly)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The attribute tags this flag as a View filter for the report filter framework.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.View)]
        public bool IncludeOverdueOnly { get; set; }
    }
}
