/*
 * Builds the data and filter state for an inventory value reconciliation report as of a single
 * date. GetDataModels makes sure an as-of date is stored in the report parameters, loads the rows
 * for that date from the data factory and keeps them in _dataCollection, which GetAccountBalance
 * later searches. The as-of date comes from a lazily built DateFilter that starts from any stored
 * ASOFDATE value and falls back to the client's today. Sorting always groups rows by account
 * number and name first, ahead of any user-chosen order, and account filtering is delegated to
 * InventoryValueReconciliationFilterProperties.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using VALNEVIK.Huxley.RF.API.Core.Enum;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Core.ViewModels.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
    using VALNEVIK.Huxley.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Microsoft.Windows.Controls.Ribbon;

    /// <summary>
    /// Report view model whose rows are RFInventoryValueReconciliationDataModel instances, with one
    /// as-of date filter and an account filter.
    /// </summary>
    public class InventoryValueReconciliationDataViewModel : ReportDataViewModel<RFInventoryValueReconciliationDataModel>
    {
        #region MembersF

        /// <summary>
        /// Rows from the last GetDataModels call; it stays null until that method has run, and
        /// GetAccountBalance reads from it.
        /// </summary>
        private IEnumerable<RFInventoryValueReconciliationDataModel> _dataCollection;
        private ReportAsOfDateFilter _dateFilter;
        private IRibbonControl _primaryFiltersView;
        private InventoryValueReconciliationFilterProperties _inventoryValueReconciliationProperties;
        /// <summary>
        /// Holds the balance found by the latest GetAccountBalance call.
        /// </summary>
        public decimal AccountBalance { get; set; }

        #endregion

        #region Contructor
        public InventoryValueReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            var isSampling = PresumeReportIsSampling; // Only to prime the pump on the property
        }
        #endregion

        protected override ObservableCollection<RFInventoryValueReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When no as-of date has been stored yet, GetDataParameters writes DateFilter.AsOfDate
            // under ASOFDATE before the parameter is read on the next lines.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }
            // Reads the stored as-of date, or the client's today if none is present, and passes it
            // to the data factory.
            var date = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            _dataCollection = RFDataViewModelFactory.GetInventoryValueReconciliationDataModels(date);
            return new ObservableCollection<RFInventoryValueReconciliationDataModel>(_dataCollection);
        }


        #region Overrides
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            return DataParameters;
        }

        public decimal GetAccountBalance(int accountId)
        {
            // Takes the first loaded row whose AccountId matches and uses its AccountBalance, so
            // with several rows for one account the earliest in load order decides the result.
            AccountBalance = _dataCollection.Where(acct => acct.AccountId == accountId).FirstOrDefault().AccountBalance;
            return AccountBalance;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Orders by account number and then account name, reached through the nested header
            // grouping model, and within each account by item number and then item name, all
            // ascending.
            var sorter = new SortDescriptionCollection
            {
                new SortDescription("InventoryValueReconciliationHeaderGroupingDataModel.AccountNumber", ListSortDirection.Ascending),
                new SortDescription("InventoryValueReconciliationHeaderGroupingDataModel.AccountName", ListSortDirection.Ascending),
                new SortDescription("ItemNumber", ListSortDirection.Ascending),
                new SortDescription("ItemName", ListSortDirection.Ascending)
            };
            return sorter;
        }
        protected override void OnSorting()
        {
            // With a user sort in place, account number and account name are inserted at positions
            // 0 and 1 so rows stay grouped by account; a user sort on ItemName becomes
            // AccountNumber, AccountName, ItemName.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("InventoryValueReconciliationHeaderGroupingDataModel.AccountNumber", ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(1, new SortDescription("InventoryValueReconciliationHeaderGroupingDataModel.AccountName", ListSortDirection.Ascending));
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
        public override IRibbonControl DateRangeFilterView { get { return DateFilter; } }

        #endregion

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                // Built on first use: only the AsOf restriction is allowed, the default is the
                // client's today, and the starting date is the stored ASOFDATE value with today as
                // the fallback.
                if (_dateFilter == null)
                {

                    var dateRestrictions = new List<DateRestrictionType> { DateRestrictionType.AsOf };
                    _dateFilter = new ReportAsOfDateFilter(this);
                    _dateFilter.DateRestrictions = dateRestrictions;
                    _dateFilter.SetDefaultDate(DateUtility.TodayForClient());
                    _dateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _dateFilter;
            }
        }

        /// <summary>
        /// Passes the date filter's current as-of date straight through, so reading it builds
        /// DateFilter if it does not exist yet.
        /// </summary>
        public DateTime? AsOf { get { return DateFilter.AsOfDate; } }

        /// <summary>
        /// The ribbon view and the filter properties are each created once on first read and reused
        /// after that.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView { get { return _primaryFiltersView ?? (_primaryFiltersView = new InventoryValueReconciliationFilterRibbonView(this)); } }
        public InventoryValueReconciliationFilterProperties FilterPropertyProvider { get { return _inventoryValueReconciliationProperties ?? (_inventoryValueReconciliationProperties = new InventoryValueReconciliationFilterProperties(this)); } }
        public override ReportFilterProperties<RFInventoryValueReconciliationDataModel> BaseFilterProperties { get { return FilterPropertyProvider; } }
    }

}
