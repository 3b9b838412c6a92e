/*
 * Configures the additional filters window of the categories general ledger detail report.
 * DefineResultCommittingList pairs each property of the report's filter group with the mapping key
 * of the control that edits it: the ID range, the amount range, memo or payee, the session date
 * range, and the card, job, currency and user selection windows.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.Utilities.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesGeneralLedgerDetailAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CategoriesGeneralLedgerDetailDataViewModel, CategoriesGeneralLedgerDetailAdditionalFiltersView>
    {
        public CategoriesGeneralLedgerDetailAdditionalFiltersViewModel(CategoriesGeneralLedgerDetailDataViewModel dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // Every pair refers to this one filter group object, which is held by the data view
            // model's FilterPropertyProvider.
            var fltrObj = this.DataViewModel.FilterPropertyProvider.CategoriesGeneralLedgerDetailFilterGroup;

            // The from and to keys come from the shared range filters, while memo or payee uses
            // the key defined on this report's own additional filters view.
            list.Set(fltrObj, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            list.Set(fltrObj, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);

            list.Set(fltrObj, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set(fltrObj, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);

            list.Set(fltrObj, obj => obj.Memo_PayeeFilter, CategoriesGeneralLedgerDetailAdditionalFiltersView.MappingKeys.MemoPayee);

            list.Set(fltrObj, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set(fltrObj, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);

            list.Set(fltrObj, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            list.Set(fltrObj, obj => obj.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            list.Set(fltrObj, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            list.Set(fltrObj, obj => obj.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);

            return list;
        }
    }
}
