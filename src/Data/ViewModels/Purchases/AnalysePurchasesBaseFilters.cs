/*
 * Holds the currency filter for purchase-analysis reports and copies the additional-filters
 * window's results onto the report's filter groups. The filter group keeps the selected currency
 * ids. The additional-filters view model is built over a data view model and binds the currency
 * selection and three custom-list descriptions to its purchase and card filter groups.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// The Serializable attribute lets formatters that honour it serialize the group together with
    /// its currency selection.
    /// </summary>
    [Serializable]
    public class AnalysePurchasesBaseFilterGroup : ReportEnityFilterGroup<RFAnalysePurchasesBaseDataModel>
    {

        #region Constructor

        public AnalysePurchasesBaseFilterGroup()
        {
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Returns null; this group runs no entity search of its own.
        /// </summary>
        public override IEnumerable<RFAnalysePurchasesBaseDataModel> SearchEntities()
        {
            return null;
        }

        /// <summary>
        /// Also returns null, so no id list comes from this group.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Reset sets the selection to null, not to an empty sequence.
        /// </summary>
        public override void Reset()
        {
            CurrencyFilters = null;
        }
        #endregion
        
        /// <summary>
        /// Tagged as a MultiList report filter property; it holds the selected currency ids.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.MultiList)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }

    public class AnalysePurchasesBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<AnalysePurchasesBaseDataViewModel<DM>, AnalysePurchasesBaseAdditionalFilterView>
        where DM : RFAnalysePurchasesBaseDataModel
    {
        public AnalysePurchasesBaseAdditionalFilters(AnalysePurchasesBaseDataViewModel<DM> dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Pairs each window result key with a filter-group property: currency ids go to the
        /// purchase group, and the three custom-list keys go to CustomListDesc1 to CustomListDesc3
        /// on the card group.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // Both groups are read from the data view model's FilterPropertyProvider each time the
            // list is built.
            var purchaseFilterGroup = this.DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;
            var cardFilterGroup = this.DataViewModel.FilterPropertyProvider.CardFilterGroup;

            list.Set(purchaseFilterGroup, x => x.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            list.Set(cardFilterGroup, x => x.CustomListDesc1, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(cardFilterGroup, x => x.CustomListDesc2, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(cardFilterGroup, x => x.CustomListDesc3, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList3);

            return list;
        }
    }
}
