/*
 * Holds the report's round-to-whole-dollar display option; HasFilters is true only while rounding
 * is on, and ResetFilters turns it off.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    using System;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;

    using Base;

    [Serializable]
    public class CategoriesProfitAndLossReportDataViewProperties : ReportDataViewProperties<Entities.RFCategoriesProfitAndLossDataModel>
    {
        public override void ResetFilters()
        {
            this.RoundToWholeDollar = false;
        }

        public override bool HasFilters
        {
            get
            {
                return this.RoundToWholeDollar;
            }
        }

        /// <summary>
        /// Sent as the RoundToWholeDollar report parameter and used when formatting balances.
        /// </summary>
        public bool RoundToWholeDollar { get; set; }
    }
}
