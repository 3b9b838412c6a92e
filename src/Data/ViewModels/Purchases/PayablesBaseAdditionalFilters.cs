/*
 * Defines the result-committing list for the additional filters window of payables reports. The
 * list links properties of the data view model's shared card filter group to mapping keys. The
 * generic parameter only limits which payables data model the owning data view model carries. The
 * window itself adds no state or behaviour of its own.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class PayablesBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<PayablesBaseDataViewModel<DM>, PayablesBaseAdditionalFilterView>
        where DM : RFPayablesBaseDataModel
    {

        #region Constructors

        public PayablesBaseAdditionalFilters(PayablesBaseDataViewModel<DM> dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Each Set pairs a card filter group property with a key. The three custom-list
            // descriptions use this view's own mapping keys, while the currency filters use the
            // key of the common currency selection window.
            var list = new ResultCommittingList();
            Cards.CardSummaryCardFilterGroup cardFilters = DataViewModel.FilterPropertyProvider.CardFilterGroup;

            list.Set(cardFilters, g => g.CustomListDesc1, PayablesBaseAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(cardFilters, g => g.CustomListDesc2, PayablesBaseAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(cardFilters, g => g.CustomListDesc3, PayablesBaseAdditionalFilterView.MappingKeys.CustomList3);

            list.Set(cardFilters, g => g.CurrencyFilters, FilterViews.Common.CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }

        #endregion

        #region Properties
        #endregion

        #region Methods
        #endregion
    }
}
