/*
 * Supplies the payables summary-with-tax report with rows fetched by as-of date alone, a CardName
 * default sort, and its own ribbon filter view. The date flows from a lazily built
 * ReportAsOfDateFilter into the ASOFDATE report parameter through GetDataParameters. GetDataModels
 * calls that method when the key is missing, then reads the parameter back. Filter properties,
 * view properties and the shared payables additional filters window are created on first access
 * and cached.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.UI.Model;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Need to access many classes in class to return data model.")]
    public class PayablesSummaryWithTaxDataViewModel : PayablesBaseDataViewModel<RFPayablesSummaryWithTaxDataModel>
    {
        #region Fields

        private ReportAsOfDateFilter _DateFilter;
        private PayablesSummaryWithTaxFilterRibbonView _primaryFilterView;
        private IPayablesBaseFilterProperties _payablesFilterProperties;
        private PayablesSummaryWithTaxDataViewProperties _dataViewProperties;
        private PayablesBaseAdditionalFilters<RFPayablesSummaryWithTaxDataModel> _AdditionalFiltersView;
        #endregion

        #region Constructors


        /// <summary>
        /// DateFilter passes the PresumeReportIsSampling value read here to InitialiseDate when it
        /// is first created.
        /// </summary>
        public PayablesSummaryWithTaxDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // cause PresumeReportIsSampling to execute, and cache the output.
            _ = PresumeReportIsSampling;
        }

        #endregion

        #region Overrides


        protected override ObservableCollection<RFPayablesSummaryWithTaxDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Called for its effect of writing the date filter's as-of date under ASOFDATE. The
            // next line reads that value, defaulting to the client's today.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

            var asOfDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());

            // Only the as-of date reaches the factory. The filter provider's bill-terms and
            // zero-balance settings are not read here, unlike in the reconciliation view models.
            return new ObservableCollection<RFPayablesSummaryWithTaxDataModel>(
                RFDataViewModelFactory.GetPayablesSummaryWithTaxDataModels(asOfDate));
        }


        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            return this.DataParameters;
        }



        /// <summary>
        /// Default order is CardName ascending, built as a new collection on every call.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortDescriptions = new SortDescriptionCollection();
            var cardNameDescriptions = new SortDescription("CardName", ListSortDirection.Ascending);

            sortDescriptions.Add(cardNameDescriptions);
            return sortDescriptions;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the As Of date filter view.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                // Built once, starting from the ASOFDATE report parameter or the client's today.
                // DateRangeFilterView, AsOf and GetDataParameters all share this instance.
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }

                return _DateFilter;
            }
        }

        /// <summary>
        /// Returns the current as of date.
        /// </summary>
        public DateTime? AsOf
        {
            get
            {
                return DateFilter.AsOfDate;
            }
        }

        /// <summary>
        /// Primary view for the Filters toolbar ribbon.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new PayablesSummaryWithTaxFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Resets all the filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override IPayablesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created with default settings on first access and kept for the view model's
                // lifetime, so ResetFilters acts on the same instance every other caller sees.
                return _payablesFilterProperties ?? (_payablesFilterProperties = new PayablesBaseFilterProperties<RFPayablesSummaryWithTaxDataModel>());
            }
        }

        public override PayablesBaseDataViewProperties<RFPayablesSummaryWithTaxDataModel> DataViewProperties
        {
            get
            {
                return _dataViewProperties ?? (_dataViewProperties = new PayablesSummaryWithTaxDataViewProperties());
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    // Reuses the generic PayablesBaseAdditionalFilters window, typed to the
                    // summary-with-tax row model.
                    _AdditionalFiltersView = new PayablesBaseAdditionalFilters<RFPayablesSummaryWithTaxDataModel>(this);
                }
                return _AdditionalFiltersView;
            }
        }

        #endregion
    }
}
