/*
 * Supplies a payroll category summary report. It turns the inherited period filter into the
 * PERIOD, FROMDATE and TODATE report parameters, loads summary rows for that date range and
 * reporting period from the data factory, and orders them by category display index, wage type and
 * description. The filter properties, data view properties and ribbon filter view are each created
 * on first access and reused afterwards. Each successful load also stores the inherited Period,
 * FromDate and ToDate on the data view properties. The category-type filter lives in the separate
 * filter properties object, which ResetFilters clears before the base reset runs.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using API.Core.Models;
    using API.Core.ViewModels;
    using Huxley.API.Entities.PayrollAU;
    using RF.Data.Models.DataModels.Payroll;
    using RF.Data.Models.DataModelsService;
    using RF.Data.Models.Utilities;
    using RF.Reports.Data.ViewModels.Base;
    using RF.Reports.Data.ViewModels.FilterViews.Payroll;
    using VALNEVIK.Huxley.UI.API.Enums;
    using VALNEVIK.Huxley.Utilities;

    public class PayrollCategorySummaryDataViewModel : PayrollReportDataViewModelBase<RFPayrollCategorySummaryDataModel>
    
    {
        #region Fields - DataViewProperties

        /// <summary>
        /// Created on first read of DataViewProperties and kept for the life of this view model.
        /// </summary>
        private PayrollCategorySummaryDataViewModelProperties _dataViewProperties;

        private PayrollCategorySummaryPrimaryFilterView _primaryFilterView;

        #endregion

        #region Fields - FilterProperties

        private PayrollCategorySummaryFilterProperties _filterproperties;

        #endregion

        #region Constructor

        public PayrollCategorySummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Copies the period filter's current selection into the parameter collection. The FROMDATE
        /// and TODATE keys written here are the ones GetDataModels requires before it will load
        /// anything.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            base.SetReportParameter("PERIOD", PeriodFilter.Period);
            base.SetReportParameter("FROMDATE", PeriodFilter.From);
            base.SetReportParameter("TODATE", PeriodFilter.To);

            return base.DataParameters;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hands out the same PeriodFilter object whose Period, From and To values
        /// GetDataParameters reads, so edits made through this ribbon control are what the next
        /// parameter build sees.
        /// </summary>
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return this.PeriodFilter; }
        }

        #region Private Methods

        /// <summary>
        /// Maps the inherited payroll period to the API reporting period of the same name, for use
        /// in the data factory call.
        /// </summary>
        private Huxley.API.Enums.ReportingPeriod GetReportingPeriod()
        {
            switch (this.Period)
            {
                case PayrollReportPeriod.Weekly:
                    return Huxley.API.Enums.ReportingPeriod.Weekly;
                case PayrollReportPeriod.Fortnightly:
                    return Huxley.API.Enums.ReportingPeriod.Fortnightly;
                case PayrollReportPeriod.Monthly:
                    return Huxley.API.Enums.ReportingPeriod.Monthly;
                case PayrollReportPeriod.Quarterly:
                    return Huxley.API.Enums.ReportingPeriod.Quarterly;
                case PayrollReportPeriod.Yearly:
                    return Huxley.API.Enums.ReportingPeriod.Yearly;
                // Any value not listed above, including one added to PayrollReportPeriod later,
                // maps to None instead of throwing.
                default:
                    return Huxley.API.Enums.ReportingPeriod.None;

            }
            
        }

        #endregion

        #region Properties - DataViewProperties

        public override ReportDataViewProperties<RFPayrollCategorySummaryDataModel> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        /// <summary>
        /// Built once, seeded from the Period, FromDate and ToDate values current at first access;
        /// later changes reach it through the PayrollPeriod assignment in GetDataModels.
        /// </summary>
        public PayrollCategorySummaryDataViewModelProperties DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new PayrollCategorySummaryDataViewModelProperties();
                    _dataViewProperties.SetDefaultValue(
                        new PayrollPeriodRange(this.Period, this.FromDate, this.ToDate));
                }

                return _dataViewProperties;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns null unless the collection holds both FROMDATE and TODATE. The values themselves
        /// come from GetReportParameter; when either is absent there, it falls back to the first
        /// day of the current month and to today.
        /// </summary>
        protected override ObservableCollection<RFPayrollCategorySummaryDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                // Call Service/API and retrieve the Data Model from the database 
                
                 var dataModels = RFDataViewModelFactory.GetPayrollCategorySummaryModels(fromDate, toDate, GetReportingPeriod());

                // Refreshed on every successful load so the data view properties describe the
                // range just fetched.
                DataViewProperties.PayrollPeriod = new PayrollPeriodRange(Period, FromDate, ToDate);

                return new ObservableCollection<RFPayrollCategorySummaryDataModel>(dataModels);
            }

            return null;
        }

        #region Filter Views

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            // Created once with a reference back to this view model and then reused.
            get { return _primaryFilterView ?? (_primaryFilterView = new PayrollCategorySummaryPrimaryFilterView(this)); }
        }

        /// <summary>
        /// Yields every PayrollCategoryType value lazily, in the order Enum.GetValues returns them.
        /// </summary>
        public static IEnumerable<PayrollCategoryType> GetPayrollCategoryTypes()
        {

            var values = Enum.GetValues(typeof(PayrollCategoryType));

            foreach (var val in values)
            {
                yield return (PayrollCategoryType)val;
            }
        }

        #endregion

        #region Properties - FilterProperties

        public override ReportFilterProperties<RFPayrollCategorySummaryDataModel> BaseFilterProperties
        {
            
            get { return FilterProperties; }
        }

        public PayrollCategorySummaryFilterProperties FilterProperties
        {
            
            // Created on first access; the same instance backs BaseFilterProperties.
            get { return _filterproperties ?? (_filterproperties = new PayrollCategorySummaryFilterProperties()); }
        }

        #endregion


        /// <summary>
        /// Inserts at positions 0, 1 and 2, so these three keys take precedence over any sorts
        /// already present. Example: two rows with DisplayIndex 1 are ordered by WageTypeId from
        /// high to low, and rows that also share a WageTypeId are ordered by description A to Z.
        /// </summary>
        protected override void OnSorting()
        {
            DataCollectionView.SortDescriptions.Insert(0, new SortDescription(
                "PayrollCategory.DisplayIndex", ListSortDirection.Ascending
                ));

            DataCollectionView.SortDescriptions.Insert(1, new SortDescription(
                "PayrollCategory.WageTypeId", ListSortDirection.Descending
                ));

            DataCollectionView.SortDescriptions.Insert(2, new SortDescription(
                "PayrollCategory.CategoryDescription", ListSortDirection.Ascending
                ));
        }

        /// <summary>
        /// Clears the category-type filter first, so it is already empty when the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }
    }
}
