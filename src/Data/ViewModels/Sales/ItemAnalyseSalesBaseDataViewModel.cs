/*
 * Shared base for item sales analysis reports. It owns a fiscal date range filter whose From and
 * To become StartDate and EndDate, and it writes them back into the report's own parameter
 * collection as FROMDATE and TODATE. Subclasses supply the filter property provider, which this
 * class exposes as BaseFilterProperties and resets together with the base filters. Rows sort by
 * item number, ascending, by default.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public abstract class ItemAnalyseSalesBaseDataViewModel<TDataModel> :
		ReportDataViewModel<TDataModel>, IItemAnalyseSalesDataViewModel
		where TDataModel : RFItemAnalyseSalesBaseDataModel
	{
		#region Constructors

		public ItemAnalyseSalesBaseDataViewModel(IRFServiceContext context,
			RFDataParameterCollection dataParameters) : base(context, dataParameters)
		{
			if (this.PresumeReportIsSampling) return;
		}
		#endregion

		#region Methods

		public override RFDataParameterCollection GetDataParameters()
		{
			// Writes into the collection held by the view model and returns that same object, so
			// callers share it and see later updates.
			this.SetReportParameter("FROMDATE", this.StartDate);
			this.SetReportParameter("TODATE", this.EndDate);

			return this.DataParameters;
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection
			{
				new SortDescription("ItemSummary.ItemNumber", ListSortDirection.Ascending)
			};
		}

		#endregion

		#region Properties

		public override IRibbonControl DateRangeFilterView => this.DateFilter;

		public ReportFiscalDateRangeFilter DateFilter
		{
			get
			{
				// Built once. Saved FROMDATE and TODATE values are used when present; otherwise
				// the range runs from the first day of the current month to today.
				if (this._dateFilter == null)
				{
					var fromDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
					var toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
					IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>
					{
						 DateRestrictionType.DifferentFinancialYears,
						 DateRestrictionType.LastSevenFinancialYearDates,
						DateRestrictionType.FromStartOfYearToDate
					};

					this._dateFilter = new ReportFiscalDateRangeFilter(this, true)
					{
						DateRestrictions = dateRestrictions,
						IsSevenFinacialYearEnabled = true
                    };

					// The starting dates and the sampling flag are applied after construction,
					// once the restrictions and the seven-year flag are already set.
					this._dateFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling, false);
					this._dateFilter.OverridedFinacialYearText = "Analyse Sales for:";
				}
				return this._dateFilter;
			}
		}
		ReportFiscalDateRangeFilter _dateFilter;

		public override void ResetFilters()
		{
			// Clears the subclass's item filter settings first, then lets the base class reset its
			// own state.
			this.FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		public DateTime StartDate => this.DateFilter.From;
	    public DateTime EndDate => this.DateFilter.To;
	    public FinancialYearTypes FiscalYearType => this.DateFilter.SelectedFinancialYearType;

	    /// <summary>
	    /// The as cast gives null when the provider does not derive from
	    /// ReportFilterProperties&lt;TDataModel&gt;.
	    /// </summary>
	    public override ReportFilterProperties<TDataModel> BaseFilterProperties
		    => this.FilterPropertyProvider as ReportFilterProperties<TDataModel>;

        public abstract IItemAnalyseSalesBaseFilterProperties FilterPropertyProvider { get; }
		#endregion

		public string GetCustomListTitle(int customListIndex)
		{
			// Same lookup as the customer view model, but with first argument 1.
			return RFDataViewModelFactory.GetCustomLabel(1, customListIndex).ListName;
		}

		public string GetCustomFieldTitle(int fieldIndex)
		{
			return RFDataViewModelFactory.GetCustomFieldLabel(1, fieldIndex);
		}
	}
}
