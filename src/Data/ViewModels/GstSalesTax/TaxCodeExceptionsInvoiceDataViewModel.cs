/*
 * Builds the invoice-basis tax code exceptions report. The view model gathers the date range,
 * default code type, transaction type and status into report parameters, fetches rows from
 * RFDataViewModelFactory and supplies their default sort order. An additional-filters view model
 * binds the filter group's range and selection properties to the window's mapping keys. Unlike the
 * cash report, the parameters are taken from FilterPropertyProvider rather than from the ribbon
 * view. The date range filter, ribbon view, additional filters view and filter properties are each
 * created on first access and kept afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.IAPI.Models.Reporting.Generator;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
#region ReportView ViewModelImplementation
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    public class TaxCodeExceptionsInvoiceDataViewModel : ReportDataViewModel<RFTaxCodeExceptionsInvoiceDataModel>
    {
        /// <summary>
        /// Parameter key for the default tax code type. It is stored from the filter properties and
        /// read back as an int, with AccountCode as the fallback.
        /// </summary>
        public const string ParamKey_DefTaxCodeType = "DEFAULTTAXCODETYPE";
        /// <summary>
        /// Parameter key that holds the filter properties' SelectedTxnType. It is read back with 0
        /// as the fallback.
        /// </summary>
        public const string ParamKey_SelectedTaxType = "SELECTEDTAXTYPE";
        /// <summary>
        /// Parameter key for the selected status. SalePurchaseReportStatus.Any is used when it is
        /// absent.
        /// </summary>
        public const string ParamKey_SelectedStatusType = "SELECTEDSTATUSTYPE";
        
        private TaxCodeExceptionsInvoiceAdditionalFiltersViewModel _AdditionalFiltersView = null;
        private ReportDateRangeFilter _DateRangeFilter = null;
        private IRibbonControl _primaryFilterView;
        private TaxCodeExceptionsInvoiceFilterProperties _taxCodeExceptionsInvoiceFilterProperties;

        #region CONSTRUCTOR
        public TaxCodeExceptionsInvoiceDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters): base(context, dataParameters)
        {
        }
        #endregion
        #region GetDataModels
        protected override ObservableCollection<RFTaxCodeExceptionsInvoiceDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // All five keys must be present. If any one is missing, every parameter is rewritten
            // from the current date range and filter properties, so a partial set is replaced as a
            // whole.
            if (dataParameters == null || 
                !dataParameters.ContainsKey(ReportParameterNames.FROMDATE) || 
                !dataParameters.ContainsKey(ReportParameterNames.TODATE) || 
                !dataParameters.ContainsKey(ParamKey_DefTaxCodeType) || 
                !dataParameters.ContainsKey(ParamKey_SelectedStatusType) || 
                !dataParameters.ContainsKey(ParamKey_SelectedTaxType))
            {
                dataParameters = GetDataParameters();
            }
            var fromDate = GetReportParameter(ReportParameterNames.FROMDATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter(ReportParameterNames.TODATE, DateUtility.TodayForClient());
            var selectedTxnType = GetReportParameter(ParamKey_SelectedTaxType, 0);
            var status = GetReportParameter(ParamKey_SelectedStatusType, SalePurchaseReportStatus.Any);
            // The code type is passed on as an int. With no stored value, it is the underlying
            // value of AccountCode.
            var defaultCodeType = (int)GetReportParameter(ParamKey_DefTaxCodeType, DefaultCodeType.AccountCode);


            var taxCodeExceptionDataModels = RFDataViewModelFactory.GetTaxCodeExceptionsInvoiceViewModels(fromDate, toDate, selectedTxnType, status, defaultCodeType);
            return new ObservableCollection<RFTaxCodeExceptionsInvoiceDataModel>(taxCodeExceptionDataModels);
        }
        #endregion
        #region GetDataParameters
        /// <summary>
        /// Stores the date range and the filter properties' code type, transaction type and status,
        /// then returns the shared collection. Touching DateRangeFilter or FilterPropertyProvider
        /// here creates them if needed.
        /// </summary>
        override public RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter(ReportParameterNames.FROMDATE, DateRangeFilter.From);
            SetReportParameter(ReportParameterNames.TODATE, DateRangeFilter.To);
            SetReportParameter(ParamKey_DefTaxCodeType, FilterPropertyProvider.SelectedDefaultCodeType);
            SetReportParameter(ParamKey_SelectedTaxType, FilterPropertyProvider.SelectedTxnType);
            SetReportParameter(ParamKey_SelectedStatusType, FilterPropertyProvider.SelectedStatusType);
            return DataParameters;
        }
        #endregion
        #region GetDefaultSorting
        /// <summary>
        /// Sorts by date, journal type, ID number, Id and line number, in that precedence. Unlike
        /// the cash report, there is no IsP13 key, and Id is used in place of EventId.
        /// </summary>
        override public SortDescriptionCollection GetDefaultSorting()
        {
            var sdc = new SortDescriptionCollection();
            var sd1 = new SortDescription("Date", ListSortDirection.Ascending);
            var sd2 = new SortDescription("JournalType", ListSortDirection.Ascending);
            var sd3 = new SortDescription("IdNumber", ListSortDirection.Ascending);
            var sd4 = new SortDescription("Id", ListSortDirection.Ascending);
            var sd5 = new SortDescription("LineNumber", ListSortDirection.Ascending);

            sdc.Add(sd1);
            sdc.Add(sd2);
            sdc.Add(sd3);
            sdc.Add(sd4);
            sdc.Add(sd5);
            return sdc;
        }
        #endregion


        #region Properties
        #region ReportHeader Views

        /// <summary>
        /// Created once and bound to this view model. Its committing list reads the filter group
        /// from FilterPropertyProvider.
        /// </summary>
        override public IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new TaxCodeExceptionsInvoiceAdditionalFiltersViewModel(this);
                }
                return _AdditionalFiltersView;
            }
        }

        override public IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }
        /// <summary>
        /// Built once from the stored FROMDATE and TODATE parameters. It defaults to the first of
        /// the client's current month through to today, with an empty restriction list and
        /// PresumeReportIsSampling passed to InitialiseDateRanges.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    DateTime fromDate = GetReportParameter(ReportParameterNames.FROMDATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime toDate = GetReportParameter(ReportParameterNames.TODATE, DateUtility.TodayForClient());
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.DateRestrictions = dateRestrictions;
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }
        /// <summary>
        /// From date accessor
        /// </summary>
        public DateTime? StartDate => DateRangeFilter.From;

        /// <summary>
        /// To date accessor
        /// </summary>
        public DateTime? EndDate => DateRangeFilter.To;
        #endregion

        #region ReportFilter Views

        /// <summary>
        /// Lazily creates the invoice filter ribbon view, which is kept for later accesses.
        /// </summary>
        override public IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new TaxCodeExceptionsInvoiceFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }
        #endregion
        #region (Filter) Reset methods
        /// <summary>
        /// Resets the invoice filter properties first, then lets the base class complete its reset.
        /// </summary>
        override public void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #endregion
        #endregion

        #region Additional Members
        #region ReportFilterProperty provider
        public override ReportFilterProperties<RFTaxCodeExceptionsInvoiceDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Created on first access. IncludeZeroBalance is seeded from the stored INCLUDEZEROBALANCE
        /// parameter, or false if it is absent. GetDataParameters does not write this value back.
        /// </summary>
        public TaxCodeExceptionsInvoiceFilterProperties FilterPropertyProvider => _taxCodeExceptionsInvoiceFilterProperties ?? (_taxCodeExceptionsInvoiceFilterProperties = new TaxCodeExceptionsInvoiceFilterProperties
        {
            IncludeZeroBalance = GetReportParameter("INCLUDEZEROBALANCE", false)
        });

        #endregion
        #endregion /* - Additional Members - */

    }

    #region ViewModel, FilterProperties Definition
    

    /// <summary>
    /// Supplies the additional filters window for the invoice report. It is typed to its data view
    /// model and to TaxCodeExceptionsInvoiceAdditionalFilterView.
    /// </summary>
    public class TaxCodeExceptionsInvoiceAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<TaxCodeExceptionsInvoiceDataViewModel, TaxCodeExceptionsInvoiceAdditionalFilterView>
    {
        public TaxCodeExceptionsInvoiceAdditionalFiltersViewModel(TaxCodeExceptionsInvoiceDataViewModel dvm)
            : base(dvm)
        {
        }
        #region Mapping
        /// <summary>
        /// Pairs each filter-group property with the mapping key of a window control. There are
        /// from/to pairs for ID, amount, promised date and card reference, plus selection lists for
        /// categories, salespeople, referral sources, shipping methods and currencies. The card
        /// reference pair uses the view's CustomerPO keys.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // Every entry refers to this single filter group, taken from the data view model's
            // filter properties.
            var p = DataViewModel.FilterPropertyProvider.TaxCodeExceptionsInvoiceFilterGroup;

            list.Set(p, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
            list.Set(p, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);

            list.Set(p, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
            list.Set(p, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);

            list.Set(p, obj => obj.PromisedDateFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            list.Set(p, obj => obj.PromisedDateToFilter, DateRangeFilter.MappingKeys.DateTo);

            list.Set(p, obj => obj.ReferenceForCardFromFilter, TaxCodeExceptionsInvoiceAdditionalFilterView.MappingKeys.CustomerPOFrom);
            list.Set(p, obj => obj.ReferenceForCardToFilter, TaxCodeExceptionsInvoiceAdditionalFilterView.MappingKeys.CustomerPOTo);

            list.Set(p, obj => obj.CategoryFilters, CategoriesSelectionWindow.MappingKeys.Categories);
            list.Set(p, obj => obj.SalePersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            list.Set(p, obj => obj.ReferralSourceFilters, ReferralSourceSelectionWindow.MappingKeys.ReferralSourceIds);
            list.Set(p, obj => obj.ShippingMethodFilters, ShippingMethodSelectionWindow.MappingKeys.ShippingMethodIds);
            list.Set(p, obj => obj.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return list;
        }
        #endregion
    }
    #endregion ViewModel, FilterProperties Definition

}  // namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
 #endregion
