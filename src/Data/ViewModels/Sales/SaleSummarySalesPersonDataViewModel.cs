/*
 * Builds a report view model that summarises customer sales by salesperson. It loads summary rows
 * for a date range and a sale status, and it keeps the salesperson's name as the first sort key.
 * It creates its filter ribbon, additional filters view, filter properties and view properties
 * lazily, once per instance. When the data filters change and multi-currency is on, the
 * grand-total and footer-total flags are copied from the filter provider. ItemSaleFilterGroup
 * reads and writes its salesperson list through a separate filter-properties object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ItemSaleFilterGroup<DM> : BaseSaleFilterGroup<DM> where DM : class, IRFSalesBaseDataModel
    {
        public ItemSaleFilterGroup()
        {
        }

        /// <summary>
        /// Keeps a reference to the given object, so salesperson filter changes made here and made
        /// there are shared.
        /// </summary>
        public ItemSaleFilterGroup(Report.API.FilterProperties.RfItemSaleFilterGroup filters)
        {
            this.FilterProperties = filters;
        }

        /// <summary>
        /// Salesperson filter property
        /// </summary>
        [ReportFilterProperty(ReportFilterType.OtherList)]
        public IEnumerable<int> SalesPersonFilters
        {
            get { return this.FilterProperties.SalesPersonFilters; }
            set { this.FilterProperties.SalesPersonFilters = value; }
        }

        public override bool HasFilters
        {
            // Only null is checked, so an empty salesperson list still counts as a filter.
            get { return base.HasFilters || this.SalesPersonFilters != null; }
        }
    }

    public class SalesPersonSaleSummaryDataViewModel : BaseSaleDataViewModel<RFCustomerSaleSummaryDataModel>
    {
        #region Constructor

        public SalesPersonSaleSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
            // Subscribing here keeps the total and footer display flags in step with every later
            // filter change.
            this.DataFiltersChanged += this.OnDataFiltersChanged;
        }

        private void OnDataFiltersChanged(object sender, EventArgs e)
        {
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The provider must implement ISalesPersonSaleFilterProperties; if it doesn't,
                // these casts throw InvalidCastException.
                this.DataViewProperties.ShowGrandTotal = ((ISalesPersonSaleFilterProperties) this.FilterPropertyProvider).IsSingleCurrency;
                this.DataViewProperties.HideFooterTotal = ((ISalesPersonSaleFilterProperties) this.FilterPropertyProvider).IsUsingOriginalCurrency;
            }
        }

        #endregion

        #region BaseSaleDataViewModel Members
        
        protected override ObservableCollection<RFCustomerSaleSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Falls back to the view model's own parameters when none were passed or when
            // FROMDATE, TODATE or STATUS is missing.
            if (dataParameters == null
                || !dataParameters.ContainsKey("FROMDATE")
                || !dataParameters.ContainsKey("TODATE")
                || !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = this.GetDataParameters();
            }

            // With no stored values, the range runs from the first day of the client's current
            // month to the client's today. For example, on the 17th the rows cover the 1st through
            // the 17th.
            var dateFrom = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var dateTo = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            var statusFilter = this.GetReportParameter<SaleReportStatus>("STATUS");

            // The three resolved values are the only inputs to the factory query, and its rows are
            // wrapped in a new observable collection.
            var saleModels = RFDataViewModelFactory.GetCustomerSaleSummaryViewModels(dateFrom, dateTo, statusFilter);

            return new ObservableCollection<RFCustomerSaleSummaryDataModel>(saleModels);
        }

        protected override void OnSorting()
        {
            // A user sort is kept, but salesperson name is put in front so rows stay grouped by
            // salesperson. For example, a sort by DateOccurred becomes SalePerson.CardName then
            // DateOccurred. If salesperson name is already present at any position, it is left
            // where it is.
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "SalePerson.CardName"))
                {
                    this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("SalePerson.CardName", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// All four keys are ascending: salesperson name, then card name, then DateOccurred, then
        /// EventId as the last tiebreaker.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("SalePerson.CardName", ListSortDirection.Ascending)
                ,new SortDescription("Card.CardName", ListSortDirection.Ascending)
                ,new SortDescription("DateOccurred", ListSortDirection.Ascending)
                ,new SortDescription("EventId", ListSortDirection.Ascending)
            };
        }

        #endregion

        #region BaseReportViewModel Members

        private SalesPersonSaleFilterRibbonView _primaryFilterView;

        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Created on first access and reused afterwards, so the ribbon keeps its state for
                // this view model.
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new SalesPersonSaleFilterRibbonView(this);
                }
                return this._primaryFilterView;
            }
        }

        private SalesPersonSaleSummaryAdditionalFilters _AdditionalFiltersView;

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Same lazy pattern: one additional filters view per view model, built with a
                // reference back to it.
                if (this._AdditionalFiltersView == null)
                {
                    this._AdditionalFiltersView = new SalesPersonSaleSummaryAdditionalFilters(this);
                }
                return this._AdditionalFiltersView;
            }
        }

        private SalesPersonSaleFilterProperties<RFCustomerSaleSummaryDataModel> _filterPropertyProvider;

        public override BaseSaleFilterProperties<RFCustomerSaleSummaryDataModel> FilterPropertyProvider
        {
            get
            {
                // The concrete SalesPersonSaleFilterProperties type created here is what the
                // additional filters view casts to when it reads SalesPersonFilterGroup.
                if (this._filterPropertyProvider == null)
                {
                    this._filterPropertyProvider = new SalesPersonSaleFilterProperties<RFCustomerSaleSummaryDataModel>();
                }
                return this._filterPropertyProvider;
            }
        }

        private SalesPersonSaleSummaryDataViewProperties _dataViewProperties;

        public override BaseSaleDataViewProperties<RFCustomerSaleSummaryDataModel> DataViewProperties
        {
            get
            {
                // Created once and shared, so the flags set in OnDataFiltersChanged persist across
                // later reads.
                if (this._dataViewProperties == null)
                {
                    this._dataViewProperties = new SalesPersonSaleSummaryDataViewProperties();
                }
                return this._dataViewProperties;
            }
        }

        #endregion
    }

    /// <summary>
    /// Adds no members; it gives the base view properties a concrete Serializable type for this
    /// report.
    /// </summary>
    [Serializable]
    public class SalesPersonSaleSummaryDataViewProperties : BaseSaleDataViewProperties<RFCustomerSaleSummaryDataModel>
    {
    }

    public class SalesPersonSaleSummaryAdditionalFilters : BaseSaleAdditionalFilters<SalesPersonSaleSummaryDataViewModel, RFCustomerSaleSummaryDataModel>
    {
        public SalesPersonSaleSummaryAdditionalFilters(SalesPersonSaleSummaryDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Keeps every mapping from the base class and then adds three salesperson-specific
            // ones.
            var resultCommittingList = base.DefineResultCommittingList();
            // The cast depends on the view model's FilterPropertyProvider returning
            // SalesPersonSaleFilterProperties, which its getter creates.
            var salesPersonFilterGroup = ((SalesPersonSaleFilterProperties<RFCustomerSaleSummaryDataModel>) this.DataViewModel.FilterPropertyProvider).SalesPersonFilterGroup;
            // Each Set call links one custom-list description on the salesperson filter group to
            // its matching additional filter key, 1 to 3.
            resultCommittingList.Set<CardSummaryCardFilterGroup, string>(salesPersonFilterGroup, obj => obj.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set<CardSummaryCardFilterGroup, string>(salesPersonFilterGroup, obj => obj.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set<CardSummaryCardFilterGroup, string>(salesPersonFilterGroup, obj => obj.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);

            return resultCommittingList;
        }
    }
}
