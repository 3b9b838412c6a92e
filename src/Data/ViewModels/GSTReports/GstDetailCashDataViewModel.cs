/*
 * Supplies cash-basis GST detail rows, taken from the factory's cash list for the filter's date
 * range, period-13 option and tax code filters. It also limits the report's date range so that no
 * future date can be chosen.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstDetailCashDataViewModel : GstDetailBaseDataViewModel
	{
		public GstDetailCashDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
      // ReSharper disable once UnusedVariable
			var sampling = PresumeReportIsSampling;
		}

		protected override IEnumerable<RFGstDetailDataModel> GetGstDetailDataModel()
		{
      return RFDataViewModelFactory.GetGstDetailCashList(FilterProperties.DatedFrom, FilterProperties.DatedTo, FilterProperties.P13, FilterProperties.TaxCodeFilters);
		}

		protected override ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				// The base filter is changed and returned, and the new list replaces any date
				// restrictions the base had set.
				var result = base.DateRangeFilter;
				result.DateRestrictions = new List<DateRestrictionType>() { DateRestrictionType.NoFuture };
				return result;
			}
		}
	}
}
