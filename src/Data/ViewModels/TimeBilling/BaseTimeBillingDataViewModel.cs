/*
 * Base view model for time billing reports over activity log rows, tying a ribbon date range, a
 * primary filters view and a filter property provider to the report's data parameters. The date
 * range is built lazily from the stored FROMDATE and TODATE parameters. StartDate and EndDate read
 * through it, and GetDataParameters writes them back with the selected activity type. Subclasses
 * supply DataViewProperties and set FilterPropertyProvider and PrimaryFiltersView.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Access.DAO;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
   public abstract class BaseTimeBillingDataViewModel : ReportDataViewModel<RFActivityLogBaseDataModel>
   {
      private ReportDateRangeFilter _dateRangeFilter;
      public const string SHOW_GRAND_TOTAL = "ShowGrandTotal";
      public const string SUBTOTAL_BY_GROUP = "SubtotalByGroup";
      public const string SHOW_SUBTOTAL = "ShowSubtotal";
      public abstract BaseTimeBillingDataViewProperties DataViewProperties { get; }

      #region Constructor

      protected BaseTimeBillingDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters)
      {
         bool presumeSampling = PresumeReportIsSampling;
      }

      #endregion
      #region Data Methods

      public override RFDataParameterCollection GetDataParameters()
      {
         // Reading StartDate here creates the date range filter if it does not exist yet.
         // PrimaryFiltersView must be set first, or reading SelectedType throws
         // NullReferenceException.
         SetReportParameter("FROMDATE", this.StartDate);
         SetReportParameter("TODATE", this.EndDate);
         SetReportParameter("ACTIVITYTYPE", this.PrimaryFiltersView.SelectedType);

         return DataParameters;
      }

      public override IRibbonControl DateRangeFilterView
      {
         get { return DateRangeFilter; }
      }

      public ReportDateRangeFilter DateRangeFilter
      {
         get
         {
            if (_dateRangeFilter == null)
            {
               // Without stored parameters the range runs from the first day of the current month
               // to today. For example, a report opened mid-month covers the month so far.
               var filterFrom = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
               var filterTo = GetReportParameter("TODATE", DateUtility.TodayForClient());
               _dateRangeFilter = new ReportDateRangeFilter(this);
               _dateRangeFilter.InitialiseDateRanges(filterFrom, filterTo, this.PresumeReportIsSampling);
            }
            return _dateRangeFilter;
         }
      }

      public override IRibbonControl PrimaryFiltersRibbonView
      {
         get { return PrimaryFiltersView; }
      }

      public virtual ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView { get; set; }

      public override void ResetFilters()
      {
         this.FilterPropertyProvider.ResetFilters();
         base.ResetFilters();
      }

      public DateTime? StartDate
      {
         get { return this.DateRangeFilter.From; }
      }

      public DateTime? EndDate
      {
         get { return this.DateRangeFilter.To; }
      }

      /// <summary>
      /// Must be assigned before ResetFilters or BaseFilterProperties are used, because
      /// ResetFilters dereferences it without a null check.
      /// </summary>
      public virtual BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider { get; set; }

      public override ReportFilterProperties<RFActivityLogBaseDataModel> BaseFilterProperties
      {
         get { return this.FilterPropertyProvider; }
      }

      public override ReportDataViewProperties<RFActivityLogBaseDataModel> BaseDataViewProperties
      {
         get { return this.DataViewProperties; }
      }

      #endregion

   }
}
