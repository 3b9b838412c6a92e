/*
 * Drives a customer sales report that compares a chosen fiscal period with the same period moved
 * into the current financial year. Dates picked in the fiscal range filter become the selected
 * range, and the this-year range is derived from it by shifting whole years. GetDataParameters
 * packs both ranges under the four key constants, and GetDataModels reads them back to ask the
 * factory for rows. Filter views and the filter property provider are created on first use and
 * kept, so card selections stored on the provider carry over between data loads.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using Microsoft.Windows.Controls.Ribbon;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class CustomerAnalyseSalesFYComparisonDataViewModel :
		AnalyseSalesBaseDataViewModel<RFCustomerAnalyseSalesFYComparisonDataModel>
	{
		#region Constants

		public const string ParamKey_SELECTED_FROMDATE = "SELECTED_FROMDATE";
		public const string ParamKey_SELECTED_TODATE = "SELECTED_TODATE";
		public const string ParamKey_THISYEAR_FROMDATE = "THISYEAR_FROMDATE";
		public const string ParamKey_THISYEAR_TODATE = "THISYEAR_TODATE";

		#endregion

		#region Fields

		private ReportFiscalPeriodRangeFilter _dateFilter;
		private CustomerAnalyseSalesBaseFilterRibbonView _primaryFilterView;
		private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
		private AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesFYComparisonDataModel> _AdditionalFiltersView;
		/// <summary>
		/// Both default to the client's today and only seed DateFilter when it is first built;
		/// changing them afterwards has no effect on a filter that already exists.
		/// </summary>
		DateTime fromDate = DateUtility.TodayForClient();
		DateTime toDate = DateUtility.TodayForClient();
		#endregion

		#region Constructor

		public CustomerAnalyseSalesFYComparisonDataViewModel(IRFServiceContext context,
			RFDataParameterCollection dataParameters) : base(context, dataParameters) 
		{

			// Sampling runs skip reading saved dates, so the filter starts on today's date for
			// both ends.
			if (this.PresumeReportIsSampling) return;

			// Both selected keys must be present; with only one, the defaults stay for both ends
			// rather than mixing a saved date with a default one.
			if (dataParameters != null && dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) && dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
			{
				this.fromDate = this.GetReportParameter<DateTime>(ParamKey_SELECTED_FROMDATE);
				this.toDate = this.GetReportParameter<DateTime>(ParamKey_SELECTED_TODATE);
			}
		}

		#endregion

		#region Methods

		protected override ObservableCollection<RFCustomerAnalyseSalesFYComparisonDataModel> GetDataModels(
			RFDataParameterCollection dataParameters)
		{
			// Read before the date check below, because that check may replace dataParameters with
			// a collection that has no Cards entry. The as cast yields null for a value of any
			// other type, which clears the card filter.
			if (dataParameters != null && dataParameters.ContainsKey("Cards"))
			{
				FilterPropertyProvider.CardFilters = dataParameters["Cards"] as IEnumerable<int>;
			}

			// If any of the four dates is missing, the whole collection is rebuilt from the
			// current filter so the casts below find their keys; each value must still be a boxed
			// DateTime or the cast throws.
			if (dataParameters == null || !dataParameters.ContainsKey(ParamKey_THISYEAR_FROMDATE) ||
			    !dataParameters.ContainsKey(ParamKey_THISYEAR_TODATE) ||
			    !dataParameters.ContainsKey(ParamKey_SELECTED_FROMDATE) ||
			    !dataParameters.ContainsKey(ParamKey_SELECTED_TODATE))
			{
				dataParameters = this.GetDataParameters();
			}

			var thisYearDateFrom =
				(DateTime) dataParameters[ParamKey_THISYEAR_FROMDATE];
			var thisYearDateTo =
				(DateTime) dataParameters[ParamKey_THISYEAR_TODATE];
			var selectedYearDateFrom =
				(DateTime) dataParameters[ParamKey_SELECTED_FROMDATE];
			var selectedYearDateTo =
				(DateTime) dataParameters[ParamKey_SELECTED_TODATE];

			return new ObservableCollection<RFCustomerAnalyseSalesFYComparisonDataModel>(
				RFDataViewModelFactory.GetCustomerAnalyseSalesFYComparisonViewModels(thisYearDateFrom,
					thisYearDateTo, selectedYearDateFrom, selectedYearDateTo));
		}

		/// <summary>
		/// Returns a new collection on each call, holding the derived this-year range and the range
		/// currently shown in DateFilter.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			var param = new RFDataParameterCollection();
			param.Add(ParamKey_THISYEAR_FROMDATE, this.ThisYearStartDate);
			param.Add(ParamKey_THISYEAR_TODATE, this.ThisYearEndDate);
			param.Add(ParamKey_SELECTED_FROMDATE, this.SelectedStartDate);
			param.Add(ParamKey_SELECTED_TODATE, this.SelectedEndDate);
			return param;
		}

		#endregion

		#region Properties

		public override IRibbonControl DateRangeFilterView => this.DateFilter;

		/// <summary>
		/// Created once, on first access, from fromDate and toDate. The restriction list, the
		/// seven-year flag and the override text are all set at the same time.
		/// </summary>
		public ReportFiscalPeriodRangeFilter DateFilter
		{
			get
			{
				return this._dateFilter ??
				       (this._dateFilter = new ReportFiscalPeriodRangeFilter(this, true, false,
					       new DateTime?(fromDate), new DateTime?(toDate), this.PresumeReportIsSampling, true)
				       {
					       DateRestrictions = new List<DateRestrictionType>()
						       {DateRestrictionType.DifferentFinancialYears, DateRestrictionType.LastSevenFinancialYearDates},
					       IsSevenFinacialYearEnabled = true,
					       OverridedFinacialYearText = "This Year vs."
				       });
			}
		}

		/// <summary>
		/// Moves the selected start forward by the gap between the current financial year and the
		/// fiscal year the start falls in. For example, if the current financial year is N and the
		/// start lies in year N-2, yearDiff is 2 and two calendar years are added; a start already
		/// in year N is returned unchanged.
		/// </summary>
		public DateTime ThisYearStartDate
		{
			get
			{
				int yearDiff = RFDataViewModelFactory.CurrentFinancialYear -
				               RFDataViewModelFactory.GetFiscalYear(this.SelectedStartDate);
				return this.SelectedStartDate.AddYears(yearDiff);
			}
		}

		/// <summary>
		/// Computed the same way from the selected end, using the end's own fiscal year, so a range
		/// whose ends lie in different fiscal years shifts each end by a different amount.
		/// </summary>
		public DateTime ThisYearEndDate
		{
			get
			{
				int yearDiff = RFDataViewModelFactory.CurrentFinancialYear -
				               RFDataViewModelFactory.GetFiscalYear(this.SelectedEndDate);
				return this.SelectedEndDate.AddYears(yearDiff);
			}
		}

		public DateTime SelectedStartDate
		{
			get { return this.DateFilter.From; }
		}

		public DateTime SelectedEndDate => this.DateFilter.To;

		public int SelectedFinancialYear => this.DateFilter.SelectedFinancialYear;

		#endregion

		#region Reporting Criteria

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				return this._primaryFilterView ??
				       (this._primaryFilterView = new CustomerAnalyseSalesBaseFilterRibbonView(this));
			}
		}

		/// <summary>
		/// Returns the same instance on every access, so CardFilters set by GetDataModels stay in
		/// place until changed.
		/// </summary>
		public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
		{
			get
			{
				if (this._analyseSaleFilterProperties == null)
				{
					this._analyseSaleFilterProperties = new CustomerAnalyseSalesFYComparisonFilterProperties();
				}
				return this._analyseSaleFilterProperties;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (this._AdditionalFiltersView == null)
				{
					this._AdditionalFiltersView =
						new AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesFYComparisonDataModel>(this);
				}
				return this._AdditionalFiltersView;
			}
		}

		/// <summary>
		/// Passes the fixed first argument 2 to the factory and returns only the ListName of the
		/// label it finds.
		/// </summary>
		public string GetCustomListTitle(int customListIndex)
		{
			return RFDataViewModelFactory.GetCustomLabel(2, customListIndex).ListName;
		}
		public string GetCustomFieldTitle(int fieldIndex)
		{
			return RFDataViewModelFactory.GetCustomFieldLabel(2, fieldIndex);
		}

		#endregion
	}
}
