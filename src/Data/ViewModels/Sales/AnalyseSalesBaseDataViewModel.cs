/*
 * Abstract base for sales-analysis report view models over a data model type DM. A lazily built
 * fiscal date-range filter is seeded from the stored FROMDATE/TODATE report parameters, supplies
 * StartDate, EndDate and FiscalYearType, and writes its range back into the parameters in
 * GetDataParameters. Subclasses supply the filter property provider, which also serves as the base
 * filter properties and is reset together with the base filters. CalculateTotalSales gives each
 * model its share of the summed sales, shown both as a view percentage and as a fraction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.ReportDesign.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources.Localization;
using VALNEVIK.Huxley.Report.API.SharedEnums;
using VALNEVIK.Huxley.Utilities;
using ICollectionView = System.ComponentModel.ICollectionView;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public abstract class AnalyseSalesBaseDataViewModel<DM> : ReportDataViewModel<DM>, IAnalyseSalesDataViewModel
		where DM : RFAnalyseSalesBaseDataModel
	{
		

		private ReportFiscalDateRangeFilter _DateFilter;

		public AnalyseSalesBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			bool check = PresumeReportIsSampling;//очень странно! ссылка на внутренюю переменную класса восстанавливает корректную работу последующих вызовов! без нее filterview в части by cards не содержит Карточек
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			// StartDate and EndDate read through DateFilter, so this call builds the filter on
			// first use; the same DataParameters collection is updated in place and returned.
			SetReportParameter(RFReportSettingKeys.FROMDATE, StartDate);
			SetReportParameter(RFReportSettingKeys.TODATE, EndDate);

			return this.DataParameters;
		}

		public override System.ComponentModel.SortDescriptionCollection GetDefaultSorting()
		{	
			// Default sort is card name ascending, addressed through the nested property path on
			// each model.
			return new SortDescriptionCollection
			       	{
			       		new SortDescription("Card.CardName",
			       		                    ListSortDirection.Ascending)
			       	};
		}

		#region public properties



		
		public ReportFiscalDateRangeFilter DateFilter
		{
			get
			{
				// The filter is built once, so changes to FROMDATE/TODATE made later are not
				// picked up by this getter.
				if (_DateFilter == null)
				{
					// When no parameter is stored, the range defaults to the first day of the
					// current month through today, in client time.
					var start = GetReportParameter<DateTime>(RFReportSettingKeys.FROMDATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
					var end = GetReportParameter<DateTime>(RFReportSettingKeys.TODATE, DateUtility.TodayForClient());
					IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
					dateRestrictions.Add(DateRestrictionType.AnalyseSales);
					dateRestrictions.Add(DateRestrictionType.AnalyseSalesLatestDate);
					dateRestrictions.Add(DateRestrictionType.AnalyseSalesEarliestDate);

					_DateFilter = new ReportFiscalDateRangeFilter(this, true) { DateRestrictions = dateRestrictions };
					_DateFilter.IsSevenFinacialYearEnabled = true;
					_DateFilter.InitialiseDateRanges(start, end, PresumeReportIsSampling, false);
					_DateFilter.OverridedFinacialYearText = "Analyse Sales for:";
				}
				return _DateFilter;
			}
		}

		public abstract IAnalyseSalesBaseFilterProperties FilterPropertyProvider { get; }

		public override void ResetFilters()
		{
			// The provider's own filters are cleared first, then the base class resets its
			// filters.
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}
		public DateTime StartDate
		{
			get { return DateFilter.From; }
		}

		public DateTime EndDate
		{
			get { return DateFilter.To; }
		}

		public FinancialYearTypes FiscalYearType
		{
			get { return DateFilter.SelectedFinancialYearType; }
		}

		#endregion

		public override ReportFilterProperties<DM> BaseFilterProperties
		{
			// The `as` cast yields null when the provider is not a ReportFilterProperties<DM>.
			get { return (FilterPropertyProvider as ReportFilterProperties<DM>); }
		}

		#region public functions
		public void CalculateTotalSales(IEnumerable models)
		{
			decimal totalAllSales = 0;
			// The total is summed only with multi-currency off, or with exactly one currency
			// filter selected; otherwise it stays 0 and every PercentTotalSales is 0.
			if (!RFDataViewModelFactory.UseMultiCurrency || (FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null && FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
			{
				// Cast<DM> throws InvalidCastException if any item is not a DM; the foreach below
				// casts the same way.
				totalAllSales = models.Cast<DM>().Sum(a => a.TotalSales);
			}
			foreach (DM model in models)
			{
				model.ViewPercentTotalSales = CalculationUtility.CalcNormalPercentage(model.TotalSales, totalAllSales);
				// Fraction, not percent: sales of 30 and 70 give a total of 100 and values 0.3 and
				// 0.7; the zero check avoids a decimal DivideByZeroException.
				model.PercentTotalSales = totalAllSales == 0 ? 0 : model.TotalSales / totalAllSales;
			}
		}
	
		#endregion
	}
}
