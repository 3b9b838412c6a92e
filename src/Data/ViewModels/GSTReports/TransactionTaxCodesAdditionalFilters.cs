/*
 * Pairs the transaction tax code filter group's properties with the mapping keys of the shared
 * filter view parts for the additional-filters window. The constructor passes the data view model
 * to the base class. DefineResultCommittingList then builds a ResultCommittingList from the group
 * found on that model's FilterProperties.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class TransactionTaxCodesAdditionalFilters : AdditionalFiltersWindowViewModelBase<TransactionTaxCodesDataViewModel, TransactionTaxCodesAdditionalFiltersView>
    {
        public TransactionTaxCodesAdditionalFilters(TransactionTaxCodesDataViewModel dvm)
            : base(dvm)
        {

        }

        /// <summary>
        /// Overrides DataViewModel property with the derived DataViewModel type.
        /// </summary>
        protected TransactionTaxCodesDataViewModel DataViewModel
        {
            get
            {
                // Returns the base property typed as TransactionTaxCodesDataViewModel, so
                // FilterProperties can be reached without a cast.
                return base.DataViewModel;
            }
        }


        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Each Set pairs a property selector on filterGroup with a key, so every entry targets
            // that one group instance.
            var list = new ResultCommittingList();

            ////Yet define the required data binding to view.
            var filterGroup = DataViewModel.FilterProperties.TransTaxCodesFilterGroup;

            // Each ID and amount bound uses the from or to key of its own range filter.
            list.Set(filterGroup, x => x.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            list.Set(filterGroup, x => x.IDToFilter, IDRangeFilter.MappingKeys.IDTo);

            list.Set(filterGroup, x => x.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set(filterGroup, x => x.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);

            list.Set(filterGroup, x => x.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);

            // Session date bounds reuse the generic date-range keys.
            list.Set(filterGroup, x => x.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set(filterGroup, x => x.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);

            // User and currency selections map to id-list keys, matching the IEnumerable<int>
            // properties they fill.
            list.Set(filterGroup, x => x.UserIDFilter, UserSelectionWindow.MappingKeys.UserIDs);
            list.Set(filterGroup, x => x.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }
    }
}
