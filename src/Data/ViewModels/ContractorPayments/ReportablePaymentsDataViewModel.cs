/*
 * Loads reportable payments for a date range and keeps that range in step with a ribbon date
 * filter and the FROMDATE and TODATE report parameters. When a parameter is missing, the range
 * runs from the first day of the client's current month to the client's today. The first data load
 * records the dates it used, and ResetFilters restores those dates later. GetDataParameters copies
 * the filter's current range back into the parameters. Sorting keeps Supplier.CardName as the
 * leading key whenever any sort is active.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.ContractorPayments;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments
{
    public class ReportablePaymentsDataViewModel : ReportDataViewModel<RFReportablePaymentsDataModel>
    {
        public ReportablePaymentsDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        /// <summary>
        /// The dates are read again on every load, but only the first load stores them as the
        /// originals. Later loads with other parameter values leave the stored originals unchanged.
        /// </summary>
        protected override ObservableCollection<RFReportablePaymentsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var fromDate = GetFromDate();
            var toDate = GetToDate();

            if (_originalFromDate == null)
                _originalFromDate = fromDate;

            if (_originalToDate == null)
                _originalToDate = toDate;

            return new ObservableCollection<RFReportablePaymentsDataModel>(RFDataViewModelFactory.GetReportablePaymentsViewModels(fromDate, toDate));
        }

        /// <summary>
        /// Reading StartDate builds DateRangeFilter if it does not exist yet, so this call can
        /// create the filter. The next GetDataModels call then sees the user's chosen range. Both
        /// values are nullable and are passed on as they are.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            return DataParameters;
        }

        private ReportDateRangeFilter _dateRangeFilter;

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built on first access. DateFiltersStore is cleared before the new filter is seeded with
        /// the parameter dates and the sampling flag.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    DateFiltersStore.ClearStore();
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(GetFromDate(), GetToDate(), PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        private ReportablePaymentsFilterRibbonView _suppliersFilterRibbonView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _suppliersFilterRibbonView ??
                       (_suppliersFilterRibbonView = new ReportablePaymentsFilterRibbonView(this));
            }
        }

        private ReportFilterProperties<RFReportablePaymentsDataModel> _filterProperties;
        public override ReportFilterProperties<RFReportablePaymentsDataModel> BaseFilterProperties
        {
            get { return _filterProperties ?? (_filterProperties = new ReportablePaymentsFilterProperties()); }
        }

        /// <summary>
        /// These stay null until the first GetDataModels call. After that they hold the dates from
        /// that first load.
        /// </summary>
        private DateTime? _originalFromDate;

        private DateTime? _originalToDate;

        public DateTime? StartDate
        {
            get
            {
                return DateRangeFilter.From;
            }
        }

        public DateTime? EndDate { get { return DateRangeFilter.To; } }

        /// <summary>
        /// Rows are ordered by supplier name, then by the date each payment occurred, both
        /// ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                           new SortDescription("Supplier.CardName", ListSortDirection.Ascending),
                           new SortDescription("DateOccurred", ListSortDirection.Ascending)
                       };
        }

        /// <summary>
        /// The steps run in order: the store is cleared, the base filters are reset, and then the
        /// date range is re-seeded. The range uses the first-load dates, or the current parameters
        /// if no load has happened yet.
        /// </summary>
        public override void ResetFilters()
        {
            DateFiltersStore.ClearStore();
            base.ResetFilters();
            DateRangeFilter.InitialiseDateRanges(_originalFromDate ?? GetFromDate(), _originalToDate ?? GetToDate(), PresumeReportIsSampling);
        }

        public DateTime GetFromDate()
        {
            // If FROMDATE is absent and the client's today is 15 March, the fallback is 1 March.
            return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
        }

        public DateTime GetToDate()
        {
            return GetReportParameter("TODATE", DateUtility.TodayForClient());
        }

        /// <summary>
        /// Suppose the user sorts only by DateOccurred. Supplier.CardName ascending is inserted in
        /// front of it, so rows stay grouped by supplier. If no sort remains, the default sorting
        /// is applied instead.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Supplier.CardName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Supplier.CardName", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
              
            }
        }
    }
}
