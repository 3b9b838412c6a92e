/*
 * Builds the unprocessed activity slips report. It loads activity log models for a date range,
 * narrows them by the pay frequency chosen on the ribbon, and leaves employee, processed-status
 * and custom-list narrowing to the predicate built by UnprocessedFilterProperties. That one lazily
 * created filter object is shared by the constructor, GetDataModels, GetDataParameters and the
 * additional filters window. GetDataParameters copies the date range and filter values into the
 * parameter collection that GetDataModels reads back. Any user sort is kept grouped by employee
 * name first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ServiceModule.Database;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Helper;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.RFBaseModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.PayLine;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.UI.Core.Helpers;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	public class OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel :
		ReportDataViewModel<RFActivityLogBaseDataModel>
	{
		#region Constructors

		public OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel(IRFServiceContext context,
			RFDataParameterCollection saleParams) :
				base(context, saleParams)
		{
			// The ribbon and every refresh write EMPLOYEES back from the employee filter before
			// GetDataModels reads it, so the host's employee is taken into the filter here.
			if (saleParams != null && saleParams.ContainsKey("EMPLOYEES"))
			{
				var employees = saleParams["EMPLOYEES"];
				// The parameter may hold one id or a sequence: a single int such as 7 becomes { 7
				// }, and any other type becomes null through the as-cast, which means no employee
				// restriction.
				FilterPropertyProvider.EmployeesFilter = employees is int ? new []{(int)employees} : employees as IEnumerable<int>;
			}
		}

		#endregion

		#region Overrides

		protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// A collection lacking either date key is replaced by the one GetDataParameters
			// rebuilds, which always sets FROMDATE and TODATE from the date range filter.
			if (dataParameters == null
				|| !dataParameters.ContainsKey("FROMDATE")
				|| !dataParameters.ContainsKey("TODATE"))
			{
				dataParameters = GetDataParameters();
			}

			// Without stored dates, the range runs from the first day of the client's current
			// month up to the client's today.
			var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

			if (dataParameters.ContainsKey("PAYFREQUENCY"))
			{
				// The stored value is unboxed straight to the enum type, so it has to be stored as
				// a compatible value or the cast throws.
				FilterPropertyProvider.FrequencyType = (PayFrequency) dataParameters["PAYFREQUENCY"];
			}

			if (dataParameters.ContainsKey("PROCESSEDSTATUS"))
			{
				FilterPropertyProvider.Status = (ProcessedStatus) dataParameters["PROCESSEDSTATUS"];
			}

			if(dataParameters.ContainsKey("EMPLOYEES"))
			{
				var employees = dataParameters["EMPLOYEES"];
				FilterPropertyProvider.EmployeesFilter = employees is int ? new []{(int)employees} : employees as IEnumerable<int>;
			}


			// Only the date range goes into this query. Pay frequency is narrowed below in memory,
			// and the remaining conditions come from UnprocessedFilterProperties.BuildFilters.
			var otherTimeBillingReportsModels = RFDataViewModelFactory.GetOtherTimeBillingReportsUnprocessedActivitySlips(fromDate, toDate);

			// The pay frequency narrowing runs only once the ribbon has been created through
			// PrimaryFiltersRibbonView. It reads the combo box selection, not
			// FilterPropertyProvider.FrequencyType. A selection of All, null or any unlisted value
			// leaves the list unfiltered, and each case compares PayrollType with the enum's
			// integer value.
			if(_primaryFilterView != null)
			{
				var ribbonView = (OtherTimeBillingReportsUnprocessedActivitySlipsFilterRibbonView) _primaryFilterView;

				switch(ribbonView.cmbPayFrequency.SelectedValue)
				{
					case PayFrequency.Daily:
						otherTimeBillingReportsModels = otherTimeBillingReportsModels.Where(t => t.PayrollType == (int)PayFrequency.Daily);
						break;

					case PayFrequency.Weekly:
						otherTimeBillingReportsModels = otherTimeBillingReportsModels.Where(t => t.PayrollType == (int)PayFrequency.Weekly);
						break;

					case PayFrequency.Fortnightly:
						otherTimeBillingReportsModels = otherTimeBillingReportsModels.Where(t => t.PayrollType == (int)PayFrequency.Fortnightly);
						break;

					case PayFrequency.Monthly:
						otherTimeBillingReportsModels = otherTimeBillingReportsModels.Where(t => t.PayrollType == (int)PayFrequency.Monthly);
						break;

					case PayFrequency.Yearly:
						otherTimeBillingReportsModels = otherTimeBillingReportsModels.Where(t => t.PayrollType == (int)PayFrequency.Yearly);
						break;
				}	
			}

			// Wrapping the query in a new collection runs it once, so later ribbon changes need
			// another call to take effect.
			return new ObservableCollection<RFActivityLogBaseDataModel>(otherTimeBillingReportsModels);
		}

		/// <summary>
		/// The date range ribbon control is the same cached filter that StartDate, EndDate and
		/// GetDataParameters read.
		/// </summary>
		public override IRibbonControl DateRangeFilterView
		{
			get { return DateRangeFilter; }
		}

		private ReportDateRangeFilter _DateRangeFilter;

		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_DateRangeFilter == null)
				{
					// The filter is built once, on first access, so parameter changes made
					// afterwards do not re-seed it.
					var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
					var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

					_DateRangeFilter = new ReportDateRangeFilter(this);
					_DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
				}

				return _DateRangeFilter;
			}
		}

		/// <summary>
		/// Reading StartDate or EndDate creates the date range filter if it does not exist yet.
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
			get
			{
				return DateRangeFilter.To;
			}
		}

		/// <summary>
		/// FROMDATE and TODATE are always written. The other three keys are refreshed only if they
		/// are already present, so this method never adds them, and it returns the model's own
		/// DataParameters collection.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", DateRangeFilter.From);
			SetReportParameter("TODATE", DateRangeFilter.To);

			if (DataParameters.ContainsKey("PAYFREQUENCY"))
			{
				SetReportParameter("PAYFREQUENCY", FilterPropertyProvider.FrequencyType);
			}

			if (DataParameters.ContainsKey("PROCESSEDSTATUS"))
			{
				SetReportParameter("PROCESSEDSTATUS", FilterPropertyProvider.Status);
			}

			if(DataParameters.ContainsKey("EMPLOYEES"))
			{
				SetReportParameter("EMPLOYEES", FilterPropertyProvider.EmployeesFilter);
			}

			return DataParameters;
		}

		/// <summary>
		/// Cached so that GetDataModels can cast it back to the ribbon view type and read its pay
		/// frequency combo.
		/// </summary>
		private IRibbonControl _primaryFilterView;

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new OtherTimeBillingReportsUnprocessedActivitySlipsFilterRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

		public override ReportFilterProperties<RFActivityLogBaseDataModel> BaseFilterProperties
		{
			get
			{
				return FilterPropertyProvider;
			}
		}

		private UnprocessedFilterProperties _filterPropertiesView;

		/// <summary>
		/// A single instance, created on first use, holds the employee, frequency, status and card
		/// filter state for this report.
		/// </summary>
		public UnprocessedFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_filterPropertiesView == null)
				{
					_filterPropertiesView = new UnprocessedFilterProperties();
				}

				return _filterPropertiesView;
			}
		}

		private UnprocessedActivitySlipsAdditionalFilters _additionalFilters;

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_additionalFilters == null)
				{
					_additionalFilters = new UnprocessedActivitySlipsAdditionalFilters(this);
				}

				return _additionalFilters;
			}
		}

		public override ReportDataViewProperties<RFActivityLogBaseDataModel> BaseDataViewProperties
		{
			get
			{
				return DataPropertyProvider;
			}
		}

		private UnprocessedActivitySlipsDataViewProperties _dataViewProperties;

		public UnprocessedActivitySlipsDataViewProperties DataPropertyProvider
		{
			get
			{
				if (_dataViewProperties == null)
				{
					_dataViewProperties = new UnprocessedActivitySlipsDataViewProperties();
				}

				return _dataViewProperties;
			}
		}

		/// <summary>
		/// When the user has sorted, employee name is inserted first unless it is already used. For
		/// example, a sort by Date becomes Name then Date. With no sort at all, the default sorting
		/// applies.
		/// </summary>
		protected override void OnSorting()
		{
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != "EmployeeDetails.Name"))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmployeeDetails.Name", System.ComponentModel.ListSortDirection.Ascending));
				}
			}
			else
			{
				DefaultSortingWhenNoSorting();
			}
		}

		/// <summary>
		/// Default order: employee name, then date, then slip id, all ascending.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection() { new SortDescription("EmployeeDetails.Name", System.ComponentModel.ListSortDirection.Ascending), new SortDescription("Date", System.ComponentModel.ListSortDirection.Ascending), new SortDescription("SlipID", System.ComponentModel.ListSortDirection.Ascending) };
		}

		#endregion

		#region Printing Keys

		public const string PRINT_CARD_TOTALS = "PrintCardTotals";

		#endregion
	}

	/// <summary>
	/// Holds the filter selections and turns them into a predicate over activity log models.
	/// </summary>
	[Serializable]
	public class UnprocessedFilterProperties : ReportFilterProperties<RFActivityLogBaseDataModel>
	{
		private CardSummaryCardFilterGroup _cardFilterGroup;

		public UnprocessedFilterProperties()
		{
			// These are the same starting values that ResetFilters restores. ResetFilters also
			// clears the card group in place.
			EmployeesFilter = null;
			FrequencyType = PayFrequency.All;
			Status = ProcessedStatus.All;
		}

		public override void ResetFilters()
		{
			EmployeesFilter = null;
			FrequencyType = PayFrequency.All;
			Status = ProcessedStatus.All;
			CardFilterGroup.Reset();
		}

		protected override System.Linq.Expressions.Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
		{
			// Starts from an always-true predicate and ANDs in each active condition, so with
			// nothing set every row passes.
			var predicate = PredicateBuilder.True<RFActivityLogBaseDataModel>();

			if (EmployeesFilter != null)
			{
				// A null EmployeesFilter means all employees, but an empty non-null sequence
				// matches no rows. The lambda reads the property when it is evaluated, not when it
				// is built.
				predicate = predicate.And(t => EmployeesFilter.Contains(t.GroupEmpID));
			}

			if (Status != ProcessedStatus.All)
			{
				// Processed maps to a Selected value of "YES", and any other status that is not
				// All maps to "NO".
				var isSelected = (Status == ProcessedStatus.Processed) ? "YES" : "NO";
				predicate = predicate.And(t => t.ActivityLogDetails.Selected == isSelected);
			}

			// A null or empty description leaves that custom list unrestricted. Each of the three
			// lists is compared with the matching employee field.
			if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
			{
				predicate = predicate.And(t => t.EmployeeDetails.CustomListNo1 == CardFilterGroup.CustomListDesc1);
			}

			if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
			{
				predicate = predicate.And(t => t.EmployeeDetails.CustomListNo2 == CardFilterGroup.CustomListDesc2);
			}

			if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
			{
				predicate = predicate.And(t => t.EmployeeDetails.CustomListNo3 == CardFilterGroup.CustomListDesc3);
			}

			return predicate;
		}

		public override bool HasFilters
		{
			// The employee filter counts as active only if it holds at least one id; otherwise the
			// base class decides.
			get { return (EmployeesFilter != null && EmployeesFilter.Count() > 0) || base.HasFilters; }
		}

		[ReportFilterProperty(ReportFilterType.Global)]
		public PayFrequency FrequencyType { get; set; }

		[ReportFilterProperty(ReportFilterType.Global)]
		public ProcessedStatus Status { get; set; }

		[ReportFilterProperty(ReportFilterType.Global)]
		public IEnumerable<int> EmployeesFilter { get; set; }

		[ReportFilterProperty(ReportFilterType.View)]
		public CardSummaryCardFilterGroup CardFilterGroup
		{
			get
			{
				if (_cardFilterGroup == null)
				{
					_cardFilterGroup = new CardSummaryCardFilterGroup();
				}

				return _cardFilterGroup;
			}
		}
	}


	/// <summary>
	/// Backs the additional filters window, whose committed values feed the shared card filter
	/// group.
	/// </summary>
	public class UnprocessedActivitySlipsAdditionalFilters: AdditionalFiltersWindowViewModelBase<OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel, OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView>
	{
		public UnprocessedActivitySlipsAdditionalFilters(OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel dvm) : base(dvm)
		{
		}

		/// <summary>
		/// Re-exposes the base DataViewModel so that members such as FilterPropertyProvider can be
		/// reached on it.
		/// </summary>
		protected OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel DataViewModel
		{
			get { return base.DataViewModel; }
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var list = new ResultCommittingList();
			// The target is the group owned by the report's FilterPropertyProvider, so committed
			// values reach BuildFilters directly.
			var filterGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;

			// Binds each custom list description to its view mapping key, from list 1 to list 3.
			list.Set(filterGroup, obj => obj.CustomListDesc1, OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView.MappingKeys.CustomList1);
			list.Set(filterGroup, obj => obj.CustomListDesc2, OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView.MappingKeys.CustomList2);
			list.Set(filterGroup, obj => obj.CustomListDesc3, OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView.MappingKeys.CustomList3);

			return list;
		}
	}

	/// <summary>
	/// Neither the serialization constructor nor GetObjectData reads or writes any values of its
	/// own.
	/// </summary>
	[Serializable]
	public class UnprocessedActivitySlipsDataViewProperties : BaseTimeBillingDataViewProperties,
		ISerializable
	{
		public UnprocessedActivitySlipsDataViewProperties() : base()
		{

		}

		public UnprocessedActivitySlipsDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
		{
		}

		void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
		{
		}
	}
}
