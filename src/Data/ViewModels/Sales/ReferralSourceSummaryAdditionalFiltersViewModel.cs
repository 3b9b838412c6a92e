/*
 * Links the referral source summary report's additional-filters window to its filter group. Each
 * committing-list entry pairs a ReferralSourceSummaryFilterGroup property with a control's mapping
 * key, so committed results land in that property. The ID, amount, promised-date and customer-PO
 * ranges each map a from key and a to key. Employee, shipping-method, category and currency
 * choices use their selection windows' keys.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using Resources = VALNEVIK.Huxley.RF.Resources.Sales;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ReferralSourceSummaryAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<ReferralSourceSummaryDataViewModel, ReferralSourceSummaryAdditionalFilterView>
    {
        #region Constructor

        public ReferralSourceSummaryAdditionalFiltersViewModel(ReferralSourceSummaryDataViewModel dvm) :
            base(dvm) { }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the base view model unchanged, giving this class direct access to it under the
        /// concrete report type.
        /// </summary>
        protected ReferralSourceSummaryDataViewModel DataViewModel { get { return base.DataViewModel; } }

        #endregion

        #region Overrides

        protected override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base.ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList committingList = new ResultCommittingList();

            // The group is fetched once, so every entry below binds to the same instance.
            var myRSSFG = this.DataViewModel.FilterPropertyProvider.ReferralSourceSummaryFilterGroup;

            committingList.Set(myRSSFG, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            committingList.Set(myRSSFG, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            committingList.Set(myRSSFG, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            committingList.Set(myRSSFG, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // The promised-date bounds reuse the generic date-range control's keys.
            committingList.Set(myRSSFG, obj => obj.PromisedFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            committingList.Set(myRSSFG, obj => obj.PromisedToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The ReferenceForCard bounds are fed from this view's customer PO keys.
            committingList.Set(myRSSFG, obj => obj.ReferenceForCardFromFilter, ReferralSourceSummaryAdditionalFilterView.MappingKeys.CustomerPOFrom);
            committingList.Set(myRSSFG, obj => obj.ReferenceForCardToFilter, ReferralSourceSummaryAdditionalFilterView.MappingKeys.CustomerPOTo);
            committingList.Set(myRSSFG, obj => obj.EmployeeFilter, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            committingList.Set(myRSSFG, obj => obj.ShipViaFilter, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            committingList.Set(myRSSFG, obj => obj.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            committingList.Set(myRSSFG, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return committingList;        }

        #endregion
    }
}
