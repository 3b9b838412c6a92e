/*
 * Builds the item transactions report. It reads the date range, source journal and period option
 * from report parameters, copies any optional ID, amount, memo and item selections from the
 * parameter collection into the filter property provider, then fetches rows through
 * RFDataViewModelFactory. GetDataParameters writes the ribbon's current values back as report
 * parameters, and GetDataModels falls back to that when its collection lacks either date key. The
 * date range filter, both filter views and the filter properties are each created on first access
 * and cached in a field.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
    using VALNEVIK.Huxley.RF.Resources.Resources;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
    using VALNEVIK.Huxley.Report.API.FilterProperties;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Core.Services.Sites;
    public class ItemTransactionsDataViewModel : ReportDataViewModel<RFItemTransactionsDataModel>, IItemTransactionsDataViewModel
    {
        private ReportDateRangeFilter _DateRangeFilter;
        private ItemTransactionsFilterRibbonView _primaryFilterView;
        private ItemTransactionsAdditionalFilters _AdditionalFiltersView;
        private IItemTransactionsFilterProperties _itemFilterProperties;

        public ItemTransactionsDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool presumeReportIsSampling = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFItemTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null collection, or one missing FROMDATE or TODATE, is replaced by
            // GetDataParameters, which stores the ribbon's dates, journal and period through
            // SetReportParameter before they are read below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Without stored values, the range runs from the first of the client's current month
            // to the client's today; for example, a client today of the 17th gives the 1st to the
            // 17th.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // The int result is cast to int?, so journalType always has a value on this path.
            var journalType = (int?)GetReportParameter<int>("SOURCEJOURNAL");
            // PERIOD holds the ribbon's Period13Options, so it is read as that type.
            var p13Option = (int)GetReportParameter<Period13Options>("PERIOD");

            // Each optional key overwrites its provider value only when present; absent keys leave
            // whatever was set earlier.
            if (dataParameters.ContainsKey("IdFromFilter"))
            {
                // The "as" cast turns a non-string value into null, whereas the direct cast for
                // IdToFilter throws InvalidCastException instead.
                FilterPropertyProvider.ItemFilterGroup.IDFromFilter = dataParameters["IdFromFilter"] as string;
            }
            if (dataParameters.ContainsKey("IdToFilter"))
            {
                FilterPropertyProvider.ItemFilterGroup.IDToFilter = (string)dataParameters["IdToFilter"];
            }
            if (dataParameters.ContainsKey("AmountFromFilter"))
            {
                // The (decimal?) unboxing accepts null or a boxed decimal; a boxed int or double
                // throws InvalidCastException.
                FilterPropertyProvider.ItemFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            }
            if (dataParameters.ContainsKey("AmountToFilter"))
            {
                FilterPropertyProvider.ItemFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            }
            if (dataParameters.ContainsKey("MemoPayee"))
            {
                FilterPropertyProvider.ItemFilterGroup.Memo = (string)dataParameters["MemoPayee"];
            }

            if (dataParameters.ContainsKey("ItemID"))
            {
                // Any value that is not an IEnumerable<int> becomes null here, which clears the
                // item selection.
                FilterPropertyProvider.SelectedItems = dataParameters["ItemID"] as IEnumerable<int>;
            }

            // Only the three custom-list descriptions reach the query group. It stays null if the
            // provider has no ItemFilterGroup.
            RfItemFilterGroup itemsFilterGroup = null;
            if (FilterPropertyProvider.ItemFilterGroup != null)
            {
                itemsFilterGroup = new RfItemFilterGroup()
                {
                    CustomListDesc1 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc1,
                    CustomListDesc2 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc2,
                    CustomListDesc3 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc3
                };
            }

            return new ObservableCollection<RFItemTransactionsDataModel>(GetItemTransactionsViewModels(fromDate, toDate, journalType, p13Option, itemsFilterGroup));
        }

        /// <summary>
        /// Virtual, so a derived class can supply rows in place of the factory call.
        /// </summary>
        protected virtual IEnumerable<RFItemTransactionsDataModel> GetItemTransactionsViewModels(
            DateTime fromDate,
            DateTime toDate,
            int? journalType,
            int p13Option,
            RfItemFilterGroup filterGroup)
        {
            // The (int) conversion needs journalType to hold a value; a null would throw
            // InvalidOperationException.
            return RFDataViewModelFactory.GetItemTransactionsViewModels(
                fromDate,
                toDate,
                (int)journalType,
                (Period13Options)p13Option,
                filterGroup);
        }

        #region RFDataViewModel implementation

        #region Data Paramers

        /// <summary>
        /// The casts hold because PrimaryFiltersRibbonView only ever creates an
        /// ItemTransactionsFilterRibbonView. Reading StartDate and EndDate builds DateRangeFilter
        /// if it does not exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("SOURCEJOURNAL", ((ItemTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal);
            SetReportParameter("PERIOD", ((ItemTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option);
            return base.DataParameters;
        }

        #endregion

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once from the stored dates, using the same defaults as GetDataModels, and
                // also told whether the report is presumed to be sampling.
                if (_DateRangeFilter == null)
                {
                    var from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var to = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);


                }
                return _DateRangeFilter;
            }
        }

        /// <summary>
        /// Clears the provider's own filter values first, then runs the base reset.
        /// </summary>
        public override void ResetFilters()
        {
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Both dates are nullable and read through DateRangeFilter, so the first access creates
        /// it.
        /// </summary>
        public DateTime? StartDate => this.DateRangeFilter.From;

        public DateTime? EndDate => this.DateRangeFilter.To;

        #endregion

        /// <summary>
        /// The order of the Add calls sets precedence: item number, then date occurred, then
        /// journal type, then event ID, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var defaultSorting = new SortDescriptionCollection();
            var sort = new SortDescription("ItemTransactionsGroup.ItemNumber", ListSortDirection.Ascending);
            var sort2 = new SortDescription("DateOccurred", ListSortDirection.Ascending);
            var sort3 = new SortDescription("JournalType", ListSortDirection.Ascending);
            var sort4 = new SortDescription("EventId", ListSortDirection.Ascending);

            defaultSorting.Add(sort);
            defaultSorting.Add(sort2);
            defaultSorting.Add(sort3);
            defaultSorting.Add(sort4);
            return defaultSorting;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView = new ItemTransactionsFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ItemTransactionsAdditionalFilters(this));
            }
        }

        /// <summary>
        /// The "as" cast yields null if the provider does not derive from
        /// ReportFilterProperties&lt;RFItemTransactionsDataModel&gt;.
        /// </summary>
        public override ReportFilterProperties<RFItemTransactionsDataModel> BaseFilterProperties => FilterPropertyProvider as ReportFilterProperties<RFItemTransactionsDataModel>;

        /// <summary>
        /// Created on first access. GetDataModels and ResetFilters then share this single instance.
        /// </summary>
        public IItemTransactionsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_itemFilterProperties == null)
                {
                    _itemFilterProperties = new ItemTransactionsFilterProperties();
                }

                return _itemFilterProperties;
            }
        }
    }
}
