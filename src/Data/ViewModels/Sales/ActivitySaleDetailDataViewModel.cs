/*
 * Supplies the activity sale detail report. It loads rows for a date range and status, narrowed by
 * activity, sales person, shipping method, referral source and category filters, and keeps them
 * grouped by activity when sorted. The filter property provider is the shared state: the
 * additional-filters view commits sales person selections into it, and GetDataModels reads them
 * back from it. Each view and property object is created on first access and reused afterwards.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ActivitySaleDetailDataViewModel : BaseSaleDataViewModel<RFActivitySaleDetailDataModel>
    {
        ActivitySaleFilterRibbonView _primaryFilterView;
        ActivitySaleDetailAdditionalFilters _AdditionalFiltersView;
        private ActivitySaleFilterProperties<RFActivitySaleDetailDataModel> _filterPropertyProvider;
        private ActivitySaleDetailDataViewProperties _dataViewProperties;

        /// <summary>
        /// Key under which ActivitySaleDetailDataViewProperties serializes and restores its
        /// PrintCardTotals flag.
        /// </summary>
        public const string PRINT_CARD_TOTALS = "PrintCardTotals";

        public ActivitySaleDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams)
        {
        }

        protected override ObservableCollection<RFActivitySaleDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // dataParameters is replaced by GetDataParameters() when it is null or lacks any of
            // FROMDATE, TODATE or STATUS; the values below are read through GetReportParameter.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }
            // Missing dates default to the first day of the client's current month through today,
            // e.g. on the 17th the range runs from the 1st to the 17th.
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<SaleReportStatus>("STATUS");
            // Both casts rely on FilterPropertyProvider being the ActivitySaleFilterProperties
            // created below, whose group is an ActivitySaleFilterGroup.
            var activityFilters = ((ActivitySaleFilterProperties<RFActivitySaleDetailDataModel>)this.FilterPropertyProvider).ActivityFilters;
            // read from filter group
            var salesPersonFilters = ((ActivitySaleFilterGroup<RFActivitySaleDetailDataModel>)FilterPropertyProvider.SaleFilterGroup).SalesPersonFilters;

            var shippingMethodFilters = FilterPropertyProvider.SaleFilterGroup.ShippingMethodFilters;

            var referralSourceFilters = FilterPropertyProvider.SaleFilterGroup.ReferralSourceFilters;

            var categoryFilters = FilterPropertyProvider.SaleFilterGroup.CategoryFilters;


            return
             new ObservableCollection<RFActivitySaleDetailDataModel>(RFDataViewModelFactory.GetActivitySaleDetailViewModels(fromDate, toDate, status, activityFilters, salesPersonFilters, referralSourceFilters, categoryFilters, shippingMethodFilters));
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // Activity.Identifier is made the leading sort key whenever the user has sorted
                // but not by activity. For example, a sort on DateOccurred descending becomes
                // Activity.Identifier ascending, then DateOccurred descending. An existing
                // activity sort, in any position or direction, is left as is.
                var haveSort = DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Activity.Identifier");
                if (!haveSort)
                {
                    DataCollectionView.SortDescriptions.Insert(0, new System.ComponentModel.SortDescription("Activity.Identifier", System.ComponentModel.ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Activity comes first, then customer card name, date and event id, all ascending, so
        /// activity stays the outer grouping, as OnSorting also enforces.
        /// </summary>
        public override System.ComponentModel.SortDescriptionCollection GetDefaultSorting()
        {
            return new System.ComponentModel.SortDescriptionCollection()
                       {
                           new System.ComponentModel.SortDescription("Activity.Identifier", System.ComponentModel.ListSortDirection.Ascending),
                           new System.ComponentModel.SortDescription("Customer.CardName", System.ComponentModel.ListSortDirection.Ascending),
                           new System.ComponentModel.SortDescription("DateOccurred", System.ComponentModel.ListSortDirection.Ascending),
                           new System.ComponentModel.SortDescription("EventId", System.ComponentModel.ListSortDirection.Ascending)
                       };
        }

        
        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Created on first access with this view model and cached, so later gets return
                // the same view.
                return this._primaryFilterView ?? (_primaryFilterView = new ActivitySaleFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The additional-filters view casts this view model's filter group, so
                // FilterPropertyProvider must stay the activity type.
                return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ActivitySaleDetailAdditionalFilters(this));
            }
        }

        public override BaseSaleFilterProperties<RFActivitySaleDetailDataModel> FilterPropertyProvider
        {
            get
            {
                return this._filterPropertyProvider ?? (this._filterPropertyProvider = new ActivitySaleFilterProperties<RFActivitySaleDetailDataModel>());
            }
        }

        public override BaseSaleDataViewProperties<RFActivitySaleDetailDataModel> DataViewProperties
        {
            get
            {
                return this._dataViewProperties ?? (this._dataViewProperties = new ActivitySaleDetailDataViewProperties());
            }
        }
    }
}
