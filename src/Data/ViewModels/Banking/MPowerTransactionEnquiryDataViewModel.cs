/*
 * Supplies the transaction enquiry report over a date range. The FROMDATE and TODATE report
 * parameters seed a lazily created ReportDateRangeFilter, with the first of the client's current
 * month and the client's today as defaults. That filter also acts as the date range ribbon view.
 * GetDataParameters pushes the filter's From and To back into the parameters, and GetDataModels
 * reads those values and passes them to the factory to fetch transactions. The filter properties
 * object and the primary ribbon view are each built once and then reused.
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
    /// Transaction Enquiry Report
    /// </summary>
    public class MPowerTransactionEnquiryDataViewModel
        : ReportDataViewModel<RFMPowerTransactionEnquiryDataModel>
    {
        private IRibbonControl _primaryFiltersView;

        #region Constructors

        public MPowerTransactionEnquiryDataViewModel(RFDataParameterCollection dataParameters)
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

        protected override ObservableCollection<RFMPowerTransactionEnquiryDataModel> 
            GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A collection without FROMDATE or TODATE triggers GetDataParameters, which stores the
            // date range filter's From and To as report parameters before they are read below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
                dataParameters = GetDataParameters();

            // Absent stored values, the range is the first of the client's current month up to the
            // client's today. For example, on the 9th it runs from the 1st to the 9th.
            DateTime dateFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime dateTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFMPowerTransactionEnquiryDataModel>(
                RFDataViewModelFactory.GetMPowerTransactionEnquiry(dateFrom, dateTo));
        }

        /// <summary>
        /// Build parameters that maybe needed before reloading data
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The DateRangeFilter getter may construct the filter first from the existing
            // parameters. Afterwards its From and To overwrite FROMDATE and TODATE, and the shared
            // DataParameters collection is returned.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            return DataParameters;
        }
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Returns an empty collection, so this report provides no default sort keys.
            return new SortDescriptionCollection();
        }
        #endregion

        #region Public Properties
        
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return _primaryFiltersView ?? (_primaryFiltersView = new MPowerTransactionEnquiryFilterRibbonView(this)); }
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
                    // Executed only when the filter is first requested. The range is seeded with
                    // the same parameters and defaults as GetDataModels, no date restrictions are
                    // set, and InitialiseDateRanges is told whether the report is presumed to be
                    // sampling.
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
        /// Hands back the FilterPropertyProvider instance, so base and typed access share a single
        /// filter state.
        /// </summary>
        public override ReportFilterProperties<RFMPowerTransactionEnquiryDataModel> BaseFilterProperties
        { get { return FilterPropertyProvider; } }

        public MPowerTransactionEnquiryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_mPowerTransactionEnquiryFilterProperties == null)
                {
                    _mPowerTransactionEnquiryFilterProperties = new MPowerTransactionEnquiryFilterProperties();
                }
                return _mPowerTransactionEnquiryFilterProperties;
            }
        } private MPowerTransactionEnquiryFilterProperties _mPowerTransactionEnquiryFilterProperties;
        #endregion
    }
}
