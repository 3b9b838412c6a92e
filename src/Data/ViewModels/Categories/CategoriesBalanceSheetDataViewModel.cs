/*
 * Builds the rows of a categories balance sheet report as of one date. Filter state lives in three
 * lazily created objects: a fiscal date filter, the category filter properties and the rounding
 * view properties. GetDataParameters copies their values into report parameters, and GetDataModels
 * reads those parameters back, with defaults, to fetch rows from RFDataViewModelFactory. Before
 * the rows are returned, each row's display string is formatted and Has13PeriodTransaction is set
 * from them. GetNetAssets then sums the loaded rows as income minus expense, either for one
 * category or for all of them.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesBalanceSheetDataViewModel :ReportDataViewModel<RFCategoriesBalanceSheetDataModel>
    {   

        #region fields

        /// <summary>
        /// Set by GetDataModels to true when any fetched row has its P13 flag on, and stays false
        /// until data has been loaded.
        /// </summary>
        public bool Has13PeriodTransaction = false;
        /// <summary>
        /// Backing field for FilterPropertyProvider, created on first read.
        /// </summary>
        private CategoriesBalanceSheetFilterProperties _categoriesFilterBalanceSheetProperties = null;
        
        #region consts
        /// <summary>
        /// Report parameter key under which the round-to-whole-dollar choice is stored by
        /// GetDataParameters and read back by GetDataModels.
        /// </summary>
        public const string ROUND_WHOLEDOLLAR = "RoundToWholeDollar";
        #endregion

        #endregion

        #region constructors

        public CategoriesBalanceSheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
            // Reads PresumeReportIsSampling only so that its getter runs during construction; the
            // value itself is discarded.
            var makeSureIsInit = this.PresumeReportIsSampling;
        }

        /// <summary>
        /// Writes each row's SelectedPeriodDisplay from SelectedPeriod, formatted with or without
        /// whole-dollar rounding.
        /// </summary>
        private void PresetModelBalances(IEnumerable models, bool roundToWholeDollar)
        {
            // Each element is cast to RFCategoriesBalanceSheetDataModel, so an element of any
            // other type throws here.
            foreach (RFCategoriesBalanceSheetDataModel model in models)
                model.SelectedPeriodDisplay = model.SelectedPeriod.FormatCurrency(roundToWholeDollar);
        }

        /// <summary>
        /// Sums net assets over the view's source collection rather than the filtered view. When
        /// consolidated, every row counts; otherwise only rows whose CategoryID equals categoryId
        /// count. Example: an income row of 100.005 and an expense row of 40.125 in the category
        /// round to 100.01 and 40.13, giving 59.88.
        /// </summary>
        public decimal GetNetAssets(int? categoryId, bool isConsolidated)
        {
            if (isConsolidated)
                return this.DataCollectionView.SourceCollection.Cast<RFCategoriesBalanceSheetDataModel>().Sum(a => GetNetAssetsValue(a));
      
            return this.DataCollectionView.SourceCollection.Cast<RFCategoriesBalanceSheetDataModel>().Where(a => a.CategoryID == categoryId).Sum(a => GetNetAssetsValue(a));
        }

        private decimal GetNetAssetsValue(RFCategoriesBalanceSheetDataModel model)
        {
            // Income counts as positive and expense as negative, each rounded to two places with
            // midpoints away from zero. Any other account type adds zero, so it leaves the total
            // unchanged.
            switch ((AccountType)model.AccountType)
            {
                case AccountType.Expense:
                    return -Math.Round(model.SelectedPeriod, 2, MidpointRounding.AwayFromZero);
                case AccountType.Income:
                    return Math.Round(model.SelectedPeriod, 2, MidpointRounding.AwayFromZero);
                default:
                    return decimal.Zero;
            }
            
        }
        #endregion

        #region methods

        protected override ObservableCollection<RFCategoriesBalanceSheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When ASOFDATE is missing, the parameters are rebuilt from the current filters, which
            // also stores them as report parameters for the reads below.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
                dataParameters = this.GetDataParameters();

            // Each value falls back to a default when its parameter is absent: today for the date,
            // this year for the period, not consolidated, and no rounding.
            DateTime asOfDate = this.GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());
            FinancialYearTypes financialYearType = this.GetReportParameter<FinancialYearTypes>("PERIOD", FinancialYearTypes.ThisYear);
            IEnumerable<int> filterIDS = this.GetReportParameter<IEnumerable<int>>("CATEGORY_IDS");
            bool consolidated = this.GetReportParameter<bool>("CONSOLIDATED", false);
            Period13Options displayTransaction = this.GetReportParameter<Period13Options>("13OPTION");
            bool roundToWholeDollar = this.GetReportParameter<bool>(ROUND_WHOLEDOLLAR, false);
            IEnumerable<RFCategoriesBalanceSheetDataModel> models = RFDataViewModelFactory.GetCategoriesBalanceSheet(asOfDate, (int)financialYearType, 
                                                                                                        filterIDS, consolidated, displayTransaction);

            // Computed from the rows just fetched, so the flag describes the data this call
            // returns.
            Has13PeriodTransaction = models.Any(a => a.IsP13FlagOn);
            PresetModelBalances(models, roundToWholeDollar);

            return new ObservableCollection<RFCategoriesBalanceSheetDataModel>(models);
        }

        /// <summary>
        /// Sorts by the category identifier on the grouping object, then by account type, then by
        /// display account number.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                  new SortDescription("CategoriesBalanceSheetCategoriesGroupingDataModel.CategoriesIdentifier", ListSortDirection.Ascending)
                , new SortDescription("AccountTypeID", ListSortDirection.Ascending)
                , new SortDescription("DisplayAccountNumber", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Copies the date filter, the filter properties and the rounding choice into report
        /// parameters under the keys GetDataModels reads, then returns the whole parameter
        /// collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter("ASOFDATE", this.DateFilter.AsOfDate);
            this.SetReportParameter("PERIOD", this.DateFilter.SelectedFinancialYearType);
            this.SetReportParameter("13OPTION", this.FilterPropertyProvider.DisplayTransaction);
            this.SetReportParameter("CONSOLIDATED", this.FilterPropertyProvider.IsConsolidated);
            this.SetReportParameter("CATEGORY_IDS", this.FilterPropertyProvider.CategoriesFilters);
            this.SetReportParameter(ROUND_WHOLEDOLLAR, this.DataViewProperties.RoundToWholeDollar);

            return this.DataParameters;
        }

        #endregion

        #region properties

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        private ReportFiscalDateFilter _DateFilter;
        public ReportFiscalDateFilter DateFilter
        {
            get
            {
                // Created once, starting from the stored ASOFDATE or today, and allowing both
                // NotRestricted and PrecloseLet dates.
                if (this._DateFilter == null)
                {
                    var restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.NotRestricted);
                    restrictions.Add(DateRestrictionType.PrecloseLet);
                    this._DateFilter = new ReportFiscalDateFilter(this,
                                                                    this.GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()),
                                                                    this.PresumeReportIsSampling,
                                                                    false);
                    this._DateFilter.DateRestrictions = restrictions;
                }

                return this._DateFilter;
            }
        }

        /// <summary>
        /// AsOfDate and FiscalYearType read directly from DateFilter, so they reflect the filter's
        /// current choice rather than the stored parameters.
        /// </summary>
        public DateTime AsOfDate
        {
            get { return this.DateFilter.AsOfDate; }
        }

        public FinancialYearTypes FiscalYearType
        {
            get { return this.DateFilter.SelectedFinancialYearType; }
        }

        private IRibbonControl _primaryFiltersView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon view is created on first read and then reused.
                if (this._primaryFiltersView == null)
                    this._primaryFiltersView = new CategoriesBalanceSheetFilterRibbonView(this);

                return this._primaryFiltersView;
            }
        }

        public override ReportFilterProperties<RFCategoriesBalanceSheetDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        public CategoriesBalanceSheetFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created with reset values on first read; GetDataParameters reads its
                // consolidation, category and 13th-period values.
                if (this._categoriesFilterBalanceSheetProperties == null)
                    this._categoriesFilterBalanceSheetProperties = new CategoriesBalanceSheetFilterProperties();

                return this._categoriesFilterBalanceSheetProperties;
            }
        }

        public override ReportDataViewProperties<RFCategoriesBalanceSheetDataModel> BaseDataViewProperties
        {
            get
            {
                return this.DataViewProperties;
            }
        }

        private CategoriesBalanceSheetReportDataViewProperties _dataViewProperties = null;
        public CategoriesBalanceSheetReportDataViewProperties DataViewProperties
        {
            get 
            {
                // Created on first read with rounding off; GetDataParameters reads its
                // RoundToWholeDollar value.
                if (this._dataViewProperties == null)
                    this._dataViewProperties = new CategoriesBalanceSheetReportDataViewProperties();

                return this._dataViewProperties;
            }
        }
        #endregion
    }
}
