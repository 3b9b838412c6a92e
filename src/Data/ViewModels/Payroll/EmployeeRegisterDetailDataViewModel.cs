/*
 * Loads detail rows for the employee register payroll report and records which payroll period they
 * cover. GetDataModels turns a Cards parameter into employee ids on the filter. If FROMDATE or
 * TODATE is missing, it switches to GetDataParameters, which copies the period filter's values
 * into the shared DataParameters. The dates then go, with a ReportingPeriod mapped from the
 * payroll Period, to RFDataViewModelFactory. DataViewProperties is then given a
 * PayrollPeriodRange. PayrollPeriodRange compares equal on Period alone, except for Custom, where
 * both dates must match as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Database;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class EmployeeRegisterDetailDataViewModel : EmployeeRegisterDataViewModel
    {
        public const string PAYROLLPERIOD = "PayrollPeriod";

        /// <summary>
        /// Backing field for DataViewProperties; it stays null until that getter first runs.
        /// </summary>
        private EmployeeRegisterDetailDataViewModelProperties _dataViewProperties;
        
        public EmployeeRegisterDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams):base(context,dataParams)
        {
        }

              
        /// <summary>
        /// Returns null rather than an empty collection when FROMDATE or TODATE is still absent
        /// after the fallback, so callers must handle a null result.
        /// </summary>
        protected override ObservableCollection<RFEmployeeRegisterDataModelBase> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The as cast leaves EmployeeIds null when the Cards value is not an IEnumerable<int>,
            // rather than throwing.
            if (dataParameters != null && dataParameters.ContainsKey("Cards"))
            {
                FilterProperties.EmployeeIds = dataParameters["Cards"] as IEnumerable<int>;
            }
            
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
               !dataParameters.ContainsKey("TODATE"))
            {
                // Replaces the caller's collection with the shared DataParameters after the period
                // filter's Period, From and To have been written into it, so the check below runs
                // against that collection.
                dataParameters = GetDataParameters();
            }


            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") &&
                dataParameters.ContainsKey("TODATE"))
            {
                // The second argument is the fallback handed to GetReportParameter: the first day
                // of the current month on the client's clock for the start, and the client's today
                // for the end.
                var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                // GetReportingPeriod covers only some Period values; any other value, Custom among
                // them, is passed as ReportingPeriod.Invalid next to the explicit dates.
                var data = RFDataViewModelFactory.GetEmployeeRegisterDetailModels(fromDate, toDate,GetReportingPeriod());
                   
                 // Built from the inherited Period, FromDate and ToDate; reading
                 // DataViewProperties creates that object first if it does not exist yet.
                 DataViewProperties.PayrollPeriod = new PayrollPeriodRange(Period,FromDate , ToDate);

                return new ObservableCollection<RFEmployeeRegisterDataModelBase>(data);
            }
            return null;
        }

        /// <summary>
        /// Each Insert uses a fixed index from 0 to 3, so these four keys go ahead of any sort
        /// descriptions already present. The order is card name, category display index, wage type
        /// id highest first, then category description.
        /// </summary>
        protected override void OnSorting()
        {
            DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Employee.CardName", ListSortDirection.Ascending));
            DataCollectionView.SortDescriptions.Insert(1, new SortDescription("PayrollCategory.DisplayIndex", ListSortDirection.Ascending));
            DataCollectionView.SortDescriptions.Insert(2, new SortDescription("PayrollCategory.WageTypeId", ListSortDirection.Descending));
            DataCollectionView.SortDescriptions.Insert(3, new SortDescription("PayrollCategory.CategoryDescription", ListSortDirection.Ascending));
           
        }

        /// <summary>
        /// Clears the filter property values first, then runs the base reset.
        /// </summary>
        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
           
            base.ResetFilters();
        }

        

        #region Override Payroll filter

        /// <summary>
        /// Writes PERIOD, FROMDATE and TODATE from PeriodFilter and returns the shared
        /// DataParameters collection. GetDataModels uses that collection in place of incomplete
        /// input.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// The payroll period filter serves as the ribbon's date range control.
        /// </summary>
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return PeriodFilter; }
        }

        /// <summary>
        /// Marks the routed event handled so it goes no further, then stores the current Period and
        /// dates on DataViewProperties.
        /// </summary>
        private void OnPeriodRangeChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            DataViewProperties.PayrollPeriod = new PayrollPeriodRange(Period, FromDate, ToDate);
        }
       
        /// <summary>
        /// Only Yesterday, ThisWeek, LastWeek, LastPayrollWeek and LastPayrollMonth have a
        /// ReportingPeriod counterpart; every other value maps to Invalid.
        /// </summary>
        private ReportingPeriod GetReportingPeriod()
        {
            switch (Period)
            {
                case PayrollReportPeriod.Yesterday:
                    return ReportingPeriod.Yesterday;
                case PayrollReportPeriod.ThisWeek:
                    return ReportingPeriod.ThisWeek;
                case PayrollReportPeriod.LastWeek:
                    return ReportingPeriod.LastWeek;
              
                    
                case PayrollReportPeriod.LastPayrollWeek:
                    return ReportingPeriod.LastPayrollWeek;
                case PayrollReportPeriod.LastPayrollMonth:
                    return ReportingPeriod.LastPayrollMonth;
               
                default:
                    return ReportingPeriod.Invalid;
            }
        }

        #endregion


        /// <summary>
        /// Gives the base class the same lazily created instance as DataViewProperties.
        /// </summary>
        public override ReportDataViewProperties<RFEmployeeRegisterDataModelBase> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        /// <summary>
        /// Created on first access and then kept; SetDefaultValue receives the range built from the
        /// Period and dates current at that moment.
        /// </summary>
        public EmployeeRegisterDetailDataViewModelProperties DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new EmployeeRegisterDetailDataViewModelProperties();
                    _dataViewProperties.SetDefaultValue(new PayrollPeriodRange(Period,FromDate,ToDate));
                }
                return _dataViewProperties;
            }
        }
    }


    /// <summary>
    /// Report view state that carries a payroll period range next to the base
    /// ReportDataViewProperties members.
    /// </summary>
    [Serializable]
    public  class EmployeeRegisterDetailDataViewModelProperties : ReportDataViewProperties<RFEmployeeRegisterDataModelBase>
    {
        #region Members
        private PayrollPeriodRange _payrollPeriod;
        #endregion

        internal void SetDefaultValue(PayrollPeriodRange defaultPayrollPeriod)
        {
            
        }

        public PayrollPeriodRange PayrollPeriod
        {
            get{return _payrollPeriod;}
            set
            {
                // With no == or != operator defined on PayrollPeriodRange, this is a reference
                // comparison, so a new instance that is equal by Equals still replaces the stored
                // one.
                if (_payrollPeriod != value)
                {
                    _payrollPeriod = value;
                }
            }
        }
    }

    /// <summary>
    /// Describes a payroll report period with optional start and end dates; only the constructor
    /// sets its properties.
    /// </summary>
    public class PayrollPeriodRange
    {
        #region Constructor
        public PayrollPeriodRange(PayrollReportPeriod period, DateTime? fromDate, DateTime? toDate)
        {
            Period = period;
            FromDate = fromDate;
            ToDate = toDate;
        }
        #endregion

        #region Properties

        #region PaylorReportPeriod
        public PayrollReportPeriod Period { get; private set; }
        #endregion

        #region FromDate
        public DateTime? FromDate { get; private set; }
        #endregion

        #region ToDate

        public DateTime? ToDate { get; private set; }

        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// Example: two LastWeek ranges with different dates are equal, but two Custom ranges, one
        /// ending on the 15th and one on the 16th, are not. Nullable DateTime equality treats two
        /// null dates as equal, and a null or non-PayrollPeriodRange obj gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var other = obj as PayrollPeriodRange;
            if (other != null && other.Period == Period)
            {
                if (other.Period == PayrollReportPeriod.Custom)
                    return other.FromDate == FromDate && other.ToDate == ToDate;
                return true;
            }
            return false;
            
        }

        #region GetHashCode
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #endregion
    }
}
