/*
 * Loads GST detail rows from the accrual list, using the filter's date range, P13 and tax code
 * filters. It also tightens the inherited date range filter so that its only restriction is
 * RangeWithDatesMustBeSet.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstDetailAccrualDataViewModel : GstDetailBaseDataViewModel
	{
		public GstDetailAccrualDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			var presumeReportIsSampling = PresumeReportIsSampling;
		}

		protected override IEnumerable<RFGstDetailDataModel> GetGstDetailDataModel()
		{
			return RFDataViewModelFactory.GetGstDetailAccrualList
				(FilterProperties.DatedFrom, FilterProperties.DatedTo, FilterProperties.P13,
					FilterProperties.TaxCodeFilters);
		}

		/// <summary>
		/// The object returned by the base getter has its DateRestrictions replaced, not added to.
		/// Any restrictions the base set up are dropped, and that same object is returned.
		/// </summary>
		protected override ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				var baseDateRangeFilter = base.DateRangeFilter;
				baseDateRangeFilter.DateRestrictions = new List<DateRestrictionType>
				{
					DateRestrictionType.RangeWithDatesMustBeSet
				};
				return baseDateRangeFilter;
			}
		}
	}
}
