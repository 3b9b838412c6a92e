/*
 * Holds the per-report display option for item purchase reports, a grand-total switch that starts
 * off and returns to off when filters are reset.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public abstract class BaseItemPurchasesDataViewProperties<DM>
        : ReportDataViewProperties<DM> where DM : class, IRFDataModel
    {

        #region CTORs

        protected BaseItemPurchasesDataViewProperties() { }

        #endregion

        #region Methods

        /// <summary>
        /// Resetting restores only ShowGrandTotal; no other display state is touched here.
        /// </summary>
        public override void ResetFilters()
        {
            ShowGrandTotal = false;
        }

        #endregion

        #region Bindable properties



        /// <summary>
        /// Defaults to false, the same value ResetFilters restores.
        /// </summary>
        private bool _showGrandTotal;
        public bool ShowGrandTotal
        {
            get { return _showGrandTotal; }
            set
            {
                // The setter returns early when the value is unchanged, so repeated assignments
                // leave the field as is.
                if (_showGrandTotal == value)
                {
                    return;
                }
                _showGrandTotal = value;
            }
        }


        #endregion
    }
}
