#region Usings

// Default
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Presentation.API.Common.Dialogs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.UI.API.Resources;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Provides additional filters for generating a item purchase summary report
    /// </summary>
    public class ItemPurchaseSummaryAdditionalFilters : BaseItemPurchasesAdditionalFilters<ItemPurchaseSummaryDataViewModel, RFItemPurchasesSummaryDataModel, RfItemPurchasesFilterProperties>
    {
        #region Properties

        #region Constructor
        
        /// <summary>
        /// Passes the view model to the base, which sets up the filter window.
        /// </summary>
        public ItemPurchaseSummaryAdditionalFilters(ItemPurchaseSummaryDataViewModel dvm) : base(dvm)
        {

        }

        #endregion Constructor

        /// <summary>
        /// Starts from the base mapping list and adds the three custom list description filters of
        /// the item filter group.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList list = base.DefineResultCommittingList();
            // The cast requires the provider to be
            // ItemPurchaseFilterProperties<RFItemPurchasesSummaryDataModel>, which is what
            // ItemPurchaseSummaryDataViewModel creates. Any other provider type throws
            // InvalidCastException here.
            var filterGroup = ((ItemPurchaseFilterProperties<RFItemPurchasesSummaryDataModel>)this.DataViewModel.FilterPropertyProvider).ItemFilterGroup;

            list.Set(filterGroup, obj => obj.CustomListDesc1, PurchaseAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(filterGroup, obj => obj.CustomListDesc2, PurchaseAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(filterGroup, obj => obj.CustomListDesc3, PurchaseAdditionalFilterView.MappingKeys.CustomList3);
            
            return list;
        }


        #endregion Properties
    }
}
