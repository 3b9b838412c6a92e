/*
 * Supplies the account balances report, whose rows are fetched for a date range. The range starts
 * from the FROMDATE and TODATE report parameters and falls back to the first of the client's
 * current month and the client's today. It is held in a lazily built ReportDateRangeFilter that
 * also serves as the date range ribbon view. GetDataParameters copies the filter's From and To
 * back into the report parameters, and GetDataModels reads them from there and passes them to the
 * factory. The filter properties and the primary ribbon view are each created once and cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    /// <summary>
    /// Account Balances Report
    /// </summary>
    public class MPowerAccountBalancesDataViewModel
        : ReportDataViewModel<RFMPowerAccountBalancesDataModel>
    {
        private IRibbonControl _primaryFiltersView;

        #region Constructors

        public MPowerAccountBalancesDataViewModel(RFDataParameterCollection dataParameters)
            : base(dataParameters)
        {
            {
                // Check to make sure property is accessed
                // ReSharper disable UnusedVariable
                var b = PresumeReportIsSampling;
                // ReSharper restore UnusedVariable
            }
        }

        #endregion

        #region Protected Methods

        protected override ObservableCollection<RFMPowerAccountBalancesDataModel> 
            GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If the caller's collection lacks FROMDATE or TODATE, GetDataParameters writes the
            // date range filter's current From and To as report parameters, so the reads below
            // pick those up instead of falling back to defaults.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
                dataParameters = GetDataParameters();

            // The fallback runs from the first of the client's current month to the client's
            // today. For example, on the 14th the range is the 1st to the 14th.
            DateTime dateFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime dateTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFMPowerAccountBalancesDataModel>(
                RFDataViewModelFactory.GetMPowerAccountBalances(dateFrom, dateTo));
        }

        /// <summary>
        /// Build parameters that maybe needed before reloading data
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading DateRangeFilter may first build it from the existing parameters. Its From
            // and To then overwrite FROMDATE and TODATE, and the shared DataParameters collection
            // is returned.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            return DataParameters;
        }
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Returns an empty collection, so this report supplies no default sort keys.
            return new SortDescriptionCollection();
        }
        #endregion

        #region Public Properties
        
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return _primaryFiltersView ?? (_primaryFiltersView = new MPowerAccountBalancesFilterRibbonView(this)); }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }
        #endregion

        #region Explicit Properties

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    // Runs on first access only. The starting range uses the same parameters and
                    // defaults as GetDataModels, the date restrictions list is empty, and
                    // InitialiseDateRanges receives the sampling flag.
                    DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    var dateRestrictionTypes = new List<DateRestrictionType>();

                    _DateRangeFilter = new ReportDateRangeFilter(this)
                    {
                        DateRestrictions = dateRestrictionTypes
                    };

                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        } private ReportDateRangeFilter _DateRangeFilter;
        
        /// <summary>
        /// Same instance as FilterPropertyProvider, so base and typed access share one filter
        /// state.
        /// </summary>
        public override ReportFilterProperties<RFMPowerAccountBalancesDataModel> BaseFilterProperties
        { get { return FilterPropertyProvider; } }

        public MPowerAccountBalancesFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_mPowerAccountBalancesFilterProperties == null)
                {
                    _mPowerAccountBalancesFilterProperties = new MPowerAccountBalancesFilterProperties();
                }
                return _mPowerAccountBalancesFilterProperties;
            }
        } private MPowerAccountBalancesFilterProperties _mPowerAccountBalancesFilterProperties;
        #endregion
    }
}
