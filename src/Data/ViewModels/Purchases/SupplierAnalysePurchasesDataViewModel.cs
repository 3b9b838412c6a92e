/*
 * Builds the supplier analyse purchases report. GetDataModels reads a FROMDATE to TODATE window
 * and asks RFDataViewModelFactory for supplier rows. It keeps the custom list and custom field
 * models that come back with them, then fills in each row's share of total purchases. The shares
 * are recomputed over DataCollectionView each time the data collection is regenerated. The date
 * filter, primary filter ribbon, filter properties and additional filters view are each created on
 * first access and reused after that. SupplierAnalysePurchasesFilterProperties adds a rule that
 * drops rows with zero purchases unless IncludeZeroBalance is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.Database;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesDataViewModel
        : AnalysePurchasesBaseDataViewModel<RFSupplierAnalysePurchasesDataModel>, ICustomFieldAndListDataModel
    {
        /// <summary>
        /// Each of these four fields is filled by its property getter on first access and reused
        /// afterwards.
        /// </summary>
        private ReportFiscalDateRangeFilter _dateFilter;
        private SupplierAnalysePurchasesBaseFilterRibbonView _primaryFilterView;
        private SupplierAnalysePurchasesFilterProperties _analysePurchaseFilterProperties;
        private AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesDataModel> _additionalFiltersView;

        public SupplierAnalysePurchasesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFSupplierAnalysePurchasesDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                // The returned collection is discarded here; the dates below are read through
                // GetReportParameter whether or not this call ran.
                GetDataParameters();
            }

            // With no stored value, the window runs from the first day of the client's current
            // month through the client's today.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            var data = RFDataViewModelFactory.GetSupplierAnalysePurchasesViewModels(fromDate, toDate);
            // The custom list and field models arrive on the returned data object and are exposed
            // through the ICustomFieldAndListDataModel properties.
            CustomListDataModel = data.CustomListDataModel;
            CustomFieldDataModel = data.CustomFieldDataModel;
            // Shares are set on the rows before they are wrapped in the collection that is
            // returned.
            CalculatePercentTotalPurchases(data);

            return new ObservableCollection<RFSupplierAnalysePurchasesDataModel>(data);
        }


        /// <summary>
        /// Built once from the FROMDATE and TODATE current at first access, with Past, Next30Days
        /// and Last30Days as its date restrictions and the seven financial years option on. Later
        /// parameter changes do not rebuild it.
        /// </summary>
        public override ReportFiscalDateRangeFilter DateFilter
        {
            get
            {
                if (_dateFilter==null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>
                                                                  {
                                                                      DateRestrictionType.Past,
                                                                      DateRestrictionType.Next30Days,
                                                                      DateRestrictionType.Last30Days
                                                                  };

                    _dateFilter = new ReportFiscalDateRangeFilter(this, false)
                                      {
                                          DateRestrictions = restrictions,
                                          IsSevenFinacialYearEnabled = true
                                      };
                    _dateFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling, false);
                    _dateFilter.OverridedFinacialYearText = "Analyse Purchases for:";
                }
                return _dateFilter;
            }
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new SupplierAnalysePurchasesBaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Returns the supplier-specific properties, whose BuildFilters adds the zero-purchases
        /// rule to the base filters.
        /// </summary>
        public override IAnalysePurchasesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analysePurchaseFilterProperties == null)
                {
                    _analysePurchaseFilterProperties = new SupplierAnalysePurchasesFilterProperties();
                }
                return _analysePurchaseFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if(_additionalFiltersView == null)
                {
                    _additionalFiltersView = new AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesDataModel>(this);
                }
                return _additionalFiltersView; 
            }
        }

        /// <summary>
        /// Runs the base regeneration first, so the shares are computed over the regenerated
        /// DataCollectionView.
        /// </summary>
        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            CalculatePercentTotalPurchases(DataCollectionView);
        }


        /// <summary>
        /// The total is summed only when multi-currency is off or exactly one currency filter is
        /// chosen. Otherwise it stays 0 and every row's PercentTotalPurchases becomes 0. Every
        /// element must be an RFSupplierAnalysePurchasesDataModel, or the cast throws, and each
        /// TotalPurchasesAmount must have a value because .Value is read.
        /// </summary>
        public void CalculatePercentTotalPurchases(IEnumerable models)
        {
            var totalPurchase = 0m;

            if (!RFDataViewModelFactory.UseMultiCurrency || (FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters != null && FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters.Count() == 1))
            {
                totalPurchase = models.Cast<RFSupplierAnalysePurchasesDataModel>().Sum(a => a.TotalPurchasesAmount.Value);
            }

            foreach (RFSupplierAnalysePurchasesDataModel data in models)
            {
                data.ViewPercentTotalPurchases = CalculationUtility.CalcPercentage(data.TotalPurchasesAmount.Value,
                                                                                   totalPurchase);
                // Stores a fraction, not a percent: a row of 250 against a total of 1000 gets
                // 0.25. The zero check avoids dividing by zero.
                data.PercentTotalPurchases = totalPurchase == 0 ? 0 : data.TotalPurchasesAmount.Value/totalPurchase;
            }
        }

        public IRFCustomListDataModel CustomListDataModel { get; private set; }
        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }
    }

    [Serializable]
    public class SupplierAnalysePurchasesFilterProperties : AnalysePurchasesBaseFilterProperties<RFSupplierAnalysePurchasesDataModel>
    {
        /// <summary>
        /// Starts from the base expression and, when IncludeZeroBalance is false, ANDs in a test
        /// that the purchases amount is not zero.
        /// </summary>
        protected override Expression<Func<RFSupplierAnalysePurchasesDataModel, bool>> BuildFilters()
        {
            var result = base.BuildFilters();

            if (!IncludeZeroBalance)
            {
                result = result.And(a => a.TotalPurchasesAmount.Value != 0);
            }

            return result;
        }
    }

}
