/*
 * Abstract base for purchase report view models that connects the report's date range, its status
 * filter and its filter and data-view providers to the report parameter collection. The date range
 * filter is built lazily from the FROMDATE and TODATE parameters the first time it is read, and
 * StartDate and EndDate read through it. GetDataParameters writes the dates and the selected
 * status back into the parameters before returning them. Subclasses supply the primary filter
 * view, the filter property provider and the data view properties, and the base-typed overrides
 * expose these.
 */
using System;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Help;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Server.Purchases.Report;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Resources.Reports;
using VALNEVIK.Huxley.RF.Resources.Reports.Absolute;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// DM must be a reference type implementing IRFPurchasesBaseDataModel, which lets the filter
    /// and view property types below be typed to it.
    /// </summary>
    public abstract class BasePurchaseDataViewModel<DM> : ReportDataViewModel<DM> where DM : class, IRFPurchasesBaseDataModel
    {
        /// <summary>
        /// Stays null until DateRangeFilter is first read, then holds the same instance for the
        /// life of the view model.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;

        public const string SHOW_GRAND_TOTAL = "ShowGrandTotal";

        public abstract IPurchasePrimaryFiltersRibbonView PrimaryFiltersView { get; }
        public abstract BasePurchaseFilterProperties<DM> FilterPropertyProvider { get; }
        public abstract BasePurchaseDataViewProperties<DM> DataViewProperties { get; }

        public BasePurchaseDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
            var _dummy = base.PresumeReportIsSampling;
        }

        /// <summary>
        /// Determines whether the grand total is shown for the current product
        /// </summary>
        /// <returns></returns>
        protected bool ShowGrandTotalForProduct()
        {
            // Only these three product codes give true; every other code gives false.
            return RFResourcesProductInfo.Current.ProductCode == ProductCode.VALNEVIKEnterprisePlatinum ||
                RFResourcesProductInfo.Current.ProductCode == ProductCode.VALNEVIKCommercialProfessional ||
                RFResourcesProductInfo.Current.ProductCode == ProductCode.VALNEVIKEnterpriseProfessional;
        }

        /// <summary>
        /// Reading StartDate builds the date range filter if it does not exist yet, so a filter
        /// never opened still sends the FROMDATE it was seeded with. PrimaryFiltersView must not be
        /// null here, because SelectedStatus is read from it directly.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("STATUS", PrimaryFiltersView.SelectedStatus);

            return base.DataParameters;
        }

        #region Date Range Filter Settings

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    // Saved parameters take precedence over the defaults. With neither parameter
                    // set and a client date of the 17th, the range runs from the 1st of that month
                    // to the 17th.
                    var start = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var end = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    // The sampling flag is passed with the dates, so the filter starts with the
                    // same sampling assumption as the view model.
                    _DateRangeFilter.InitialiseDateRanges(new DateTime?(start), new DateTime?(end), PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        #endregion

        /// <summary>
        /// The purchase-specific filter groups are cleared before the base class resets its own
        /// filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #region IPresumeReportIsSampling - Properties

        public DateTime? StartDate
        {
            get { return DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return DateRangeFilter.To; }
        }

        #endregion

        /// <summary>
        /// Set to false by the first read of PrimaryFiltersRibbonView that finds a non-null view,
        /// and never set back to true in this class.
        /// </summary>
        private bool isFirstLoad = true;

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (PrimaryFiltersView != null && isFirstLoad)
                {
                    isFirstLoad = false;
                }
                // Returns the subclass's view whether or not it is null.
                return PrimaryFiltersView;
            }
        }

        /// <summary>
        /// Exposes the subclass's purchase filter provider through the base report type.
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public override ReportDataViewProperties<DM> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }
    }
}
