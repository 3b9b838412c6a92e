/*
 * Holds two sales report view models, each driven by a single as-of date. The receivables to-do
 * list loads rows for that date from the data model factory and can narrow them to overdue items
 * with a checkbox; its default order is due date, then id. The receivables summary with tax builds
 * on a receivables base view model, loads rows by the same kind of date and sorts by card name. It
 * supplies generic base filter properties, an empty data view properties subclass and an
 * additional-filters view. In both, the date filter, ribbon views and property objects are created
 * lazily on first access and then reused.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class ToDoListReceivablesDataViewModel : ReportDataViewModel<RFToDoListReceivablesDataModel>
	{
		private ReportAsOfDateFilter _dateFilter;
		private IRibbonControl _primaryFilterView;
		private ToDoListReceivablesFilterProperties _receivablesFilterProperties;

		public ToDoListReceivablesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
		{
			var isSample = PresumeReportIsSampling;
		}


		protected override ObservableCollection<RFToDoListReceivablesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// When ASOFDATE is absent, GetDataParameters stores the date filter's current date
			// under that key. The factory then receives the ASOFDATE value, or today in client
			// time if none is stored.
			if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
				GetDataParameters();

			return new ObservableCollection<RFToDoListReceivablesDataModel>(
				RFDataViewModelFactory.GetToDoListReceivablesDataModels(
					GetReportParameter("ASOFDATE", DateUtility.TodayForClient())
				));
		}

		/// <summary>
		/// Also creates the date filter on first call, which seeds itself from any stored ASOFDATE
		/// or from today.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
			return DataParameters;
		}

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Earliest due date first; rows sharing a due date are ordered by Id.
            var sdc = new SortDescriptionCollection();
            var sdDueDate = new SortDescription("DueDate", ListSortDirection.Ascending);
            var sdDocNum = new SortDescription("Id", ListSortDirection.Ascending);

            sdc.Add(sdDueDate);
            sdc.Add(sdDocNum);

            return sdc;
        }

		public override IRibbonControl DateRangeFilterView => DateFilter;

		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				// Built once. Its initial date is the stored ASOFDATE or today, and later
				// parameter changes do not rebuild it.
				if (_dateFilter == null)
				{
					_dateFilter = new ReportAsOfDateFilter(this);
					_dateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
				}
				return _dateFilter;
			}
		}

		public DateTime? AsOf => DateFilter.AsOfDate;

		/// <summary>
		/// Created on first read and reused, so the ribbon keeps one view bound to this model.
		/// </summary>
		public override IRibbonControl PrimaryFiltersRibbonView => _primaryFilterView ?? (_primaryFilterView = new ToDoListReceivablesFilterRibbonView(this));

		public override void ResetFilters()
		{
			// Clears the overdue checkbox before the base reset runs.
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		public override ReportFilterProperties<RFToDoListReceivablesDataModel> BaseFilterProperties => FilterPropertyProvider;

		public ToDoListReceivablesFilterProperties FilterPropertyProvider
		{
			get { return _receivablesFilterProperties ?? (_receivablesFilterProperties = new ToDoListReceivablesFilterProperties()); }
		}
	}

	[Serializable]
	public class ToDoListReceivablesFilterProperties : ReportFilterProperties<RFToDoListReceivablesDataModel>
	{
		/// <summary>
		/// Starts with the checkbox off through ResetAllFilters, which just calls ResetFilters.
		/// </summary>
		public ToDoListReceivablesFilterProperties()
		{
			ResetAllFilters();
		}

		private void ResetAllFilters()
		{
			ResetFilters();
		}

        public override void ResetFilters()
        {
			IncludeOverdueOnly = false;
		}


	    [ReportFilterProperty(ReportFilterType.CheckBox)]
	    public bool IncludeOverdueOnly { get; set; }

        protected override System.Linq.Expressions.Expression<Func<RFToDoListReceivablesDataModel, bool>> BuildFilters()
        {
            // Unticked keeps the always-true predicate; ticked keeps only rows whose Overdue flag
            // is true.
            var query = PredicateBuilder.True<RFToDoListReceivablesDataModel>();
            if (IncludeOverdueOnly)
                query = query.And(a => a.Overdue);

            return query;
        }

		public override bool HasFilters
		{
		    // Mirrors the checkbox, so the report counts as filtered exactly when the overdue-only
		    // restriction is on.
		    get { return IncludeOverdueOnly; }
		}
	}
}
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	/// <summary>
	/// The shared receivables base supplies the rest; this class fills in the date, the sort order
	/// and the lazily built helper objects.
	/// </summary>
	public class ReceivablesSummaryWithTaxDataViewModel : ReceivablesBaseDataViewModel<RFReceivablesSummaryWithTaxDataModel>
	{
	    private ReportAsOfDateFilter _DateFilter;
                private FilterViews.Sales.ReceivablesSummaryWithTaxFilterRibbonView _primaryFilterView;
                private IReceivablesBaseFilterProperties _receivablesFilterProperties;
                private ReceivablesSummaryWithTaxDataViewProperties _dataViewProperties;
                private ReceivablesBaseAdditionalFilters<RFReceivablesSummaryWithTaxDataModel> _AdditionalFiltersView;

		
        public ReceivablesSummaryWithTaxDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) 
            : base(context, dataParameters)
        {
            var isSample = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFReceivablesSummaryWithTaxDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {

            // Same fallback as the to-do list: a missing ASOFDATE is filled from the date filter,
            // and the factory receives that stored date or today.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            dataParameters = GetDataParameters();

            return new ObservableCollection<RFReceivablesSummaryWithTaxDataModel>
                (RFDataViewModelFactory.GetReceivablesSummaryWithTaxDataModels(
                GetReportParameter("ASOFDATE", DateUtility.TodayForClient()))
            );
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sdc = new SortDescriptionCollection();
            // Rows sort by card name only, ascending.
            var cardNameSD = new SortDescription("CardName", ListSortDirection.Ascending);
            sdc.Add(cardNameSD);
            return sdc;
        }

        
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView => DateFilter;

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

        public DateTime? AsOf => DateFilter.AsOfDate;

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                 // Built once with this model passed in, then reused on every later read.
                 if (_primaryFilterView == null)
                    {
                         _primaryFilterView = new FilterViews.Sales.ReceivablesSummaryWithTaxFilterRibbonView(this);
                     }
                      return _primaryFilterView;
            }
        }

        

        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override IReceivablesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                // The generic receivables base filter properties are used here, typed by the
                // summary-with-tax data model and kept in the interface-typed field.
                return _receivablesFilterProperties ??
                    (_receivablesFilterProperties = new ReceivablesBaseFilterProperties<RFReceivablesSummaryWithTaxDataModel>());
            }
        }


        public override ReceivablesBaseDataViewProperties<RFReceivablesSummaryWithTaxDataModel> DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new ReceivablesSummaryWithTaxDataViewProperties()); }
            
            
        }


        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            // Like the other lazily built members, one additional-filters view is created per
            // model instance.
            get { return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ReceivablesBaseAdditionalFilters<RFReceivablesSummaryWithTaxDataModel>(this)); }
        }
	}

	/// <summary>
	/// Adds nothing to the base data view properties; it gives the summary report a concrete type
	/// to create.
	/// </summary>
	[Serializable]
    public class ReceivablesSummaryWithTaxDataViewProperties : ReceivablesBaseDataViewProperties<RFReceivablesSummaryWithTaxDataModel>
    {

    }
}
