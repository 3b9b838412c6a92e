/*
 * Supplies the open item receipts register report: it loads receipts for a date range through
 * RFDataViewModelFactory, defines default sorting, and lazily creates its date range filter,
 * ribbon filter view, additional-filters window and filter properties. Dates move through the
 * FROMDATE and TODATE report parameters. Those parameters seed the date range filter when it is
 * first built. GetDataParameters writes the filter's bounds back to them, and GetDataModels reads
 * them. OnSorting keeps supplier name as the leading sort key whenever the user changes sorting.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class PurchaseRegisterOpenItemReceiptsDataViewModel :
        ReportDataViewModel<RFPurchaseRegisterOpenItemReceiptsDataModel>, IPurchaseRegisterOpenItemReceiptsDataViewModel
    {
        private ReportDateRangeFilter _DateRangeFilter;
        private PurchaseRegisterOpenItemReceiptsFilterRibbonView
            _primaryFilterView;

        private PurchaseRegisterOpenItemReceiptsAdditionalFilters
            _AdditionalFiltersView;

        private IPurchaseRegisterOpenItemReceiptsFilterProperties
            _purchaseFilterProperties;

        public PurchaseRegisterOpenItemReceiptsDataViewModel(API.Core.Models.IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFPurchaseRegisterOpenItemReceiptsDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // If either date key is missing, GetDataParameters stores the date range filter's
            // StartDate and EndDate under FROMDATE and TODATE before they are read below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // These defaults apply when a parameter is absent. For example, if the client's today
            // is the 17th, the range runs from the 1st of that month to the 17th.
            var fromDate = GetReportParameter("FROMDATE",
                DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var receipts = RFDataViewModelFactory.GetPurchaseRegisterOpenItemReceiptsViewModels(fromDate, toDate);
            FormatCurrency(receipts);

            return new ObservableCollection<RFPurchaseRegisterOpenItemReceiptsDataModel>(receipts);
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // StartDate and EndDate read DateRangeFilter, so the first call here can create that
            // filter, which seeds itself from these same two parameters before they are
            // overwritten.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The filter is built once and cached, so later changes to FROMDATE or TODATE do
                // not reinitialise it.
                if (_DateRangeFilter != null)
                {
                    return _DateRangeFilter;
                }

                var fromDate = GetReportParameter("FROMDATE",
                    DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                _DateRangeFilter = new ReportDateRangeFilter(this);
                _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                return _DateRangeFilter;
            }
        }

        public override void ResetFilters()
        {
            // Clears the provider's filters before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Both properties go through DateRangeFilter and so create it on first access.
        /// </summary>
        public DateTime? StartDate => DateRangeFilter.From;
        public DateTime? EndDate => DateRangeFilter.To;

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Sorts ascending by supplier name, then item number, date and purchase number. The
            // nested property paths must match members of the data model.
            return new SortDescriptionCollection
            {
                new SortDescription("Supplier.CardName",
                    ListSortDirection.Ascending),
                new SortDescription(
                    "ItemSummary.ItemNumber", ListSortDirection.Ascending),
                new SortDescription("DateOccurred",
                    ListSortDirection.Ascending),
                new SortDescription("PurchaseNo",
                    ListSortDirection.Ascending)
            };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // When the current sort is not the default and does not already start with
                // Supplier.CardName, supplier name is inserted ahead of it. For example, a user
                // sort on DateOccurred becomes CardName then DateOccurred.
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()) &&
                    DataCollectionView.SortDescriptions[0].PropertyName !=
                    "Supplier.CardName")
                {
                    DataCollectionView.SortDescriptions.Insert(0,
                        new SortDescription("Supplier.CardName",
                            ListSortDirection.Ascending));
                }
            }
            else
            {
                // An empty sort list falls back to the default sorting.
                DefaultSortingWhenNoSorting();
            }

            FormatCurrency(DataCollectionView);
        }

        private void FormatCurrency(IEnumerable results)
        {
        }

        #region Filters

        /// <summary>
        /// Created on first access with this view model, then the same instance is returned each
        /// time.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView =
                        new PurchaseRegisterOpenItemReceiptsFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Built lazily like the ribbon view, so one additional-filters window serves this view
        /// model.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView =
                        new PurchaseRegisterOpenItemReceiptsAdditionalFilters(this);
                }

                return _AdditionalFiltersView;
            }
        }

        /// <summary>
        /// The as cast yields null when the provider does not derive from ReportFilterProperties of
        /// this data model.
        /// </summary>
        public override ReportFilterProperties<RFPurchaseRegisterOpenItemReceiptsDataModel>
            BaseFilterProperties => FilterPropertyProvider as
            ReportFilterProperties<RFPurchaseRegisterOpenItemReceiptsDataModel>;

        /// <summary>
        /// Created on first use. ResetFilters and BaseFilterProperties both go through this getter,
        /// so either one can trigger creation.
        /// </summary>
        public IPurchaseRegisterOpenItemReceiptsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_purchaseFilterProperties == null)
                {
                    _purchaseFilterProperties = new
                        PurchaseRegisterOpenItemReceiptsFilterProperties();
                }

                return _purchaseFilterProperties;
            }
        }

        #endregion
    }
}
