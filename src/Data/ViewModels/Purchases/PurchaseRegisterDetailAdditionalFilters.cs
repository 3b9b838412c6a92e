/*
 * Additional-filters window for the purchase register detail report. It links each field of the
 * window's view to a property on one of two filter groups held by the data view model's filter
 * provider. DefineResultCommittingList builds that link table: each Set call pairs a property
 * selector on a group with the mapping key of the view field that supplies it. The type argument
 * of each call must match the property's type, such as string, decimal?, DateTime? or
 * IEnumerable<int>.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Help;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Server.Purchases.Report;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Resources.Reports;
using VALNEVIK.Huxley.RF.Resources.Reports.Absolute;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// The first type argument is the report's data view model, and the second is the view class
    /// shown in the window.
    /// </summary>
    public class PurchaseRegisterDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<PurchaseRegisterDetailDataViewModel, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView>
    {
        public PurchaseRegisterDetailAdditionalFilters(PurchaseRegisterDetailDataViewModel dvm) : base(dvm)
        {
        }

        /// <summary>
        /// Returns the base class's data view model under the concrete purchase register detail
        /// type, so the filter provider's groups can be reached without a cast.
        /// </summary>
        protected PurchaseRegisterDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        /// <summary>
        /// Builds a new list on every call, with one entry for each mapped field and no shared
        /// state between calls.
        /// </summary>
        protected override Data.ViewModels.FilterViews.Base.ResultCommittingList DefineResultCommittingList()
        {

            var list = new Data.ViewModels.FilterViews.Base.ResultCommittingList();
            // The card group receives the three custom list descriptions, and their keys come from
            // this report's own view.
            var cardViewFilterGroup = DataViewModel.FilterPropertyProvider.CardFilterGroup;
            list.Set<CardSummaryCardFilterGroup, string>(cardViewFilterGroup, obj => obj.CustomListDesc1, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.CustomList1);
            list.Set<CardSummaryCardFilterGroup, string>(cardViewFilterGroup, obj => obj.CustomListDesc2, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.CustomList2);
            list.Set<CardSummaryCardFilterGroup, string>(cardViewFilterGroup, obj => obj.CustomListDesc3, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.CustomList3);

            var purchaseFilterGroup = DataViewModel.FilterPropertyProvider.PurchaseFilterGroup;
            // The ID range and amount range use the mapping keys of the shared range controls, so
            // these fields carry the same keys they have in other reports.
            list.Set<PurchasesFilterGroup, string>(purchaseFilterGroup, obj => obj.IDFromFilter, FilterViews.Common.IDRangeFilter.MappingKeys.IDFrom);
            list.Set<PurchasesFilterGroup, string>(purchaseFilterGroup, obj => obj.IDToFilter, FilterViews.Common.IDRangeFilter.MappingKeys.IDTo);
            // The decimal? type lets an empty amount field map to null rather than to zero.
            list.Set<PurchasesFilterGroup, decimal?>(purchaseFilterGroup, obj => obj.AmountFromFilter, FilterViews.Common.AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set<PurchasesFilterGroup, decimal?>(purchaseFilterGroup, obj => obj.AmountToFilter, FilterViews.Common.AmountRangeFilter.MappingKeys.AmountTo);
            // Category, shipping method and currency selections are passed as collections of
            // integer IDs from their selection windows.
            list.Set<PurchasesFilterGroup, IEnumerable<int>>(purchaseFilterGroup, obj => obj.CategoryFilters, FilterViews.Common.CategoriesSelectionWindow.MappingKeys.Categories);
            list.Set<PurchasesFilterGroup, IEnumerable<int>>(purchaseFilterGroup, obj => obj.ShippingMethodFilters, FilterViews.Common.ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            // The promised date bounds reuse the keys of the common date range control and are
            // stored as nullable dates.
            list.Set<PurchasesFilterGroup, DateTime?>(purchaseFilterGroup, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set<PurchasesFilterGroup, DateTime?>(purchaseFilterGroup, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // Supplier invoice number bounds and the memo are plain strings keyed from this
            // report's view.
            list.Set<PurchasesFilterGroup, string>(purchaseFilterGroup, obj => obj.SupplierInvoiceNoFromFilter, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.SupplierInvoiceNoFrom);
            list.Set<PurchasesFilterGroup, string>(purchaseFilterGroup, obj => obj.SupplierInvoiceNoToFilter, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.SupplierInvoiceNoTo);
            list.Set<PurchasesFilterGroup, string >(purchaseFilterGroup, obj => obj.Memo, FilterViews.Purchases.PurchaseRegisterDetailAdditionalFilterView.MappingKeys.Memo);
            list.Set<PurchasesFilterGroup, IEnumerable<int>>(purchaseFilterGroup, obj => obj.CurrencyFilters, FilterViews.Common.CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            return list;
        }
    }
}
