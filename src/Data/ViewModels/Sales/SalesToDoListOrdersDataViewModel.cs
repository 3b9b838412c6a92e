/*
 * Backs the to-do list of orders. An as-of date chosen in a ribbon filter and an event type from
 * the report parameters select the rows from the data model factory, and a checkbox property
 * decides whether orders without a promised date pass the filter. The date filter, ribbon view and
 * filter properties are each created lazily once and reused. User sorts get EventType put in front
 * unless they already sort by it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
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
	public class ToDoListOrdersDataViewModel : ReportDataViewModel<RFToDoListOrdersDataModel>
	{
		private ReportAsOfDateFilter _DateFilter;
		private IRibbonControl _primaryFilterView;
		private ToDoListOrdersFilterProperties _OrdersFilterProperties;

		/// <summary>
		/// Falls back to AllEvents when no EventType parameter is stored.
		/// </summary>
		public BusinessEventOfType EventType => GetReportParameter("EventType", BusinessEventOfType.AllEvents);

		public ToDoListOrdersDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
		{
			var isSample = PresumeReportIsSampling;
		}

		protected override ObservableCollection<RFToDoListOrdersDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			
			// The checkbox value is copied from the parameters before loading. The unboxing cast
			// throws if the stored value is null or not a bool.
			if (dataParameters != null && dataParameters.ContainsKey("INCLUDE_WITHOUT_PROMISE_DATE"))
			    FilterPropertyProvider.IncludeWithoutPromiseDate = (bool)dataParameters["INCLUDE_WITHOUT_PROMISE_DATE"];
			    
			// Without an ASOFDATE entry, the date filter's current date is stored first. The
			// lookup below defaults to today only when ASOFDATE is still absent.
			if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
				dataParameters = GetDataParameters();

			return new ObservableCollection<RFToDoListOrdersDataModel>(
				RFDataViewModelFactory.GetToDoListOrdersDataModels(
					GetReportParameter("ASOFDATE", DateUtility.TodayForClient()),
					EventType
				));
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
			return DataParameters;
		}

		protected override void OnSorting()
		{
			// A user sort on OrderId becomes EventType ascending, then OrderId. A sort that
			// already names EventType anywhere, in either direction, is left unchanged. An empty
			// sort list falls back to the defaults.
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				var haveSortedByEventType = DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EventType");
				if (!haveSortedByEventType) DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EventType", ListSortDirection.Ascending));
			}
			else
				DefaultSortingWhenNoSorting();
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// Orders rows by event type, then promised date, then order id, all ascending.
			var sdc = new SortDescriptionCollection();
			var sortByEventSd = new SortDescription("EventType", ListSortDirection.Ascending);
			var sortByPromiseSd = new SortDescription("PromisedDate", ListSortDirection.Ascending);
			var sortByOrderIdsd = new SortDescription("OrderId", ListSortDirection.Ascending);
			sdc.Add(sortByEventSd);
			sdc.Add(sortByPromiseSd);
			sdc.Add(sortByOrderIdsd);
			return sdc;
		}

		public override IRibbonControl DateRangeFilterView => DateFilter;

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

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new ToDoListOrdersFilterRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

		public override void ResetFilters()
		{
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		public override ReportFilterProperties<RFToDoListOrdersDataModel> BaseFilterProperties => FilterPropertyProvider;

		public ToDoListOrdersFilterProperties FilterPropertyProvider
		{
			get { return _OrdersFilterProperties ?? (_OrdersFilterProperties = new ToDoListOrdersFilterProperties()); }
		}
	}

	[Serializable]
	public class ToDoListOrdersFilterProperties : ReportFilterProperties<RFToDoListOrdersDataModel>
	{
		/// <summary>
		/// The constructor calls ResetFilters so a new instance starts with the checkbox off.
		/// </summary>
		public ToDoListOrdersFilterProperties()
		{
			ResetFilters();
		}
	    
	    
	    public override void ResetFilters()
		{
			IncludeWithoutPromiseDate = false;
		}

    	
       [ReportFilterProperty(ReportFilterType.CheckBox)]
	    public bool IncludeWithoutPromiseDate { get; set; }
	    
	    protected override System.Linq.Expressions.Expression<Func<RFToDoListOrdersDataModel, bool>> BuildFilters()
	    {
	        // With the checkbox off (the default), PromisedDate != null is added, dropping orders
	        // with no promised date. Ticking it leaves the always-true predicate, so every row
	        // passes.
	        var query = PredicateBuilder.True<RFToDoListOrdersDataModel>();
	        if (!IncludeWithoutPromiseDate)
	            query = query.And(a => a.PromisedDate != null);
	            
    
	        return query;
	    }

		public override bool HasFilters
		{
		    get
		    {
		        // Reports a filter only when the checkbox is ticked.
		        if (IncludeWithoutPromiseDate)
		            return true;
		         return false;
		    }
		}
	}
}
