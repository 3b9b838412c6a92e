/*
 * Supplies the additional-filters window for the categories general ledger summary report with a
 * list that ties fields of the report's filter group to filter mapping keys. The data view model
 * owns the filter properties, and this class reaches the filter group through it. As a result, the
 * window and the data load work on one group instance. DefineResultCommittingList builds a new
 * list on each call.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesGeneralLedgerSummaryAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CategoriesGeneralLedgerSummaryDataViewModel, CategoriesGeneralLedgerSummaryAdditionalFiltersView>
    {
        public CategoriesGeneralLedgerSummaryAdditionalFiltersViewModel(CategoriesGeneralLedgerSummaryDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Each Set call pairs a filter group property, picked by a lambda, with a key defined by a
        /// filter view class. The second type argument must match that property's type, such as
        /// decimal? for the amount range. Ten properties are mapped here.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList mapping = new ResultCommittingList();
            
            // FilterPropertyProvider creates the filter properties on first use, and their group
            // getter does the same. So filter is never null here, and it is the same object
            // GetDataModels later reads.
            var filter = DataViewModel.FilterPropertyProvider.CategoriesGeneralLedgerSummaryFilterGroup;

            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, string>(filter, f => f.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, string>(filter, f => f.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, decimal?>(filter, f => f.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, decimal?>(filter, f => f.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // The memo/payee key comes from this report's own additional filters view, while the
            // other keys come from shared range and selection filter classes.
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, string>(filter, f => f.Memo_PayeeFilter, CategoriesGeneralLedgerSummaryAdditionalFiltersView.MappingKeys.MemoPayee);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, DateTime?>(filter, f => f.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, DateTime?>(filter, f => f.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, IEnumerable<int>>(filter, f => f.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, IEnumerable<int>>(filter, f => f.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            mapping.Set<CategoriesGeneralLedgerSummaryFilterGroup, IEnumerable<int>>(filter, f => f.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
                        
            return mapping;
        }
    }
}
