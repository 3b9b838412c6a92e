/*
 * Holds the option to show report amounts rounded to whole dollars, which the view model passes as
 * the RoundToWholeDollar parameter.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobsProfitAndLossReportDataViewProperties : ReportDataViewProperties<RFJobProfitAndLossDataModel>
    {
        public override void ResetFilters()
        {
            RoundToWholeDollar = false;
        }

        public bool RoundToWholeDollar { get; set; }

        /// <summary>
        /// The rounding option counts as the only active setting.
        /// </summary>
        public override bool HasFilters => RoundToWholeDollar;
    }
}
