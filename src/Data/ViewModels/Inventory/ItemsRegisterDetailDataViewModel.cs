/*
 * Builds the items register detail report from a date range and an optional list of item ids.
 * GetItemRegisterDetailDataModels copies the stored FROMDATE, TODATE and SELECTEDITEMS parameters
 * into FilterPropertyProvider.FilterProperties, lets an ItemIdFilters entry in the passed
 * parameters override the item list, and hands those properties to the data factory.
 * GetDataParameters writes the date range and the item list back into the report parameters. The
 * ribbon, additional filter, pre-filter and date range views are each created lazily on first use
 * and reused after that.
 */
using VALNEVIK.Huxley.RF.API.Core.Enum;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ItemsRegisterDetailDataViewModel : ReportDataViewModel<RFItemsRegisterDetailDataModel>, IItemsRegisterDetailDataViewModel
    {
        #region Members

        private IRibbonControl _primaryFilterView;
        private ItemsRegisterDetailAdditionalFilters _additionalFiltersView;
        private IReportPreFiltersView _preFilters;
        private ItemsRegisterDetailFilterProperties _itemsRegisterDetailFilterProperties;
        private ReportDateRangeFilter _dateRangeFilter;
        #endregion


        #region Contructor
        public ItemsRegisterDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams) : base(context, accountParams)
        {
            var isSampling = PresumeReportIsSampling; // Only to prime the pump on the property
        }
        #endregion

        protected override ObservableCollection<RFItemsRegisterDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return GetItemRegisterDetailDataModels(dataParameters);
        }

        internal ObservableCollection<RFItemsRegisterDetailDataModel> GetItemRegisterDetailDataModels(RFDataParameterCollection dataParameters)
        {
            // Defaults run from the first day of the current month to today, both in client time:
            // on the 15th the range covers the 1st to the 15th.
            FilterPropertyProvider.FilterProperties.DateFrom = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            FilterPropertyProvider.FilterProperties.DateTo = GetReportParameter("TODATE", DateUtility.TodayForClient());
            FilterPropertyProvider.ItemsFilters = GetReportParameter<IEnumerable<int>>("SELECTEDITEMS");

            // Checked after SELECTEDITEMS has been read, so an explicit ItemIdFilters entry takes
            // priority over the stored selection; if the entry is not an IEnumerable<int>, the as
            // cast leaves the item filter null.
            if (dataParameters.ContainsKey("ItemIdFilters"))
            {
                FilterPropertyProvider.ItemsFilters = dataParameters["ItemIdFilters"] as IEnumerable<int>;
            }

            // The data factory receives the whole FilterProperties object, which carries the dates
            // and item ids set above.
            return new ObservableCollection<RFItemsRegisterDetailDataModel>(RFDataViewModelFactory.GetItemsRegisterDetailViewModels(FilterPropertyProvider.FilterProperties));
        }

        #region Overrides


        public override RFDataParameterCollection GetDataParameters()
        {
            // Writes the date filter's range and the current item selection, so a later
            // GetItemRegisterDetailDataModels call reads the same values back.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("SELECTEDITEMS", FilterPropertyProvider.ItemsFilters);
            return DataParameters;
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // Keeps ItemNumber as the leading sort without adding it twice: a user sort on a
                // date column becomes ItemNumber followed by that column, while a sort already
                // starting with ItemNumber stays as it is.
                if (DataCollectionView.SortDescriptions[0].PropertyName != "ItemNumber")
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ItemNumber", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
        public override IRibbonControl PrimaryFiltersRibbonView { get { return _primaryFilterView ?? (_primaryFilterView = new ItemsRegisterDetailFilterRibbonView(this)); } }
        public override IReportAdditionalFiltersView AdditionalFiltersView { get { return _additionalFiltersView ?? (_additionalFiltersView = new ItemsRegisterDetailAdditionalFilters(this)); } }
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get { return _preFilters ?? (_preFilters = new ReportDateRangeWithItemCombo(this)); }
        }

        public override void ResetFilters()
        {
            // Clears the item list and custom list values before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }
        public override ReportFilterProperties<RFItemsRegisterDetailDataModel> BaseFilterProperties { get { return FilterPropertyProvider; } }
        public ItemsRegisterDetailFilterProperties FilterPropertyProvider { get { return _itemsRegisterDetailFilterProperties ?? (_itemsRegisterDetailFilterProperties = new ItemsRegisterDetailFilterProperties()); } }

        #endregion

        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once on first use; it allows only a custom date range, and its starting
                // bounds come from the stored FROMDATE and TODATE values with the same defaults
                // used when loading data.
                if (_dateRangeFilter == null)
                {
                    var defaultFrom = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var defaultTo = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    var dateRestrictions = new List<DateRestrictionType> { DateRestrictionType.CustomDateRange };
                    _dateRangeFilter = new ReportDateRangeFilter(this) { DateRestrictions = dateRestrictions };
                    _dateRangeFilter.InitialiseDateRanges(defaultFrom, defaultTo, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        /// <summary>
        /// Both bounds pass straight through to the date range filter, so reading either one builds
        /// that filter if it does not exist yet.
        /// </summary>
        public DateTime? StartDate => DateRangeFilter.From;
        public DateTime? EndDate => DateRangeFilter.To;
    }
}
