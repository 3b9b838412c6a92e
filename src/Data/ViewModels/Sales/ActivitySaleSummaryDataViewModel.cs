/*
 * Supplies a sale report that totals quantity and amount for each activity and customer pair over
 * a date range and status. Rows are loaded from the factory using report parameters, with missing
 * dates defaulting to the current month up to today. After each regeneration of the collection
 * view, one row per pair is made visible and carries the pair's totals, while the other rows are
 * hidden. Sorting always keeps the activity identifier present, and the filter views and property
 * objects are created lazily and reused. The additional-filters class extends the base committing
 * list with a salesperson selection.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Activity sale summary report view model that adds per-pair totals and visibility on top of
    /// the base sale view model.
    /// </summary>
    public class ActivitySaleSummaryDataViewModel : BaseSaleDataViewModel<RFActivitySaleSummaryDataModel>
    {

        #region Fields

        private ActivitySaleFilterRibbonView _primaryFilterView = null;
        private ActivitySaleSummaryAdditionalFilters _AdditionalFiltersView;
        private ActivitySaleFilterProperties<RFActivitySaleSummaryDataModel> _filterPropertyProvider;
        private ActivitySaleSummaryDataViewProperties _dataViewProperties;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ActivitySaleSummaryDataViewModel class.
        /// </summary>
        /// <param name="saleParams"> A collection of parameters that define the data to be loaded.</param>
        public ActivitySaleSummaryDataViewModel(RFDataParameterCollection saleParams) : base(null, saleParams)
        {
        }

        #endregion

        #region DataViewModelBase Overrides

        /// <summary>
        /// Gets a collection of data models that are then used to populate the primary collection that is displayed 
        /// on the report.
        /// </summary>
        /// <param name="dataParameters">The ready data parameters that define the view model's data to be loaded.</param>
        /// <returns>A collection of data models.</returns>
        protected override ObservableCollection<RFActivitySaleSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null collection, or one missing any of the three keys, is replaced as a whole by
            // GetDataParameters.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }

            // Defaults run from the first day of the current month to today as given by
            // TodayForClient; on the 18th that is the 1st to the 18th.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // Status is read without a default value.
            var status = GetReportParameter<SaleReportStatus>("STATUS");

            var viewModels = RFDataViewModelFactory.GetActivitySaleSummaryViewModels(fromDate, toDate, status);

            return new ObservableCollection<RFActivitySaleSummaryDataModel>(viewModels);
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // An activity sort is added at the front only if the user has none; e.g. a user
                // sort on Customer.CardName descending becomes Activity.Identifier asc,
                // Customer.CardName desc, while an existing activity sort keeps its own direction.
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Activity.Identifier"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Activity.Identifier", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }

        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                           new SortDescription("Activity.Identifier", ListSortDirection.Ascending),
                           new SortDescription("Customer.CardName", ListSortDirection.Ascending)
                       };
        }

        #endregion

        #region IReportDataViewModel Overrides

        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new ActivitySaleFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ActivitySaleSummaryAdditionalFilters(this)); }
        }

        public override BaseSaleFilterProperties<RFActivitySaleSummaryDataModel> FilterPropertyProvider
        {
            // Unlike the filter views, this object is created without a reference to the view
            // model.
            get { return _filterPropertyProvider ?? (_filterPropertyProvider = new ActivitySaleFilterProperties<RFActivitySaleSummaryDataModel>()); }
        }

        public override BaseSaleDataViewProperties<RFActivitySaleSummaryDataModel> DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new ActivitySaleSummaryDataViewProperties()); }
        }


        protected override void OnDataCollectionRegenerated()
        {
            // The base regeneration runs first so the totals are computed over the newly built
            // view.
            base.OnDataCollectionRegenerated();

            GroupAndSumUpModel(DataCollectionView);
        }

        /// <summary>
        /// Groups rows by ActivityId and CustomerId and sums Quantity and Amount per group; the
        /// Cast throws if any element is not an RFActivitySaleSummaryDataModel.
        /// </summary>
        private void GroupAndSumUpModel(System.Collections.IEnumerable models)
        {
            IEnumerable<RFActivitySaleSummaryDataModel> activitySaleSummaryDataModels = models.Cast<RFActivitySaleSummaryDataModel>();

            var groupingSum = activitySaleSummaryDataModels.GroupBy(m => new { m.ActivityId, m.CustomerId }
                    , m => new { m.Quantity, m.Amount }
                    , (Key, grouping) => new
                    {
                        ActivityId = Key.ActivityId,
                        CustomerId = Key.CustomerId,
                        TotalQuantity = grouping.Sum(g => g.Quantity),
                        TotalSaleAmt = grouping.Sum(g => g.Amount)
                    }).ToList();

            // Walks the rows in the order models yields them; e.g. A/C1 qty 2 amt 10, A/C1 qty 3
            // amt 5 and B/C1 qty 1 amt 4 give a visible first row with 5 and 15, a hidden second
            // row and a visible third row with 1 and 4.
            foreach (RFActivitySaleSummaryDataModel model in models)
            {
                model.IsVisible = false;
                // Group keys are unique, so at most one entry matches and SingleOrDefault does not
                // throw.
                var groupingItem = groupingSum.SingleOrDefault(g => g.ActivityId == model.ActivityId && g.CustomerId == model.CustomerId);
                if (groupingItem != null)
                {
                    model.IsVisible = true;
                    model.TotalOfQuantity = groupingItem.TotalQuantity;
                    model.TotalOfAmount = groupingItem.TotalSaleAmt;
                    // Removing the used group makes later rows of the same pair find nothing, so
                    // they stay hidden.
                    groupingSum.Remove(groupingItem);
                }
            }
        }


        #endregion
    }

    #region DataViewProperties

    /// <summary>
    /// Adds no members; it gives the base data view properties a concrete serializable type for
    /// this report.
    /// </summary>
    [Serializable]
    public class ActivitySaleSummaryDataViewProperties : BaseSaleDataViewProperties<RFActivitySaleSummaryDataModel>
    {
    }
    #endregion

    #region Additional Filters
    public class ActivitySaleSummaryAdditionalFilters : BaseSaleAdditionalFilters<ActivitySaleSummaryDataViewModel, RFActivitySaleSummaryDataModel>
    {
        public ActivitySaleSummaryAdditionalFilters(ActivitySaleSummaryDataViewModel dvm) : base(dvm)
        {
        }

        protected override FilterViews.Base.ResultCommittingList DefineResultCommittingList()
        {
            // Starts from the base sale committing list, so the base mappings stay in place.
            var resultCommittingList = base.DefineResultCommittingList();

            // The cast throws InvalidCastException if SaleFilterGroup is any other type than the
            // activity sale filter group.
            var saleFilterGroup = (ActivitySaleFilterGroup<RFActivitySaleSummaryDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;

            // The employee selection window's result is committed into SalesPersonFilters.
            resultCommittingList.Set(saleFilterGroup, obj => obj.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            return resultCommittingList;
        }
    }

    #endregion
}
