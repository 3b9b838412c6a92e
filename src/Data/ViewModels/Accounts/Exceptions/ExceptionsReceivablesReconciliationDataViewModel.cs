/*
 * Loads receivables reconciliation exception rows as of a date, for a chosen period-13 option.
 * When either key is missing, GetDataModels gets ASOFDATE from the date filter and 13OPTION from
 * the ribbon view into the report parameters. It reads them back, defaulting to today and
 * AllPeriods, and calls the data factory. From the returned rows it sets two flags:
 * Has13PeriodTransaction, and ShowTotals on the data view properties. Sorting falls back to the
 * default order whenever the view has no sort. The filter properties, filter views and data view
 * properties are each built on first access and then reused.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;
using VALNEVIK.Huxley.RF.API.Core.Models;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
	public class ExceptionsReceivablesReconciliationDataViewModel : ReportDataViewModel<RFExceptionsReceivablesReconciliationDataModel>
	{
		public const string INCLUDE_TOTALS = "IncludeTotals";

		public ExceptionsReceivablesReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			bool test = this.PresumeReportIsSampling;
		}

		protected override ObservableCollection<RFExceptionsReceivablesReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || (!(dataParameters.ContainsKey("ASOFDATE"))
				|| (!dataParameters.ContainsKey("13OPTION"))))
			{
				dataParameters = this.GetDataParameters();
			}

			var AsOf = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());
			// With no 13OPTION parameter, every period is included.
			var SelectedPeriod13Option = GetReportParameter<Period13Options>("13OPTION", Period13Options.AllPeriods);

			var receivablesCollection =
				RFDataViewModelFactory.GetExceptionsReceivablesReconciliationViewModels(AsOf, SelectedPeriod13Option);

			var receivablesResult = new ObservableCollection<RFExceptionsReceivablesReconciliationDataModel>
				(new List<RFExceptionsReceivablesReconciliationDataModel>(receivablesCollection));

			// True when any row has IsP13FlagOn set; false for an empty result.
			this.Has13PeriodTransaction = receivablesResult.Any(a => a.IsP13FlagOn);

            // Totals show only when no row has Id 0. For example, rows with Ids 5 and 7 give true,
            // any row with Id 0 gives false, and an empty result gives true. The flag must be set
            // here because the view reads it after loading.
            this.DataViewProperties.ShowTotals = !receivablesResult.Any(a => a.Id == 0);

			return receivablesResult;
		}

		#region Filter Properties

		public override ReportFilterProperties<RFExceptionsReceivablesReconciliationDataModel> BaseFilterProperties
		{
			get { return FilterPropertyProvider; }
		}

		private ExceptionsReceivablesReconciliationFilterProperties _receivablesFilterProperties;

		public ExceptionsReceivablesReconciliationFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_receivablesFilterProperties == null)
				{
					_receivablesFilterProperties = new ExceptionsReceivablesReconciliationFilterProperties();
					// Starts at AllPeriods, the same value ResetFilters sets, so HasFilters is
					// false until the option changes.
					_receivablesFilterProperties.SelectedPeriod13Option = Period13Options.AllPeriods;
				}

				return _receivablesFilterProperties;
			}
		}

		#endregion Filter Properties

		public override SortDescriptionCollection GetDefaultSorting()
		{
            // Rows are grouped by the year of occurrence, then by the period-13 flag, then ordered
            // by date, source type and id number, all ascending.
            return new SortDescriptionCollection()
            {
                new SortDescription("DateOccurredInYear", ListSortDirection.Ascending),
                new SortDescription("Is13Period", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("SourceType", ListSortDirection.Ascending),
                new SortDescription("IdNumber", ListSortDirection.Ascending)
            };
		}

		protected override void OnSorting()
		{
			// A sort the user chose is kept; the default order is applied only when the view has
			// no sort descriptions.
			if (this.DataCollectionView.SortDescriptions.Count == 0)
			{
				this.DefaultSortingWhenNoSorting();
			}
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get { return this.ReconciliationFilterRibbonView; }
		}

		ExceptionsReceivablesReconciliationFilterRibbonView _ExceptionsReceivablesReconciliationFilterRibbonView;

		ExceptionsReceivablesReconciliationFilterRibbonView ReconciliationFilterRibbonView
		{
			get
			{
				if (_ExceptionsReceivablesReconciliationFilterRibbonView == null)
				{
					_ExceptionsReceivablesReconciliationFilterRibbonView = new ExceptionsReceivablesReconciliationFilterRibbonView(this);
				}
				return _ExceptionsReceivablesReconciliationFilterRibbonView;
			}
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
			// The option is read from the ribbon view, not from FilterPropertyProvider, so the two
			// can hold different values.
			SetReportParameter("13OPTION", this.ReconciliationFilterRibbonView.SelectedPeriod13Option);
			return DataParameters;
		}

        public bool Has13PeriodTransaction { get; private set; }

        public VALNEVIK.Huxley.API.Enums.Period13Options P13Option
        {
            get
            {
                return this.ReconciliationFilterRibbonView.SelectedPeriod13Option;
            }
        }

        public DateTime? AsOfDate
        {
            get
            {
                // DateRangeFilterView always returns DateFilter, so this cast gets a
                // ReportAsOfDateFilter.
                return (this.DateRangeFilterView as ReportAsOfDateFilter).AsOfDate;
            }
        }

		#region View Properties

		public override IRibbonControl DateRangeFilterView
		{
			get { return DateFilter; }
		}

		ReportAsOfDateFilter _DateFilter;

		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				if (_DateFilter == null)
				{
					_DateFilter = new ReportAsOfDateFilter(this);
					// The first date shown is any existing ASOFDATE parameter, otherwise today for
					// the client.
					_DateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), this.PresumeReportIsSampling);
					_DateFilter.SetDatePickerLabel("Receivables as of: ");

				}
				return _DateFilter;
			}
		}

		public override ReportDataViewProperties<RFExceptionsReceivablesReconciliationDataModel> BaseDataViewProperties
		{
			get { return this.DataViewProperties; }
		}

		private ExceptionsReceivablesReconciliationDataViewProperties _reportDataViewProperties;

		public ExceptionsReceivablesReconciliationDataViewProperties DataViewProperties
		{
			get
			{
				if (_reportDataViewProperties == null)
				{
					_reportDataViewProperties = new ExceptionsReceivablesReconciliationDataViewProperties();
				}
				return _reportDataViewProperties;
			}
		}

		#endregion View Properties
	}

	[Serializable]
	public class ExceptionsReceivablesReconciliationFilterProperties : ReportFilterProperties<RFExceptionsReceivablesReconciliationDataModel>
	{
		public override void ResetFilters()
		{
			this.SelectedPeriod13Option = Period13Options.AllPeriods;
		}

		public override bool HasFilters
		{
			get
			{
				// Any option other than AllPeriods counts as an active filter.
				return !(this.SelectedPeriod13Option == Period13Options.AllPeriods);
			}
		}

		protected override Expression<Func<RFExceptionsReceivablesReconciliationDataModel, bool>> BuildFilters()
		{
			// The predicate accepts every row; the period-13 option filters only through the
			// factory call.
			return PredicateBuilder.True<RFExceptionsReceivablesReconciliationDataModel>();
		}

		[ReportFilterProperty(ReportFilterType.Id)]
		public Period13Options SelectedPeriod13Option { get; set; }
	}

	[Serializable]
	public class ExceptionsReceivablesReconciliationDataViewProperties : ReportDataViewProperties<RFExceptionsReceivablesReconciliationDataModel>
	{
		private bool _showTotals;

		public bool ShowTotals
		{
			get { return _showTotals; }
			// Assigns only when the value differs; setting the same value does nothing.
			set { if (_showTotals != value) { _showTotals = value;  } }
		}
	}
}
