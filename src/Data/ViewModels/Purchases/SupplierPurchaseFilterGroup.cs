#region Usings

// Default
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Purchase filter group of the supplier purchase detail and summary reports. Besides the
    /// shared purchase ranges it holds the supplier identifier filter set in the additional
    /// filters window.
    /// </summary>
    [Serializable]
    public class SupplierPurchaseFilterGroup<DM> : BasePurchaseFilterGroup<DM> where DM : class, IRFPurchasesBaseDataModel
    {
        #region Constructor

        public SupplierPurchaseFilterGroup()
        {
        }

        #endregion Constructor

        #region Methods

        public override void Reset()
        {
            base.Reset();
            IdentifierFilter = string.Empty;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Identifier letters the supplier must carry. Null or empty means no restriction.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IdentifierFilter { get; set; }

        public override bool HasFilters
        {
            get { return base.HasFilters || !string.IsNullOrEmpty(IdentifierFilter); }
        }

        #endregion Properties
    }
}
