#region Usings

// Default
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;


#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter provider for item purchase reports. Its constructor wraps parts of the base's
    /// FilterProperties in an item filter group and a purchase filter group, so all three share one
    /// filter properties object that is later passed to the data factory.
    /// </summary>
    [Serializable]
    public class ItemPurchaseFilterProperties<DM> : BaseItemPurchasesFilterProperties<DM, RfItemPurchasesFilterProperties>, IItemPurchaseFilterProperties
        where DM : RFItemPurchasesSummaryDataModel
    {  
        #region Members
        /// <summary>
        /// Readonly and set once in the constructor around FilterProperties.ItemFilterGroup.
        /// </summary>
        private readonly ItemFilterGroup _itemFilterGroup;
        private ItemPurchaseFilterGroup<DM> _purchaseFilterGroup;

        #endregion Members

        #region Constructor

        /// <summary>
        /// FilterProperties must already exist once base() returns, because both groups are built
        /// from it here.
        /// </summary>
        public ItemPurchaseFilterProperties():base()
        {
            _itemFilterGroup = new ItemFilterGroup(this.FilterProperties.ItemFilterGroup);
            _purchaseFilterGroup = new ItemPurchaseFilterGroup<DM>(this.FilterProperties);
        }

        #endregion Constructor
        #region Methods

        /// <summary>
        /// Clears the item IDs through ItemFilters, then resets both groups. The base ResetFilters
        /// is not called.
        /// </summary>
        public override void ResetFilters()
        {
            ItemFilters = null;
            this.ItemFilterGroup.Reset();
            this.PurchaseFilterGroup.Reset();
        }

        #endregion Methods

        #region Properties
        

        /// <summary>
        /// Stores straight into FilterProperties.ItemIds, so no copy is kept on this object.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ItemFilters
        {
            get
            {
                return this.FilterProperties.ItemIds;
            }
            set
            {
                this.FilterProperties.ItemIds = value;
            }
        }
       

        [ReportFilterProperty(ReportFilterType.Additional)]
        public ItemFilterGroup ItemFilterGroup
        {
            get
            {
                return _itemFilterGroup;
            }
        }

        /// <summary>
        /// The constructor already creates this group. The null check only recreates it, around the
        /// same FilterProperties, if the field is ever null.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public override BaseItemPurchasesFilterGroup<DM, RfItemPurchasesFilterProperties> PurchaseFilterGroup
        {
            get
            {
                if (_purchaseFilterGroup == null)
                    _purchaseFilterGroup = new ItemPurchaseFilterGroup<DM>(this.FilterProperties);
                return _purchaseFilterGroup;
            }
        }

        /// <summary>
        /// Combines the item and purchase filters. ItemFilters counts only when it is non-empty,
        /// whereas the group's collections count when they are merely non-null. For example,
        /// ItemFilters empty and CustomListDesc2 = "A" gives true.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                bool result = ItemFilters != null && ItemFilters.Any();
                result |= !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1);
                result |= !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2);
                result |= !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3);
                result |= this.PurchaseFilterGroup.HasFilters;

                return result;
            }
        }

        #endregion Properties
    }
}
