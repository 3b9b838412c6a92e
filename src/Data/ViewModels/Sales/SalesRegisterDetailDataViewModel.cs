/*
 * Supplies the data and the filter views for the sales register detail report. GetDataModels
 * resolves the FROMDATE and TODATE parameters and moves the customer and sale status selections
 * out of the parameter collection into the filter property provider. It then loads composite data
 * for that date range and keeps its custom list and custom field models. The date range filter,
 * ribbon views, pre-filter combo and filter properties are each created on first access and reused
 * afterwards. Dates flow both ways: the date range filter is initialised from stored parameters,
 * and GetDataParameters writes its current From and To back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.IAPI.Sales.PrintLayouts;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesRegisterDetailDataViewModel : ReportDataViewModel<RFSalesRegisterDetailDataModel>, ISalesRegisterDetailDataViewModel, ICustomFieldAndListDataModel {
        #region Fields

        private ReportDateRangeFilter _dateRangeFilter;
        private ReportDateRangeWithCardCombo _preFilters;
        private SalesRegisterDetailFilterRibbonView _primaryFilterView;
        private SalesRegisterDetailAdditionalFilters _additionalFiltersView;
        private ISalesRegisterDetailFilterProperties _saleFilterProperties;
        #endregion Fields

        #region Constructors

        public SalesRegisterDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters) {
            bool usingSampleData = PresumeReportIsSampling;
        }
        #endregion Constructors

        #region Overriden Methods

        /// <summary>
        /// Falls back to the date range filter's values when no parameters are given or when either
        /// date key is missing.
        /// </summary>
        protected override ObservableCollection<RFSalesRegisterDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters) {
            if ((dataParameters == null) || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE")) {
                dataParameters = GetDataParameters();
            }

            // The customer selection becomes the card filter and is removed from the collection,
            // so a later call without it leaves the existing card filter in place.
            if (dataParameters.ContainsKey("CUSTOMERS")) {
                FilterPropertyProvider.CardFilters = dataParameters["CUSTOMERS"] as IEnumerable<int>;
                dataParameters.Remove("CUSTOMERS");
            }

            // Get the sale report status from the dataparameters
            if (dataParameters.ContainsKey("SALEREPORTSTATUS")) {
                // Moved into the filter provider and removed from the collection, in the same way
                // as the customer list.
                FilterPropertyProvider.SaleStatusFilter = (SaleReportStatus)dataParameters["SALEREPORTSTATUS"];
                dataParameters.Remove("SALEREPORTSTATUS");
            }

            // Without stored dates, the range defaults to the first day of the current month
            // through today, both taken from the client's date.
            DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // The composite result carries the rows together with the custom list and custom field
            // models, which are kept on this view model for the ICustomFieldAndListDataModel
            // members.
            RFCompositeDataModel<RFSalesRegisterDetailDataModel> sourceData = RFDataViewModelFactory.GetSalesRegisterDetailViewModels(fromDate, toDate);

            CustomListDataModel = sourceData.CustomListDataModel;
            CustomFieldDataModel = sourceData.CustomFieldDataModel;
            FormatCurrency(sourceData);
            return new ObservableCollection<RFSalesRegisterDetailDataModel>(sourceData);
        }


        /// <summary>
        /// Writes the current date range filter values into FROMDATE and TODATE and returns the
        /// shared parameter collection; reading StartDate creates the date range filter if it does
        /// not exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters() {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary> Gets the date range filter. </summary>
        /// <value> The date range filter view. </value>
        public ReportDateRangeFilter DateRangeFilter {
            // Created once, from any stored FROMDATE and TODATE with the same month-to-date
            // defaults as GetDataModels, and flagged when the report is presumed to be sampling.
            get {
                if (_dateRangeFilter == null) {
                    DateTime dateFrom = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime dateTo = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(dateFrom, dateTo, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView {
            get {
                // Created on first access and reused afterwards; the combo is given this view
                // model.
                return _preFilters ?? (_preFilters = new ReportDateRangeWithCustomerCardsCombo(this));
            }
        }

        public override void ResetFilters() {
            // The filter properties are cleared before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #endregion

        #region Public Properties
        public IRFCustomListDataModel CustomListDataModel {get; private set; }

        public IRFCustomFieldDataModel CustomFieldDataModel {get; private set; }

        /// <summary>
        /// Both dates come from the date range filter, so reading either one creates the filter
        /// with its defaults.
        /// </summary>
        public DateTime? StartDate {
            get { return DateRangeFilter.From; }
        }

        public DateTime? EndDate {
            get { return DateRangeFilter.To; }
        }

        /// <summary>
        /// Sorts by invoice number first, then card name, layout, status in descending order and
        /// occurrence date.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting() {
            return new SortDescriptionCollection
                   {
                       new SortDescription("InvoiceNo", ListSortDirection.Ascending),
                       new SortDescription("Card.CardName", ListSortDirection.Ascending),
                       new SortDescription("Layout", ListSortDirection.Ascending),
                       new SortDescription("Status", ListSortDirection.Descending),
                       new SortDescription("DateOccurred", ListSortDirection.Ascending)
                   };
        }

        protected override void OnSorting() {
            // When the user has sorted, Layout ascending and Status descending are appended after
            // the user's columns unless the collection equals the default set.
            if (DataCollectionView.SortDescriptions.Count > 0) {
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting())) {
                    DataCollectionView.SortDescriptions.Add(new SortDescription("Layout", ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Add(new SortDescription("Status", ListSortDirection.Descending));
                }
            }
            else {// When Filters are applied, SortDescriptions is Empty, Default sorting lost, So we need to apply Default SortColumns.
                DefaultSortingWhenNoSorting();
            }
            FormatCurrency(DataCollectionView);
        }

        private void FormatCurrency(System.Collections.IEnumerable results) {
        }

        public override IRibbonControl PrimaryFiltersRibbonView {
            get {
                return _primaryFilterView ?? (_primaryFilterView = new SalesRegisterDetailFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView {
            get {
                return _additionalFiltersView ?? (_additionalFiltersView = new SalesRegisterDetailAdditionalFilters(this));
            }
        }

        /// <summary>
        /// Exposes the provider as the base filter properties type; the cast yields null if the
        /// provider object does not derive from ReportFilterProperties.
        /// </summary>
        public override ReportFilterProperties<RFSalesRegisterDetailDataModel> BaseFilterProperties {
            get {
                return FilterPropertyProvider as ReportFilterProperties<RFSalesRegisterDetailDataModel>;
            }
        }

        public ISalesRegisterDetailFilterProperties FilterPropertyProvider {
            get {
                // Created once, with CardFilters seeded from the SELECTEDCARDS parameter; when
                // that parameter is missing, CardFilters stays null.
                return _saleFilterProperties ??
                       (_saleFilterProperties =
                        new SalesRegisterDetailFilterProperties {
                            CardFilters = GetReportParameter("SELECTEDCARDS", (IEnumerable<int>)null)
                        });
            }
        }

        #endregion
    }
}
