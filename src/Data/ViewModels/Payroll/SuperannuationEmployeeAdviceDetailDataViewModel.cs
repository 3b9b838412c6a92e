/*
 * Supplies rows for a per-employee superannuation advice detail report. GetDataModels fetches
 * detail rows from RFDataViewModelFactory for the inherited FromDate and ToDate. Sorting keeps
 * employee name as a key whenever the user sorts, and
 * SuperannuationEmployeeAdviceDetailFilterProperties narrows the rows to chosen employee ids. The
 * filter view and the filter properties are each created lazily once and then reused.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;

	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.API.Core.Models;
	using VALNEVIK.Huxley.RF.API.Core.ViewModels;
	using VALNEVIK.Huxley.RF.API.Reporting.Reports;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Data.Models.Utilities;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
	using Microsoft.Windows.Controls.Ribbon;

	public class SuperannuationEmployeeAdviceDetailDataViewModel : PayrollReportDataViewModelBase<RFSuperannuationEmployeeAdviceDetailDataModel>
	{
		private SuperannuationEmployeeAdviceDetailFilterProperties _filterProperties;
		private IRibbonControl _primaryFilterView;

		public SuperannuationEmployeeAdviceDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters) : base(context, reportParameters) 
		{
		}

		/// <summary>
		/// Returns an empty collection when the parameters or either date are missing, so the
		/// factory is only called with both ends of the range.
		/// </summary>
		protected override ObservableCollection<RFSuperannuationEmployeeAdviceDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || FromDate == null || ToDate == null)
			{
				return new ObservableCollection<RFSuperannuationEmployeeAdviceDetailDataModel>();
			}

			return new ObservableCollection<RFSuperannuationEmployeeAdviceDetailDataModel>(
				RFDataViewModelFactory.GetSuperannuationEmployeeAdviceDetailViewModels(FromDate.Value, ToDate.Value));
		}

		/// <summary>
		/// EmployeeName ascending is prepended only when no existing sort is on EmployeeName, so a
		/// user's own EmployeeName sort keeps its position and direction. For example, a sort on
		/// PayPeriodStart becomes EmployeeName, then PayPeriodStart. With no sorts at all, the
		/// defaults apply.
		/// </summary>
		protected override void OnSorting()
		{
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeName"))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmployeeName", ListSortDirection.Ascending));
				}
			}
			else
			{
				DefaultSortingWhenNoSorting();		
			}
		}

		/// <summary>
		/// Default order is employee, pay period start, then category, all ascending.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection
			{
				new SortDescription("EmployeeName", ListSortDirection.Ascending),
				new SortDescription("PayPeriodStart", ListSortDirection.Ascending),
				new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending)
			};
		}

		#region Data filter properties

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				// Built on first access with this view model and cached for later calls.
				return _primaryFilterView ?? (_primaryFilterView = new SuperannuationEmployeeAdviceDetailFilterRibbonView(this));
			}
		}

		public override ReportFilterProperties<RFSuperannuationEmployeeAdviceDetailDataModel> BaseFilterProperties
		{
			get
			{
				return FilterProperties;
			}
		}

		public SuperannuationEmployeeAdviceDetailFilterProperties FilterProperties
		{
			get
			{
				return _filterProperties ?? (_filterProperties = new SuperannuationEmployeeAdviceDetailFilterProperties());
			}
		}
		#endregion
	}

	/// <summary>
	/// Serializable employee filter. A null Employees means no restriction and is the state
	/// ResetFilters sets.
	/// </summary>
	[Serializable]
	public class SuperannuationEmployeeAdviceDetailFilterProperties : ReportFilterProperties<RFSuperannuationEmployeeAdviceDetailDataModel>
	{
		[ReportFilterProperty(ReportFilterType.MultipleSelect, "Employees")]
		public IEnumerable<int> Employees { get; set; }

		public override void ResetFilters()
		{
			Employees = null;
		}

		protected override Expression<Func<RFSuperannuationEmployeeAdviceDetailDataModel, bool>> BuildFilters()
		{
			// The always-true start lets every row through when no employees are selected.
			Expression<Func<RFSuperannuationEmployeeAdviceDetailDataModel, bool>> filters = PredicateBuilder.True<RFSuperannuationEmployeeAdviceDetailDataModel>();
			if (Employees != null)
			{
				// Matches on the row's EmployeeId. For example, ids 4 and 11 keep only those
				// employees' rows, and an empty non-null list keeps none.
				filters = filters.And(t => Employees.Contains(t.EmployeeId));
			}
			return filters;
		}
	}
}
