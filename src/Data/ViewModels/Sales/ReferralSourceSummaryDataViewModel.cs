/*
 * Supplies the data for a referral source summary report. It keeps the reporting date range and
 * the user's filter choices, and turns them into a call to
 * RFDataViewModelFactory.GetReferralSourceSummary, whose results are wrapped in an observable
 * collection. The range runs from the first day of the current month to today unless FROMDATE and
 * TODATE report parameters supply it. The ribbon date filter, primary filter ribbon, additional
 * filters view and filter properties are each created on first access and then reused. As a
 * result, every view shares the same filter state that GetDataModels later reads.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ReferralSourceSummaryDataViewModel : ReportDataViewModel<RFReferralSourceSummaryDataModel>
    {
        public bool isLoaded;
        private ReportDateRangeFilter _DateRangeFilter;
        private IRibbonControl _primaryFiltersView;
        private IReportAdditionalFiltersView _additionalFilters;
        private ReferralSourceSummaryFilterProperties _referralSourceSummaryFilterProperties;
        /// <summary>
        /// These are the defaults kept when the report is sampling or when the parameters lack
        /// either date, and both are in client time. GetDataModels overwrites both fields on each
        /// load.
        /// </summary>
        private DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        private DateTime toDate = DateUtility.TodayForClient();

        #region Constructors
        public ReferralSourceSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // A sampling report returns before any parameter is read, so it keeps the
            // month-to-date defaults from the field initialisers.
            if (this.PresumeReportIsSampling)
                return;

            //Will refer to the default / previous dates set when data parameters are passed in.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE")
                        && dataParameters.ContainsKey("TODATE"))
            {
                // Both keys must be present before either is read. With only FROMDATE supplied,
                // neither date is taken, so from and to always come from the same source.
                this.fromDate = this.GetReportParameter<DateTime>("FROMDATE");
                this.toDate = this.GetReportParameter<DateTime>("TODATE");
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// If the passed collection lacks either date key, it is rebuilt from the date pickers
        /// through GetDataParameters. The dates actually used for the query are then read back with
        /// GetReportParameter and stored in the fields.
        /// </summary>
        protected override ObservableCollection<RFReferralSourceSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {

            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = this.GetDataParameters();
            }

            //Need to update prorperties just incase Fromdate and Todate is changed
            fromDate = this.GetReportParameter<DateTime>("FROMDATE");
            toDate = this.GetReportParameter<DateTime>("TODATE");

            // If the filter properties were never created, the primary filters default to no
            // referral source restriction and both sale statuses. The backing field is read
            // directly so that loading data does not create the properties.
            IEnumerable<int> referralSourceFilters = null;
            SaleReportStatus saleStatusFilter = SaleReportStatus.Both;

            if (this._referralSourceSummaryFilterProperties != null)
            {
                referralSourceFilters = this._referralSourceSummaryFilterProperties.ReferralSourceFilters;
                saleStatusFilter = this._referralSourceSummaryFilterProperties.SaleStatusFilter;
            }

            // These advanced-filter defaults are null amounts, null promised dates and null lists,
            // with empty strings for the ID and card reference ranges. They are what the factory
            // receives when no filter properties exist.
            decimal? amountFromFilter = null;
            decimal? amountToFilter = null;
            string idFromFilter = string.Empty;
            string idToFilter = string.Empty;
            string referenceForCardFromFilter = string.Empty;
            string referenceForCardToFilter = string.Empty;
            DateTime? promisedFromFilter = null;
            DateTime? promisedToFilter = null;

            IEnumerable<int> catagoryFilters = null;
            IEnumerable<int> employeeFilters = null;
            IEnumerable<int> shipViaFilters = null;

            // Reading ReferralSourceSummaryFilterGroup creates the group if it is absent. So once
            // the properties exist, this branch runs and copies the group's current values, any of
            // which may be null.
            if (this._referralSourceSummaryFilterProperties != null && this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup != null)
            {
                amountFromFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.AmountFromFilter.HasValue ? (decimal?)this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.AmountFromFilter.Value : null;
                amountToFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.AmountToFilter.HasValue ? (decimal?)this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.AmountToFilter.Value : null;
                idFromFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.IDFromFilter;
                idToFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.IDToFilter;
                referenceForCardFromFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.ReferenceForCardFromFilter;
                referenceForCardToFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.ReferenceForCardToFilter;
                catagoryFilters = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.CategoriesFilter;

                if (this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.PromisedFromFilter.HasValue)
                {
                    promisedFromFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.PromisedFromFilter;
                }

                if (this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.PromisedToFilter.HasValue)
                {
                    promisedToFilter = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.PromisedToFilter;
                }

                employeeFilters = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.EmployeeFilter;
                shipViaFilters = this._referralSourceSummaryFilterProperties.ReferralSourceSummaryFilterGroup.ShipViaFilter;
            }

            // The arguments are positional and must stay in the factory's order: date range,
            // referral sources, status, amount range, ID range, card reference range, promised
            // range, categories, employees, then ship-via. Currency selection is not passed here;
            // BuildFilters in the filter properties turns it into a predicate instead.
            return new ObservableCollection<RFReferralSourceSummaryDataModel>
                          (RFDataViewModelFactory.GetReferralSourceSummary(fromDate, toDate, referralSourceFilters, saleStatusFilter
                                  , amountFromFilter, amountToFilter, idFromFilter, idToFilter, referenceForCardFromFilter, referenceForCardToFilter
                                  , promisedFromFilter, promisedToFilter, catagoryFilters, employeeFilters, shipViaFilters));
        }

        /// <summary>
        /// Get Data parameters for ReferralSource Summary.
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The dates come from the pickers' selected values rather than from
            // DateRangeFilter.From and To. Reading DateRangeFilter here builds the filter if it
            // does not exist yet.
            var fromDate = this.DateRangeFilter.dtpFromDate.SelectedDate;
            var toDate = this.DateRangeFilter.dtpToDate.SelectedDate;

            //Add the dates to be passed back to the data view model.
            RFDataParameterCollection dataParameters = new RFDataParameterCollection();
            dataParameters.Add("FROMDATE", fromDate);
            dataParameters.Add("TODATE", toDate);
            return dataParameters;
        }

        /// <summary>
        /// Get default sorting for ReferralSource Summary
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // This is a single key that orders rows by referral source name, A to Z. A new
            // collection is returned on each call, so changes to one result do not affect another.
            SortDescriptionCollection sorting = new SortDescriptionCollection
            {
                new SortDescription("ReferralSourceName", ListSortDirection.Ascending)
            };
            return sorting;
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
                // The filter is built once, using the FROMDATE and TODATE parameters when present
                // and otherwise the first day of the current month through today. The sampling
                // flag is passed on. GetDataParameters, StartDate and EndDate all read this same
                // instance.
                if (this._DateRangeFilter == null)
                {
                    var from = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var to = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);
                }
                return this._DateRangeFilter;
            }
        }

        /// <summary>
        /// StartDate and EndDate forward the date filter's current bounds, and reading either one
        /// builds the filter if needed.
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
        /// Gets the filter view for the primary filter.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon is created on first access with this view model as its owner and
                // reused afterwards, so ribbon selections persist between reads.
                if (this._primaryFiltersView == null)
                    this._primaryFiltersView = new ReferralSourceSummaryFilterRibbonView(this);

                return this._primaryFiltersView;
            }
        }

        /// <summary>
        /// Reset the filters
        /// </summary>
        public override void ResetFilters()
        {
            // This report's own filter values are cleared first, then the base reset runs. The
            // getter creates the properties if needed, so a reset works even before any filter was
            // used.
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Get AdditionalFilter view for ReferralSource Summary
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._additionalFilters == null)
                {
                    this._additionalFilters = new ReferralSourceSummaryAdditionalFiltersViewModel(this);
                }
                return this._additionalFilters;
            }
        }

        /// <summary>
        /// base filter properties for ReferralSource Summary
        /// </summary>
        public override ReportFilterProperties<RFReferralSourceSummaryDataModel> BaseFilterProperties
        {
            // This returns the same instance as FilterPropertyProvider, so base-class filtering
            // and GetDataModels see one set of values.
            get { return this.FilterPropertyProvider; }
        }

        /// <summary>
        /// Filter properties for ReferralSource Summary
        /// </summary>
        public ReferralSourceSummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                // A new instance runs ResetFilters in its constructor. It therefore starts with no
                // referral source filter, both sale statuses and a cleared advanced group.
                if (this._referralSourceSummaryFilterProperties == null)
                {
                    this._referralSourceSummaryFilterProperties = new ReferralSourceSummaryFilterProperties();
                }

                return this._referralSourceSummaryFilterProperties;
            }
        }

        #endregion
    }
}
