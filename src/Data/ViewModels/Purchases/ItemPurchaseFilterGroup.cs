#region Usings

// Default
using System;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Item purchase filter group built around an RfItemPurchasesFilterProperties instance. It adds
    /// no members of its own. The constructor hands the given properties object straight to the
    /// base.
    /// </summary>
    [Serializable]
    public class ItemPurchaseFilterGroup<DM> : BaseItemPurchasesFilterGroup<DM, RfItemPurchasesFilterProperties> where DM : class, IRFDataModel
    {

        #region Constructor
        public ItemPurchaseFilterGroup(RfItemPurchasesFilterProperties filterProperties)
            : base(filterProperties)
        {
            
        }
        #endregion Constructor
    }
}
