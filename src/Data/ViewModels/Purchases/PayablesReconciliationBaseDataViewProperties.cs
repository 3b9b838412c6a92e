/*
 * Holds the footer-total display option for payables reconciliation reports, which starts hidden
 * and returns to hidden when filters are reset.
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
    public abstract class PayablesReconciliationBaseDataViewProperties<DM>
        : ReportDataViewProperties<DM> where DM : class, IRFDataModel
    {
        #region CTORs

        protected PayablesReconciliationBaseDataViewProperties() { }

        #endregion

        #region Methods

        /// <summary>
        /// Resetting sets HideFooterTotal back to true, its initial value, so the footer total is
        /// hidden again after a reset.
        /// </summary>
        public override void ResetFilters()
        {
            HideFooterTotal = true;
        }

        #endregion

        #region Bindable properties

        /// <summary>
        /// Starts true, so a new instance hides the footer total until it is set to false.
        /// </summary>
        private bool _hideFooterTotal = true;
        public bool HideFooterTotal
        {
            get { return _hideFooterTotal; }
            set
            {
                // The setter returns early when the value is unchanged, so repeated assignments
                // leave the field as is.
                if (_hideFooterTotal == value)
                {
                    return;
                }
                _hideFooterTotal = value;
            }
        }


        #endregion
    }
}
