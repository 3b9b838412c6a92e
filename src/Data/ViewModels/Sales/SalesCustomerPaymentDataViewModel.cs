/*
 * Supplies the data for a sales customer payment report. GetDataModels reads a date range from the
 * report parameters and passes only those two dates to
 * RFDataViewModelFactory.GetSalesCustomerPaymentViewModels, wrapping the results in an observable
 * collection. The range comes from a ribbon date filter that is built on first access.
 * GetDataParameters writes that filter's current bounds back into the report parameters. Sorting
 * keeps the salesperson name as the leading key, adding it back in front whenever the grid's sort
 * starts with another column.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesCustomerPaymentDataViewModel : ReportDataViewModel<RFSalesCustomerPaymentDataModel>, ISalesCustomerPaymentDataViewModel
    {
        private ReportDateRangeFilter _DateRangeFilter;
        private SalesCustomerPaymentFilterRibbonView _primaryFilterView;
        private SalesCustomerPaymentAdditionalFilters _AdditionalFiltersView;
        private ISalesCustomerPaymentFilterProperties _saleFilterProperties;

        #region Constructors

        /// <summary>
        /// Constructor for SalesCustomerPaymentDataViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataParameters"></param>
        public SalesCustomerPaymentDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            if (this.PresumeReportIsSampling)
                return;
        }
        #endregion

        protected override ObservableCollection<RFSalesCustomerPaymentDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If either date key is missing, GetDataParameters stores the date filter's current
            // bounds as report parameters. The dates are then read with GetReportParameter,
            // falling back to the first day of this month and today.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = this.GetDataParameters();
            }

            DateTime from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime to = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // Only the date range reaches the factory; none of the filter property values are
            // passed to the query.
            return new ObservableCollection<RFSalesCustomerPaymentDataModel>
                          (RFDataViewModelFactory.GetSalesCustomerPaymentViewModels(from, to));
        }

        /// <summary>
        /// Get Data parameters to retain date filters.
        /// </summary>
        /// <returns>RFDataParameterCollection (Containing the FromDate and ToDate)</returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // Need to update the Data parameters as To date and From date may be changed
            this.SetReportParameter("FROMDATE", DateRangeFilter.From);
            this.SetReportParameter("TODATE", DateRangeFilter.To);
            // This returns the view model's DataParameters property rather than building a new
            // collection. Reading DateRangeFilter above builds the filter if needed.
            return this.DataParameters;
        }

        /// <summary>
        /// Gets the default sorting
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // There are three keys in order: salesperson card name, then date, then receipt
            // number, all ascending. OnSorting relies on the salesperson key being the leading
            // one.
            SortDescriptionCollection sorting = new SortDescriptionCollection
            {
                new SortDescription("SalePerson.CardName", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("ReceiptNo", ListSortDirection.Ascending),
            };
            return sorting;
        }

        /// <summary>
        /// Used to ensure that the sorting persists when refreshed in the data grid. 
        /// </summary>
        protected override void OnSorting()
        {
            // With any sort present, the salesperson key is forced to the front unless it already
            // leads. Example: a user sort on ReceiptNo becomes SalePerson.CardName ascending then
            // ReceiptNo. A sort that already starts with SalePerson.CardName, in either direction,
            // is left as it is.
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                // Does the current sorting match the default sorting exactly.
                if (!this.DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
                {
                    // Does the first column sorted not match the default first column sorted
                    if (this.DataCollectionView.SortDescriptions[0].PropertyName != "SalePerson.CardName")
                    {
                        this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("SalePerson.CardName", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                // With no sort at all, DefaultSortingWhenNoSorting takes over instead of a single
                // key being inserted.
                this.DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Get DateRange filter views
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateRangeFilter; }
        }

        /// <summary>
        ///  Gets a DateRange date filter.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (this._DateRangeFilter == null)
                {
                    // The filter is built once, using the FROMDATE and TODATE parameters when
                    // present and otherwise the first day of this month through today. The empty
                    // restriction list is assigned before InitialiseDateRanges, so it is in place
                    // when the ranges are set.
                    var from = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var to = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.DateRestrictions = dateRestrictions;
                    this._DateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);
                }
                return this._DateRangeFilter;
            }
        }

        /// <summary>
        /// Reset all filters
        /// </summary>
        public override void ResetFilters()
        {
            // Provider values are cleared before the base reset, and the getter creates the
            // provider if it does not exist yet.
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }


        /// <summary>
        /// StartDate and EndDate forward the date filter's bounds, building the filter on first
        /// read.
        /// </summary>
        public DateTime? StartDate
        {
            get { return this.DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return this.DateRangeFilter.To; }
        }

        /// <summary>
        /// Gets the filter view for primary filter.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    // The ribbon is created once with this view model as its owner, so ribbon
                    // state persists between reads.
                    this._primaryFilterView = new SalesCustomerPaymentFilterRibbonView(this);
                }
                return this._primaryFilterView;
            }
        }

        /// <summary>
        /// Gets the filter view for additional filters.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._AdditionalFiltersView == null)
                {
                    // The additional filters view is created once on first access and then reused.
                    this._AdditionalFiltersView = new SalesCustomerPaymentAdditionalFilters(this);
                }
                return this._AdditionalFiltersView;
            }
        }

        /// <summary>
        /// Gets the base filter properties for sales customer payment.
        /// </summary>
        public override ReportFilterProperties<RFSalesCustomerPaymentDataModel> BaseFilterProperties
        {
            // The as cast gives null instead of throwing if the held provider is not a
            // ReportFilterProperties of this model.
            get { return this.FilterPropertyProvider as ReportFilterProperties<RFSalesCustomerPaymentDataModel>; }
        }

        /// <summary>
        /// Gets the filter properties for sales customer payment.
        /// </summary>
        public ISalesCustomerPaymentFilterProperties FilterPropertyProvider
        {
            get
            {
                // The provider is held through the interface, and the first read creates a
                // SalesCustomerPaymentFilterProperties. BaseFilterProperties then exposes that
                // object through its cast.
                if (this._saleFilterProperties == null)
                {
                    this._saleFilterProperties = new SalesCustomerPaymentFilterProperties();
                }

                return this._saleFilterProperties;
            }
        }
    }
}
