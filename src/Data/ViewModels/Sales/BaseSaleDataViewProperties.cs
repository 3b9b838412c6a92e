/*
 * Holds the grand-total and footer-total display switches for sale reports. Their defaults are
 * grand total off and footer total hidden, and ResetFilters restores those same values.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public abstract class BaseSaleDataViewProperties<DM> : ReportDataViewProperties<DM>
        where DM : class, IRFSalesBaseDataModel
    {
        #region Filtering Properties
        /// <summary>
        /// The initial value true matches what ResetFilters assigns, so a new instance and a reset
        /// one start alike.
        /// </summary>
        private bool _hideFooterTotal = true;
        private bool _showGrandTotal;

        public override void ResetFilters()
        {
            ShowGrandTotal = false;
            HideFooterTotal = true;
        }

        public bool ShowGrandTotal
        {
            get => _showGrandTotal;
            set
            {
                // The comparison only skips writing an equal value. No change notification is
                // raised either way.
                if (_showGrandTotal != value)
                    _showGrandTotal = value;
            }
        }

        public bool HideFooterTotal
        {
            get => _hideFooterTotal;
            set
            {
                if (_hideFooterTotal != value)
                    _hideFooterTotal = value;
            }
        }
        #endregion
    }
}
