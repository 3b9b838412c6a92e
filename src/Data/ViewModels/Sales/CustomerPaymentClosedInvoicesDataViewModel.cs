/*
 * Supplies the data, sorting, date range and filter views for the customer payment closed invoices
 * report. GetDataModels reads FROMDATE and TODATE from the report parameters, filling them from
 * DateRangeFilter when absent. It fetches rows for that range from RFDataViewModelFactory, keeps
 * the custom list and custom field models, and applies the original-currency flag from
 * FilterPropertyProvider. The date range filter, ribbon view, additional-filters view and filter
 * properties are each created on first access and reused afterwards.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels.Sales;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
    using VALNEVIK.Huxley.Utilities;

    public class CustomerPaymentClosedInvoicesDataViewModel
        : ReportDataViewModel<RFCustomerPaymentClosedInvoicesDataModel>, ICustomerPaymentClosedInvoicesDataViewModel
    {
        private ReportDateRangeFilter _dateRangeFilter;

        private CustomerPaymentClosedInvoicesFilterRibbonView _primaryFilterView;

        private CustomerPaymentClosedInvoicesAdditionalFilters _additionalFiltersView;

        /// <summary>
        /// Created by FilterPropertyProvider on first read; GetDataModels, ResetFilters and
        /// BaseFilterProperties all use this one instance.
        /// </summary>
        private ICustomerPaymentClosedInvoicesFilterProperties _saleFilterProperties;

        #region Constructors

        public CustomerPaymentClosedInvoicesDataViewModel(VALNEVIK.Huxley.RF.API.Core.Models.IRFServiceContext context, VALNEVIK.Huxley.RF.API.Core.ViewModels.RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool isSampling = this.PresumeReportIsSampling;
        }
        #endregion

        #region Overrides

        protected override ObservableCollection<RFCustomerPaymentClosedInvoicesDataModel> GetDataModels(VALNEVIK.Huxley.RF.API.Core.ViewModels.RFDataParameterCollection dataParameters)
        {
            // If either date key is missing, GetDataParameters writes both dates from
            // DateRangeFilter before they are read below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                this.GetDataParameters();
            }

            // The defaults run from the first day of the client's current month to the client's
            // today. On the 17th, for example, the range is the 1st to the 17th.
            DateTime startDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

            RFCompositeDataModel<RFCustomerPaymentClosedInvoicesDataModel> models = RFDataViewModelFactory.GetCustomerPaymentClosedInvoicesViewModels(startDate, endDate);
            this.CustomListDataModel = models.CustomListDataModel;
            this.CustomFieldDataModel = models.CustomFieldDataModel;
            // The original-currency flag is pushed onto every fetched model here, at load time.
            models.SetIsUsingOriginalCurrencyForEachDataModel(this.FilterPropertyProvider.IsUsingOriginalCurrency);

            return new ObservableCollection<RFCustomerPaymentClosedInvoicesDataModel>(models);
        }
        #endregion

        public IRFCustomListDataModel CustomListDataModel { get; private set; }

        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Copies the filter's current From and To values into the report parameters that
            // GetDataModels reads.
            this.SetReportParameter("FROMDATE", DateRangeFilter.From);
            this.SetReportParameter("TODATE", DateRangeFilter.To);

            return base.DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Orders rows by card name, then date, then invoice number, all ascending.
            return new SortDescriptionCollection
            {
                new SortDescription("Card.CardName", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("InvoiceNo", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Keeps card name as the leading sort key. A user sort on InvoiceNo alone becomes
        /// Card.CardName then InvoiceNo. A sort already led by Card.CardName, in either direction,
        /// is left as is. With no sort descriptions at all, the default sorting is applied.
        /// </summary>
        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
                {
                    if (this.DataCollectionView.SortDescriptions[0].PropertyName != "Card.CardName")
                    {
                        this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Card.CardName", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                this.DefaultSortingWhenNoSorting();
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once from the report parameters, with an empty date-restriction list and
                // the sampling flag; later parameter changes do not rebuild it.
                if (_dateRangeFilter == null)
                {
                    DateTime startDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> defaultRestrictions = new List<DateRestrictionType>();

                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.DateRestrictions = defaultRestrictions;
                    _dateRangeFilter.InitialiseDateRanges(startDate, endDate, this.PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        public override void ResetFilters()
        {
            // FilterPropertyProvider creates the properties if needed, so they are cleared before
            // the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Reading StartDate or EndDate goes through DateRangeFilter, so it creates the filter on
        /// first access.
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            get
            {
                return this.DateRangeFilter.From;
            }
        }

        public Nullable<DateTime> EndDate
        {
            get
            {
                return this.DateRangeFilter.To;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new CustomerPaymentClosedInvoicesFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    _additionalFiltersView = new CustomerPaymentClosedInvoicesAdditionalFilters(this);
                }

                return _additionalFiltersView;
            }
        }

        public override ReportFilterProperties<RFCustomerPaymentClosedInvoicesDataModel> BaseFilterProperties
        {
            // The only instance FilterPropertyProvider creates is
            // CustomerPaymentClosedInvoicesFilterProperties, which derives from this type, so the
            // as-cast yields it rather than null.
            get { return FilterPropertyProvider as ReportFilterProperties<RFCustomerPaymentClosedInvoicesDataModel>; }
        }

        public ICustomerPaymentClosedInvoicesFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_saleFilterProperties == null)
                {
                    _saleFilterProperties = new CustomerPaymentClosedInvoicesFilterProperties();
                }

                return _saleFilterProperties;
            }
        }

        public ICurrencyFormat LocalCurrencyFormat
        {
            get
            {
                // Read from the factory on each access rather than cached.
                return RFDataViewModelFactory.LocalCurrencyFormat;
            }
        }
    }
}
