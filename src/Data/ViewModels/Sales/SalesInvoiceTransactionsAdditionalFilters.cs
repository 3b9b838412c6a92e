/*
 * Connects the sales invoice transactions additional-filters window to the report's sale filter
 * group. The constructor passes the data view model to the base class. DefineResultCommittingList
 * then pairs each advanced-filter property on that view model's
 * FilterPropertyProvider.SaleFilterGroup with the mapping key of the control or selection window
 * that supplies its value. It returns that list for the base class to use.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
    using RFSalesInvoiceTransactionsDataModel = VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFSalesInvoiceTransactionsDataModel;

    public class SalesInvoiceTransactionsAdditionalFilters : AdditionalFiltersWindowViewModelBase<SalesInvoiceTransactionsDataViewModel, SalesInvoiceTransactionsAdditionalFilterView>
    {
        public SalesInvoiceTransactionsAdditionalFilters(SalesInvoiceTransactionsDataViewModel dvm)
            : base(dvm)
        {
        }

        /// <summary>
        /// Exposes base.DataViewModel as the concrete SalesInvoiceTransactionsDataViewModel type,
        /// so FilterPropertyProvider can be reached without a cast.
        /// </summary>
        protected SalesInvoiceTransactionsDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel;
            }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList commitChangesList = new ResultCommittingList();
            // The filter group is fetched once, and every entry below targets this same instance.
            SalesInvoiceTransactionsFilterGroup saleFilter = this.DataViewModel.FilterPropertyProvider.SaleFilterGroup;

            // Each range uses a pair of distinct shared keys, IDFrom/IDTo, AmountFrom/AmountTo and
            // DateFrom/DateTo, so its two bounds never overwrite each other.
            commitChangesList.Set(saleFilter, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            commitChangesList.Set(saleFilter, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
            commitChangesList.Set(saleFilter, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            commitChangesList.Set(saleFilter, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
            // The promised-date bounds reuse the generic DateRangeFilter keys rather than keys of
            // their own.
            commitChangesList.Set(saleFilter, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            commitChangesList.Set(saleFilter, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);
            // The view's CustomerPO keys feed the ReferenceForCard properties, which BuildFilters
            // in SalesInvoiceTransactionsFilterProperties compares against each row's
            // CustomerPONo.
            commitChangesList.Set(saleFilter, obj => obj.ReferenceForCardFromFilter, SalesInvoiceTransactionsAdditionalFilterView.MappingKeys.CustomerPOFrom);
            commitChangesList.Set(saleFilter, obj => obj.ReferenceForCardToFilter, SalesInvoiceTransactionsAdditionalFilterView.MappingKeys.CustomerPOTo);
            commitChangesList.Set(saleFilter, obj => obj.Memo, SalesInvoiceTransactionsAdditionalFilterView.MappingKeys.Memo);
            // The selection windows supply id lists. Each list committed here becomes a Contains
            // test in BuildFilters, where null means no filter and an empty list keeps no rows.
            commitChangesList.Set(saleFilter, obj => obj.EmployeeFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            commitChangesList.Set(saleFilter, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            commitChangesList.Set(saleFilter, obj => obj.ReferralSourceFilters, ReferralSourceSelectionWindow.MappingKeys.ReferralSourceIds);
            commitChangesList.Set(saleFilter, obj => obj.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            commitChangesList.Set(saleFilter, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return commitChangesList;
        }
    }
}
