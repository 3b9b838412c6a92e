/*
 * Builds the categories profit and loss report. GetDataModels reads the date range, period,
 * category IDs, consolidation, 13th period and rounding options from report parameters, loads rows
 * from the data view model factory and fills each row's display strings for the selected period
 * and year to date. GetDataParameters writes those values back from the date filter, the filter
 * properties and the data view properties. The date filter, ribbon view, filter properties and
 * data view properties are each created on first access and reused.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq.Expressions;

    using Base;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.Utilities;

    using Microsoft.Windows.Controls.Ribbon;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
    using FilterViews = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

    public class CategoriesProfitAndLossDataViewModel : ReportDataViewModel<RFCategoriesProfitAndLossDataModel>
    {
        private ReportFiscalDateRangeFilter _dateFilter;
        private CategoriesProfitAndLossFilterRibbonView _categoriesProfitAndLossFilterRibbonView;
        private CategoriesProfitAndLossFilterProperties _categoriesFilterProfitAndLossProperties;
        private CategoriesProfitAndLossReportDataViewProperties _dataViewProperties;

        public CategoriesProfitAndLossDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
            var _presetFilter = this.PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFCategoriesProfitAndLossDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date is missing, GetDataParameters writes the current date filter,
            // period and filter values through SetReportParameter before the reads below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = this.GetDataParameters();
            }

            // Defaults to the first of the client's current month through today: on the 15th the
            // range covers the 1st to the 15th.
            var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var period = this.GetReportParameter<FinancialYearTypes>("PERIOD", FinancialYearTypes.ThisYear);
            // A null category list is passed on as is.
            var categoryIds = this.GetReportParameter<IEnumerable<int>>("CATEGORY_IDS", null);
            var isConsolidated = this.GetReportParameter("CONSOLIDATED", false);
            // Read with no explicit default, unlike the other parameters.
            var transactionOption = this.GetReportParameter<Period13Options>("13OPTION");
            var roundToWholeDollar = this.GetReportParameter("RoundToWholeDollar", false);

            // The financial year type goes to the factory as its integer value.
            var data = RFDataViewModelFactory.GetCategoriesProfitAndLoss(fromDate, toDate, (int)period, categoryIds, isConsolidated, transactionOption);

            // Formats balances before the rows are wrapped in the collection handed to the view.
            this.PresetModelBalances(data, roundToWholeDollar);

            return new ObservableCollection<RFCategoriesProfitAndLossDataModel>(data);
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortCust = new SortDescriptionCollection();
            // Orders rows by category number, then account type, then formatted account number
            // within each type.
            var sd = new SortDescription("Category.CategoryNumber", ListSortDirection.Ascending);
            var sd1 = new SortDescription("Account.AccountType", ListSortDirection.Ascending );
            var sd2 = new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending);

            sortCust.Add(sd);
            sortCust.Add(sd1);
            sortCust.Add(sd2);

            return sortCust;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading DateFilter here creates it on first use, seeded from any FROMDATE and TODATE
            // already present.
            this.SetReportParameter("FROMDATE", this.DateFilter.From);
            this.SetReportParameter("TODATE", this.DateFilter.To);
            this.SetReportParameter("PERIOD", this.DateFilter.SelectedFinancialYearType);
            // The 13th period option, consolidation and category IDs come from the filter window
            // properties.
            this.SetReportParameter("13OPTION", this.FilterPropertyProvider.DisplayTransaction);
            this.SetReportParameter("CONSOLIDATED", this.FilterPropertyProvider.IsConsolidated);
            this.SetReportParameter("CATEGORY_IDS", this.FilterPropertyProvider.CategoriesFilters);
            // Rounding comes from the data view properties, not the filter properties, and is read
            // back in GetDataModels to format balances.
            this.SetReportParameter("RoundToWholeDollar", this.DataViewProperties.RoundToWholeDollar);

            return this.DataParameters;
        }

        #region Filter Views

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateFilter;
            }
        }

        public ReportFiscalDateRangeFilter DateFilter
        {
            get
            {
                if (this._dateFilter == null)
                {
                    // Uses the same defaults as GetDataModels, so the filter and the loaded data
                    // start on the same range.
                    var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    // remove the All Dates option since we can not implement this type of report (13 period) for 
                    // all dates. We will not be able to produce balances for any dates prior (so its empty)
                    var restrictedDateOptions = new List<DateRestrictionType>
                                {
                                    DateRestrictionType.AllTime,
                                    DateRestrictionType.AllDates,
                                    DateRestrictionType.Last12Months
                                };

                    this._dateFilter = new ReportFiscalDateRangeFilter(this, true)
                    {
                        DateRestrictions = restrictedDateOptions
                    };

                    // Initialised once, after construction, with the stored or default range and
                    // the sampling flag.
                    this._dateFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
                }

                return this._dateFilter;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return this.CategoriesProfitAndLossFilterRibbonView;
            }
        }

        #endregion

        #region Filter Properties

        private CategoriesProfitAndLossFilterRibbonView CategoriesProfitAndLossFilterRibbonView
        {
            get
            {
                if (this._categoriesProfitAndLossFilterRibbonView == null)
                {
                    // Created once with this view model and returned through
                    // PrimaryFiltersRibbonView.
                    this._categoriesProfitAndLossFilterRibbonView = new CategoriesProfitAndLossFilterRibbonView(this);
                }

                return this._categoriesProfitAndLossFilterRibbonView;
            }
        }

        public override ReportFilterProperties<RFCategoriesProfitAndLossDataModel> BaseFilterProperties
        {
            get
            {
                // The base class works with the same instance that GetDataParameters reads.
                return this.FilterPropertyProvider;
            }
        }

        public CategoriesProfitAndLossFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._categoriesFilterProfitAndLossProperties == null)
                {
                    // The constructor resets itself, so a new instance starts at Include, no
                    // categories and not consolidated.
                    this._categoriesFilterProfitAndLossProperties = new CategoriesProfitAndLossFilterProperties();
                }

                return this._categoriesFilterProfitAndLossProperties;
            }
        }

        #endregion

        #region Data PV Filters

        public override ReportDataViewProperties<RFCategoriesProfitAndLossDataModel> BaseDataViewProperties
        {
            get
            {
                // The base class shares this instance with GetDataParameters, which reads its
                // rounding flag.
                return this.DataViewProperties;
            }
        }

        public CategoriesProfitAndLossReportDataViewProperties DataViewProperties
        {
            get
            {
                if (this._dataViewProperties == null)
                {
                    this._dataViewProperties = new CategoriesProfitAndLossReportDataViewProperties();
                }

                return this._dataViewProperties;
            }
        }

        #endregion

        private void PresetModelBalances(IEnumerable models, Boolean roundToWholeDollar)
        {
            // The foreach casts each element, so any element not of this model type throws
            // InvalidCastException.
            foreach (RFCategoriesProfitAndLossDataModel model in models)
            {
                // Both amounts use the same rounding flag, so the period and year-to-date columns
                // always match in format.
                model.SelectedPeriodDisplay = model.SelectedPeriod.FormatCurrency(roundToWholeDollar);
                model.YearToDateDisplay = model.YearToDate.FormatCurrency(roundToWholeDollar);
            }
        }
    }
}
