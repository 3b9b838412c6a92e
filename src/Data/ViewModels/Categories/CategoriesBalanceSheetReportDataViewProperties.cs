/*
 * Carries the balance sheet's single display option, rounding to whole dollars. Resetting turns it
 * off, and HasFilters is true exactly when it is on.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesBalanceSheetReportDataViewProperties : ReportDataViewProperties<RFCategoriesBalanceSheetDataModel>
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
        
        #region Filter Properties
        
        public bool RoundToWholeDollar { get; set; }

        #endregion
    }
}
