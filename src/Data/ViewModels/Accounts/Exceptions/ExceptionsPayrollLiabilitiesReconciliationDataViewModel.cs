/*
 * Loads payroll liabilities reconciliation rows as of one date for a report, with an as-of date
 * filter and a ribbon filter view that supplies the period-13 option. GetDataModels writes the
 * filter's date into the "ASOFDATE" report parameter when the incoming parameters lack it, then
 * reads it back, defaulting to today for the client. It takes the period-13 option straight from
 * the ribbon view, calls the data factory with both values, and records whether any returned line
 * is an adjustment. Both filter views are built on first access and then reused.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
	public class ExceptionsPayrollLiabilitiesReconciliationDataViewModel : ReportDataViewModel<RFExceptionsPayrollLiabilitiesReconciliationDataModel>
	{
		/// <summary>
		/// Backing field for DateFilter; stays null until DateFilter is first read.
		/// </summary>
		ReportAsOfDateFilter _DateFilter;

		private IRibbonControl _primaryFilterView;

		/// <summary>
		/// Recomputed on each GetDataModels call: true when at least one returned line has
		/// IsAdjustment set, false when none does or the result is empty.
		/// </summary>
		public bool IsAdjustmentTransactions { get; private set; }

		public ExceptionsPayrollLiabilitiesReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
		  : base(context, reportParameters)
		{
			bool test = this.PresumeReportIsSampling;
		}

		protected override ObservableCollection<RFExceptionsPayrollLiabilitiesReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// With no parameters, or none holding the date, GetDataParameters copies the date
			// filter's value into the report parameters so the read below picks it up.
			if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
			{
				dataParameters = GetDataParameters();
			}
			var asOf = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());
			// The period-13 option comes from the ribbon view, not from the report parameters, so
			// the cast needs PrimaryFiltersRibbonView to be this filter view type.
			var selectedPeriod13Option = ((ExceptionsPayrollLiabilitiesReconciliationFilterRibbonView)this.PrimaryFiltersRibbonView).Period13Option;

			var liabilitiesCollection = RFDataViewModelFactory
					.GetExceptionsPayrollLiabilitiesReconciliationDataModel(asOf, selectedPeriod13Option);

			IsAdjustmentTransactions = liabilitiesCollection.Where(l => l.IsAdjustment).Select(line => line).Any();
			
			return new ObservableCollection<RFExceptionsPayrollLiabilitiesReconciliationDataModel>
					(liabilitiesCollection);
		}

		public string PeriodString
		{
			// Needs the date filter to hold a date, because reading Value on an empty AsOf throws
			// InvalidOperationException.
			get { return string.Format("As of {0}", Formatter.Instance.ShortDate(this.AsOf.Value)); }
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);
			return DataParameters;
		}

		public override IRibbonControl DateRangeFilterView
		{
			get { return DateFilter; }
		}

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
				}
				return _DateFilter;
			}
		}

		public DateTime? AsOf
		{
			get { return ((ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate; }
		}

        public VALNEVIK.Huxley.API.Enums.Period13Options P13Option{
            get 
            {
                ExceptionsPayrollLiabilitiesReconciliationFilterRibbonView filter = this.PrimaryFiltersRibbonView as ExceptionsPayrollLiabilitiesReconciliationFilterRibbonView;
                return filter.Period13Option;
            }
        }
		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new ExceptionsPayrollLiabilitiesReconciliationFilterRibbonView(this);
				}

				return _primaryFilterView;

			}
		}
	}
}
