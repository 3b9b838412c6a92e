/*
 * Supplies the rows for the cash-basis GST summary. The base class's data hook is answered by
 * asking the factory for the cash summary list, using the from and to dates, the P13 setting and
 * the tax code filters held in FilterProperties. The date range filter comes from the base class,
 * but its restriction list is swapped for one holding only InARBASession.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class GstSummaryCashDataViewModel : GstSummaryBaseDataViewModel
    {
        public GstSummaryCashDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            var demo = this.PresumeReportIsSampling;
        }

        protected override IEnumerable<RFGstSummaryDataModel> GetGstSummaryDataModel()
        {
            IEnumerable<RFGstSummaryDataModel> resultCollection;
            resultCollection = RFDataViewModelFactory.GetGstSummaryCashList(
                FilterProperties.DatedFrom,
                FilterProperties.DatedTo,
                FilterProperties.P13,
                FilterProperties.TaxCodeFilters);

            return resultCollection;
        }

        protected override ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                var dateRangeFilter = base.DateRangeFilter;
                // Each read assigns a new list to whatever object the base returned, so any
                // restrictions that object carried are discarded in favour of this single entry.
                dateRangeFilter.DateRestrictions = new List<DateRestrictionType>()
                {
                    DateRestrictionType.InARBASession
                };
                return dateRangeFilter;
            }
        }
    }
}
