/*
 * Copies the values entered in the sales register detail additional-filters window into the
 * report's filter groups. The constructor passes the data view model to the base class.
 * DefineResultCommittingList builds a list of entries, and each entry pairs a target filter group,
 * a selector for one property of that group, and the mapping key of the view field that supplies
 * its value. Card custom-list descriptions go to the card filter group. ID, amount, selection,
 * promised-date, customer PO, memo and currency fields go to the sale filter group.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesRegisterDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<SalesRegisterDetailDataViewModel, SalesRegisterDetailAdditionalFilterView>
    {
        public SalesRegisterDetailAdditionalFilters(SalesRegisterDetailDataViewModel dvm) : base(dvm) { }

        /// <summary>
        /// Gives the base property back under the concrete view-model type. It reads
        /// base.DataViewModel so the getter does not call itself.
        /// </summary>
        protected SalesRegisterDetailDataViewModel DataViewModel => base.DataViewModel;

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();

            var cardsFilters = DataViewModel.FilterPropertyProvider.CardFilterGroup;
            // Each Set entry ties a group property, picked by the lambda, to the view value stored
            // under the given key.
            committingList.Set(cardsFilters, a => a.CustomListDesc1, SalesRegisterDetailAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(cardsFilters, a => a.CustomListDesc2, SalesRegisterDetailAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(cardsFilters, a => a.CustomListDesc3, SalesRegisterDetailAdditionalFilterView.MappingKeys.CustomList3);

            var salesFilters = DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            // The range and selection keys are defined on shared filter or window types, not on
            // this view. Only the custom-list, customer PO and memo keys come from
            // SalesRegisterDetailAdditionalFilterView.
            committingList.Set(salesFilters, a => a.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            committingList.Set(salesFilters, a => a.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            committingList.Set(salesFilters, a => a.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            committingList.Set(salesFilters, a => a.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            committingList.Set(salesFilters, a => a.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            committingList.Set(salesFilters, a => a.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            committingList.Set(salesFilters, a => a.ReferralSourceFilters, ReferralSourceSelectionWindow.MappingKeys.ReferralSourceIds);
            committingList.Set(salesFilters, a => a.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            // The promised-date bounds use the generic DateRangeFilter keys.
            committingList.Set(salesFilters, a => a.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            committingList.Set(salesFilters, a => a.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The view's customer PO fields fill the ReferenceForCard bounds.
            committingList.Set(salesFilters, a => a.ReferenceForCardFromFilter, SalesRegisterDetailAdditionalFilterView.MappingKeys.CustomerPOFrom);
            committingList.Set(salesFilters, a => a.ReferenceForCardToFilter, SalesRegisterDetailAdditionalFilterView.MappingKeys.CustomerPOTo);
            committingList.Set(salesFilters, a => a.Memo, SalesRegisterDetailAdditionalFilterView.MappingKeys.Memo);
            committingList.Set(salesFilters, a => a.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            
            return committingList;
        }
    }
}
