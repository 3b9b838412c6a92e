/*
 * Supplies GST adjustment rows with IsSale set to false, fetched for the filter's DatedFrom to
 * DatedTo range and its P13 value.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class GstPaidDataViewModel : GstAdjustmentBaseDataViewModel
    {
        public GstPaidDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            IsSale = false;

            var presumeReportIsSampling = PresumeReportIsSampling;
        }

        /// <summary>
        /// The final argument is false and matches IsSale from the constructor.
        /// GstCollectedDataViewModel passes true in the same place.
        /// </summary>
        protected override IEnumerable<RFGstAdjustmentDataModel> GetGstAdjustmentDataModel()
        {
            return RFDataViewModelFactory.GetGstAdjustmentList(FilterProperties.DatedFrom, 
                FilterProperties.DatedTo, FilterProperties.P13, false);
        }
    }
}
