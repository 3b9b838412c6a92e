/*
 * Supplies the supplier purchase comparison report, which sets a user-selected date range against
 * the same range moved into the current financial year. The constructor seeds a start and end date
 * from the incoming parameters. A fiscal-period date filter is built lazily from those dates and
 * then becomes the source of the selected range. GetDataParameters turns the filter into four
 * dated parameters: two for the selected range and two for its shifted copy. GetDataModels reads
 * those four values, rebuilding them from the filter when any is missing, and then asks
 * RFDataViewModelFactory for the rows.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.SaleOrder;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Utilities.Sorting;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesFYComparisonDataViewModel : AnalysePurchasesBaseDataViewModel<RFSupplierAnalysePurchasesFYComparisonDataModel>
    {
        /// <summary>
        /// The SELECTED keys carry the dates picked in the filter. The THISYEAR keys carry that
        /// range moved into the current financial year, as computed by ThisYearStartDate and
        /// ThisYearEndDate.
        /// </summary>
        public const string ParamKey_FromDate = "SELECTED_FROMDATE";
        public const string ParamKey_ToDate = "SELECTED_TODATE";
        public const string ParamKey_ThisYearFromDate = "THISYEAR_FROMDATE";
        public const string ParamKey_ThisYearToDate = "THISYEAR_TODATE";

        ReportFiscalPeriodRangeFilter _DateFilter;
        SupplierAnalysePurchasesBaseFilterRibbonView _primaryFilterView;

        IAnalysePurchasesBaseFilterProperties _analysePurchaseFilterProperties;
        AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesFYComparisonDataModel> _AdditionalFiltersView;

        /// <summary>
        /// Both seeds default to the client's today. They only matter until DateFilter is first
        /// built, since they become its initial range.
        /// </summary>
        private DateTime fromDate = DateUtility.TodayForClient();
        private DateTime toDate = DateUtility.TodayForClient();

        public SupplierAnalysePurchasesFYComparisonDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // In sampling mode the parameters are ignored, so the filter later starts with today's
            // date at both ends.
            if (this.PresumeReportIsSampling) return;

            // Both keys must be present. With only one of them, neither seed is taken, so the
            // range is never half-read.
            if (dataParameters != null && dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_FromDate) && dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ToDate))
            {
                this.fromDate = this.GetReportParameter<DateTime>(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_FromDate);
                this.toDate = this.GetReportParameter<DateTime>(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ToDate);
            }
        }


        protected override ObservableCollection<RFSupplierAnalysePurchasesFYComparisonDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The card list is read before dataParameters may be replaced below, so a Cards entry
            // still applies when the dates are rebuilt. A value that is not an IEnumerable<int>
            // becomes null through the as cast.
            if (dataParameters != null && dataParameters.ContainsKey("Cards"))
            {
                FilterPropertyProvider.CardFilters = dataParameters["Cards"] as IEnumerable<int>;
            }

            // If any of the four dates is absent, the whole incoming collection is replaced by one
            // rebuilt from the current filter state. Partial date sets are therefore never mixed
            // with filter values.
            if (dataParameters == null || !dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ThisYearFromDate)
                || !dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ThisYearToDate)
                || !dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_FromDate)
                || !dataParameters.ContainsKey(SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ToDate))
            {
                dataParameters = GetDataParameters();
            }

            // The casts expect boxed DateTime values; a value of another type throws
            // InvalidCastException.
            DateTime thisFromDate = (DateTime)dataParameters[SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ThisYearFromDate];
            DateTime thisToDate = (DateTime)dataParameters[SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ThisYearToDate];
            DateTime fromDate = (DateTime)dataParameters[SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_FromDate];
            DateTime toDate = (DateTime)dataParameters[SupplierAnalysePurchasesFYComparisonDataViewModel.ParamKey_ToDate];

            return new ObservableCollection<RFSupplierAnalysePurchasesFYComparisonDataModel>(RFDataViewModelFactory.GetSupplierAnalysePurchasesFYComparisonViewModels(thisFromDate, thisToDate, fromDate, toDate));
        }

        public override VALNEVIK.Huxley.RF.API.Core.ViewModels.RFDataParameterCollection GetDataParameters()
        {
            // A fresh collection is built on each call, so Add never meets an existing key. The
            // ThisYear values are derived from the selected ones on every call.
            var dataParams = new RFDataParameterCollection();
            dataParams.Add(ParamKey_ThisYearFromDate, this.ThisYearStartDate);
            dataParams.Add(ParamKey_ThisYearToDate, this.ThisYearEndDate);
            dataParams.Add(ParamKey_FromDate, this.SelectedStartDate);
            dataParams.Add(ParamKey_ToDate, this.SelectedEndDate);

            return dataParams;
        }

        #region DateRange View

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                // Shares the lazily built DateFilter, so whichever of the two properties is read
                // first creates it.
                return this.DateFilter;
            }
        }


        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // Built once from the constructor's seed dates, so later calls reuse the same
                // filter and its current From and To.
                if (_DateFilter == null)
                {
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.LastNYearsAndXMonths);
                    dateRestrictions.Add(DateRestrictionType.CurrentYearPlusLastMonthCurrentYearLater);
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, false, fromDate, toDate, this.PresumeReportIsSampling, true, true, false);
                    _DateFilter.DateRestrictions = dateRestrictions;
                    _DateFilter.OverridedFinacialYearText = "This Year vs.";
                }

                return _DateFilter;
            }

        }

        public DateTime ThisYearStartDate
        {
            get
            {
                // The shift is the number of financial years between the current one and the one
                // holding the selected start. Example: if GetFiscalYear returns 2022 for 1 Jul
                // 2021 and CurrentFinancialYear is 2024, the shift is 2 and the result is 1 Jul
                // 2023. AddYears turns 29 Feb into 28 Feb when the target year is not a leap year.
                int financialDiffYear = RFDataViewModelFactory.CurrentFinancialYear -  RFDataViewModelFactory.GetFiscalYear(SelectedStartDate);

                return SelectedStartDate.AddYears(financialDiffYear);
            }
        }

        public DateTime ThisYearEndDate
        {
            get
            {
                // Based on the fiscal year of the start date, so both ends of the range shift
                // by the same amount.
                int financialDiffYear = RFDataViewModelFactory.CurrentFinancialYear - RFDataViewModelFactory.GetFiscalYear(SelectedStartDate);

                return SelectedEndDate.AddYears(financialDiffYear);
            }
        }

        public DateTime SelectedStartDate
        {
            get
            {
                return this.DateFilter.From;
            }
        }
        public DateTime SelectedEndDate
        {
            get
            {
                return this.DateFilter.To;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return this.DateFilter.SelectedFinancialYear;
            }
        }

        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Each of these views and providers is created on first access and then reused for
                // the life of this view model.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new SupplierAnalysePurchasesBaseFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override IAnalysePurchasesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analysePurchaseFilterProperties == null)
                {
                    // Unlike the multi-period report, these filter properties get no reference
                    // back to this view model.
                    _analysePurchaseFilterProperties = new SupplierAnalysePurchasesFYComparisonFilterProperties();
                }

                return _analysePurchaseFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesFYComparisonDataModel>(this);
                }

                return _AdditionalFiltersView;
            }
        }

        /// <summary>
        /// Returns the custom list label for the list at customListIndex.
        /// </summary>
        /// <param name="customListIndex">The index of the list to be returned.</param>
        /// <returns></returns>
        public string GetCustomListTitle(int customListIndex)
        {
            // The first argument is fixed at 3 here and in GetCustomFieldTitle; the index is
            // passed through unchanged.
            return RFDataViewModelFactory.GetCustomLabel(3, customListIndex).ListName;
        }

        /// <summary>
        /// Returns the custom field label for the field at fieldIndex.
        /// </summary>
        /// <param name="fieldIndex">The index of the field to be returned.</param>
        /// <returns></returns>
        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(3, fieldIndex);
        }

       
    }
}
