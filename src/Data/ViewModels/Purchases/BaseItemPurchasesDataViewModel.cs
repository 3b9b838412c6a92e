/*
 * Forms the shared base for item purchase reports. It turns a from/to date range and a status
 * selection into report parameters, and leaves the ribbon view, filter properties and data view
 * properties to subclasses. The date range filter is built lazily from any stored FROMDATE and
 * TODATE values, so StartDate, EndDate and GetDataParameters all read the same instance. A
 * companion filter-properties base holds a purchase filter group, resets it, and reports whether
 * any of its fields is set.
 */
using System;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public abstract class BaseItemPurchasesDataViewModel<DM,TFilterProperties> : ReportDataViewModel<DM>
                                                                where DM : class, IRFDataModel
                                                                where TFilterProperties : class, IRfBasePurchaseFilterProperties, new()
   {
       private ReportDateRangeFilter _dateRangeFilter;
       public const string SHOW_GRAND_TOTAL = "ShowGrandTotal";
       

       protected BaseItemPurchasesDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
           : base(context, reportParameters)
       {
           var isSample = PresumeReportIsSampling;
       }
        
        bool isFirstLoad  = true;
        public abstract IPurchasePrimaryFiltersRibbonView PrimaryFiltersView {get;}
        public abstract BaseItemPurchasesFilterProperties<DM, TFilterProperties> FilterPropertyProvider { get; }
        public abstract BaseItemPurchasesDataViewProperties<DM> DataViewProperties {get;}
       /// <summary>
       /// Writes the current date range and the primary view's selected status into the parameter
       /// collection and returns it. Reading StartDate here creates the date filter if it does not
       /// exist yet. PrimaryFiltersView must be non-null or the STATUS read throws.
       /// </summary>
       public override RFDataParameterCollection GetDataParameters()
       {
           SetReportParameter("FROMDATE", StartDate);
           SetReportParameter("TODATE", EndDate);
           SetReportParameter("STATUS", PrimaryFiltersView.SelectedStatus);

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
               // Created once on first access, so later changes to the FROMDATE or TODATE
               // parameters do not rebuild it. With no stored FROMDATE on, say, the 17th of a
               // month, the range starts on the 1st of that month in client time and ends today.
               if (_dateRangeFilter == null)
               {

                   var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                   var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                   _dateRangeFilter = new ReportDateRangeFilter(this);

                   _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
               }
               return _dateRangeFilter;
           }
       }

       public override void ResetFilters()
       {
           // The subclass filter group is cleared before the base class reset runs.
           FilterPropertyProvider.ResetFilters();
           base.ResetFilters();
       }

       public DateTime? StartDate
       {
           get { return DateRangeFilter.From; }
       }

       public DateTime? EndDate
       {
           get { return DateRangeFilter.To; }
       }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get {
                // The flag only flips to false on the first read that finds a view; the returned
                // view is the same either way.
                if(PrimaryFiltersView != null && isFirstLoad){
                    isFirstLoad = false;
                }
                
                return PrimaryFiltersView;}
        }


        public override Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<DM> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public override Huxley.RF.Reports.Data.ViewModels.Base.ReportDataViewProperties<DM> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }
        
   }
   


    [Serializable]
    public abstract class BaseItemPurchasesFilterProperties<DM, TFilterProperties> : ReportFilterProperties<DM, TFilterProperties>
        where DM : class, IRFDataModel
        where TFilterProperties : class, IRfBasePurchaseFilterProperties, new()
    {
        /// <summary>
        /// Supplied by each subclass. ResetFilters and HasFilters dereference it, so it must not be
        /// null.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public abstract BaseItemPurchasesFilterGroup<DM, TFilterProperties> PurchaseFilterGroup
        {
            get;
        }

        public override void ResetFilters()
        {
            #region Initialise 
            PurchaseFilterGroup.Reset();
            #endregion
        }

        /// <summary>
        /// Starts and ends with an always-true predicate, so this expression lets every row through
        /// whatever the purchase filter group holds.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<DM, bool>> BuildFilters()
        {
            return VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.True<DM>();
        }


        public override bool HasFilters
        {
            get
            {
                // True when any one of the ten group fields is set. Category and shipping-method
                // lists count when non-null, even if empty; ID and supplier invoice bounds count
                // when they are non-empty strings; amount and promised-date bounds count when they
                // have a value.
                if(PurchaseFilterGroup.CategoryFilters != null || PurchaseFilterGroup.ShippingMethodFilters != null
                    || !string.IsNullOrEmpty(PurchaseFilterGroup.IDFromFilter) || !string.IsNullOrEmpty(PurchaseFilterGroup.IDToFilter)
                    || PurchaseFilterGroup.AmountFromFilter.HasValue || PurchaseFilterGroup.AmountToFilter.HasValue
                    || PurchaseFilterGroup.PromisedDateFromFilter.HasValue || PurchaseFilterGroup.PromisedDateToFilter.HasValue
                    || !string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvNoFromFilter) || !string.IsNullOrEmpty(PurchaseFilterGroup.SupplierInvNoToFilter))
                    return true;

                return false;
            }
        }


    }
}
