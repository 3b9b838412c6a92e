/*
 * Loads supplier payment rows for a date range and owns the report's ribbon date-range, primary
 * and additional filter views. The FROMDATE and TODATE report parameters seed a date-range filter
 * when it is first created. GetDataParameters writes that filter's From and To back into the
 * parameters, and GetDataModels reads them again to fetch the rows. The filter views and the
 * filter-property provider are each created on first access and then reused.
 */
using System;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierPaymentsDataViewModel : ReportDataViewModel<RFSupplierPaymentsDataModel>, ISupplierPaymentsDataViewModel
    {
        /// <summary>
        /// Created on first read of DateRangeFilter; StartDate and EndDate read through it.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;
        private SupplierPaymentsFilterRibbonView _primaryFilterView = null;
        private SupplierPaymentsAdditionalFilters _AdditionalFiltersView = null;
        private ISupplierPaymentsFilterProperties _purchaseFilterProperties;

        public SupplierPaymentsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFSupplierPaymentsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            
            // If either date key is missing, the parameters are rebuilt from the current filter so
            // that both keys exist. The dates below come through GetReportParameter, not from this
            // argument.
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // The fallback is month to date: if today is the 17th, the range runs from the 1st to
            // the 17th, using the client's date.
            DateTime firstDayOfThisMonth = DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient());
            DateTime fromDate = GetReportParameter("FROMDATE", firstDayOfThisMonth);
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFSupplierPaymentsDataModel>(
                RFDataViewModelFactory
                .GetSupplierPaymentsViewModels(fromDate, toDate));
        }

        /// <summary>
        /// StartDate and EndDate go through DateRangeFilter, so a first call here also creates the
        /// filter. The shared DataParameters collection is returned.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }

        #region Filters Views

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Seeded only once, from the stored parameters or the month-to-date fallback.
                // Later parameter changes do not re-seed it.
                if (_DateRangeFilter == null)
                {
                    DateTime firstDayOfThisMonth = DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient());
                    DateTime fromDate = GetReportParameter("FROMDATE", firstDayOfThisMonth);
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }



        /// <summary>
        /// Clears the provider's filters first, then runs the base reset.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            
            base.ResetFilters();
        }

        #region Filter Properties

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
        /// Rows are sorted by the supplier's CardName, ascending, by default.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("Supplier.CardName", ListSortDirection.Ascending)
            };
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new SupplierPaymentsFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        #endregion

        #region IReportDataViewModel Overrides

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new SupplierPaymentsAdditionalFilters(this);
                }
                return _AdditionalFiltersView;
            }
        }

        /// <summary>
        /// The 'as' cast gives null if the provider is not a
        /// ReportFilterProperties&lt;RFSupplierPaymentsDataModel&gt;.
        /// </summary>
        public override ReportFilterProperties<RFSupplierPaymentsDataModel> BaseFilterProperties
        {
            get
            {
                return FilterPropertyProvider as ReportFilterProperties<RFSupplierPaymentsDataModel>;
            }
        }
        #endregion
        
        /// <summary>
        /// Lazily created, so ResetFilters and BaseFilterProperties work on the same instance.
        /// </summary>
        public ISupplierPaymentsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_purchaseFilterProperties == null)
                {
                    _purchaseFilterProperties = new SupplierPaymentsFilterProperties();
                }
                return _purchaseFilterProperties;
            }
        }
    }
}
