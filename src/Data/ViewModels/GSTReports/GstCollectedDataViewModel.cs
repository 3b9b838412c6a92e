/*
 * Supplies GST adjustment rows with IsSale set to true, fetched for the filter's DatedFrom to
 * DatedTo range and its P13 value.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstCollectedDataViewModel : GstAdjustmentBaseDataViewModel
	{
		public GstCollectedDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			IsSale = true;
			var presumeReportIsSampling = PresumeReportIsSampling;
		}
	
		/// <summary>
		/// The final argument is true and matches IsSale from the constructor. GstPaidDataViewModel
		/// passes false in the same place.
		/// </summary>
		protected override IEnumerable<RFGstAdjustmentDataModel> GetGstAdjustmentDataModel()
		{
			return RFDataViewModelFactory.GetGstAdjustmentList(FilterProperties.DatedFrom, 
			    FilterProperties.DatedTo, FilterProperties.P13, true);
		}
	}
}
