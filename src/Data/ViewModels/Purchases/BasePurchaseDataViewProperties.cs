#region Usings

// Default
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Serializable base for the display options of purchase reports, as opposed to their data
    /// filters.
    /// </summary>
    [Serializable]
    public abstract class BasePurchaseDataViewProperties<DM> : ReportDataViewProperties<DM> where DM : class, IRFPurchasesBaseDataModel
    {
        #region Members

        private bool _showGrandTotal;

        #endregion Members

        #region Properties

        /// <summary>
        /// The setter writes the field only when the value differs, and it raises no change
        /// notification.
        /// </summary>
        public bool ShowGrandTotal
        {
            get { return _showGrandTotal; }
            set
            {
                if (_showGrandTotal != value)
                {
                    _showGrandTotal = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears only ShowGrandTotal and does not call the base ResetFilters.
        /// </summary>
        public override void ResetFilters()
        {
            ShowGrandTotal = false;
        }

        #endregion
    }
}
