/*
 * Builds the rows of the categories general ledger detail report for a date range and keeps a
 * running ending balance on each row. GetDataParameters stores the date range, the 13th-period
 * option and the whole filter properties object as report parameters. GetDataModels reads them
 * back, fetches rows from RFDataViewModelFactory with the cards filter, and sets
 * Has13PeriodTransaction. Because the running balance depends on row order, it is recomputed
 * whenever the collection is regenerated and after every sort, and OnSorting keeps category,
 * account type and account in the sort so that each account's rows stay together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Localisation.ViewResources;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using System.Linq;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesGeneralLedgerDetailDataViewModel : ReportDataViewModel<RFCategoriesGeneralLedgerDetailDataModel>
    {
        /// <summary>
        /// Set on each data load to true when the chosen 13th-period option is P13 or YTD; it
        /// reflects that option, not the rows themselves.
        /// </summary>
        public bool Has13PeriodTransaction = false;

        public CategoriesGeneralLedgerDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Reads PresumeReportIsSampling only so that its getter runs during construction.
            var makeSureIsInit = this.PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFCategoriesGeneralLedgerDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Both dates must be present; if either is missing, all parameters are rebuilt from
            // the current filters.
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
                dataParameters = this.GetDataParameters();

            // Missing dates default to a range from the first of this month through today.
            var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var displayTransaction = this.GetReportParameter<Period13Options>("13OPTION");

            // Replaces the filter properties with the object stored under FilterPropertyProvider,
            // or a new one when none is stored; the FilterPropertyProvider property then returns
            // this object.
            this._categoriesGeneralLedgerDetailFilterProperties = this.GetReportParameter<CategoriesGeneralLedgerDetailFilterProperties>("FilterPropertyProvider", new CategoriesGeneralLedgerDetailFilterProperties());

            var categoriesGeneralLedgerDetailFilterObj = this.FilterPropertyProvider.CategoriesGeneralLedgerDetailFilterGroup;

            // Of the filter group, only the cards filter is passed to the factory here, and the
            // last argument is null.
            var models = new ObservableCollection<RFCategoriesGeneralLedgerDetailDataModel>(RFDataViewModelFactory.GetCategoriesGeneralLedgerDetail(fromDate, toDate, displayTransaction,
                                                                                                                                                                  categoriesGeneralLedgerDetailFilterObj.CardsFilter,null
                                                                                                                                                                 ));

            var periodType = this._categoriesGeneralLedgerDetailFilterProperties.DisplayTransaction;
            Has13PeriodTransaction = (periodType == Period13Options.P13 || periodType == Period13Options.YTD);

            return models;
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            CalculateEndingBalance(this.DataCollectionView);
        }

        /// <summary>
        /// Walks the rows in view order, so the results depend on the current sort. The balance
        /// restarts whenever AccountId differs from the previous row's, taking that row's
        /// BeginningBalance; debits add and credits subtract. Example: account A with a beginning
        /// balance of 100, a debit of 50 and then a credit of 20 gives 150 and 130; a following row
        /// for account B with a beginning balance of 10 and a credit of 5 gives 5.
        /// </summary>
        private void CalculateEndingBalance(ICollectionView results)
        {
            int? lastAccount = 0;
            decimal balance = decimal.Zero;
            decimal beginningBalance = decimal.Zero;
            foreach (RFCategoriesGeneralLedgerDetailDataModel dataModel in results)
            {
                // A null row ends the walk, and any later rows keep their existing EndingBalance.
                if (dataModel == null)
                    break;

                // Cleared on each row so that the beginning balance is added only on an account's
                // first row.
                beginningBalance = decimal.Zero;

                if (lastAccount != dataModel.AccountId)
                {
                    beginningBalance = dataModel.BeginningBalance;
                    balance = decimal.Zero;
                }
                lastAccount = dataModel.AccountId;
                if (dataModel.Debit != decimal.Zero)
                    balance = beginningBalance + balance + dataModel.Debit;

                if (dataModel.Credit != decimal.Zero)
                    balance = beginningBalance + balance - dataModel.Credit;

                dataModel.EndingBalance = balance;
            }
        }

        /// <summary>
        /// Also stores the whole filter properties object, so GetDataModels can restore it from the
        /// parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter("FROMDATE", this.DateRangeFilter.From);
            this.SetReportParameter("TODATE", this.DateRangeFilter.To);
            this.SetReportParameter("13OPTION", this.FilterPropertyProvider.DisplayTransaction);
            this.SetReportParameter("FilterPropertyProvider", this.FilterPropertyProvider);

            return this.DataParameters;
        }

        /// <summary>
        /// Default order: category number, account type, account identifier, then date, journal
        /// type and identifier within each account.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                  new SortDescription("CategoryNumber", ListSortDirection.Ascending)
                , new SortDescription("AccountType", ListSortDirection.Ascending)
                , new SortDescription("AccountIdentifier", ListSortDirection.Ascending)
                , new SortDescription("Date", ListSortDirection.Ascending)
                , new SortDescription("JournalType", ListSortDirection.Ascending)
                , new SortDescription("Identifier", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// When a sort exists, any missing category number, account type or account identifier key
        /// is inserted at position 0, 1 or 2, while keys already present stay where they are. An
        /// empty sort falls back to the default sorting. Ending balances are then recomputed for
        /// the new order.
        /// </summary>
        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CategoryNumber"))
                    this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CategoryNumber", ListSortDirection.Ascending));
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountType"))
                    this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("AccountType", ListSortDirection.Ascending));
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountIdentifier"))
                    this.DataCollectionView.SortDescriptions.Insert(2, new SortDescription("AccountIdentifier", ListSortDirection.Ascending));
            }
            else
                this.DefaultSortingWhenNoSorting();

            CalculateEndingBalance(DataCollectionView);
        }

        private IRibbonControl _primaryFiltersView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon view is created on first read and then reused.
                if (this._primaryFiltersView == null)
                    this._primaryFiltersView = new CategoriesGeneralLedgerDetailFilterRibbonView(this);

                return this._primaryFiltersView;
            }
        }

        private IReportAdditionalFiltersView _additionalFilters;
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The additional filters window model is created on first read around this view
                // model and then reused.
                if (this._additionalFilters == null)
                    this._additionalFilters = new CategoriesGeneralLedgerDetailAdditionalFiltersViewModel(this);

                return this._additionalFilters;
            }
        }

        public override IRibbonControl DateRangeFilterView { get { return this.DateRangeFilter; } }

        private ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Created once from the stored dates, or the first of this month to today, with
                // PrecloseLet as its only date restriction, then initialised with the sampling
                // flag.
                if (this._DateRangeFilter == null)
                {
                    var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                    var restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.PrecloseLet);
                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.DateRestrictions = restrictions;
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
                }

                return this._DateRangeFilter;
            }
        }

        /// <summary>
        /// StartDate and EndDate read the filter's current range, not the stored parameters.
        /// </summary>
        public DateTime? StartDate { get { return this.DateRangeFilter.From; } }
        public DateTime? EndDate { get { return this.DateRangeFilter.To; } }

        public override ReportFilterProperties<RFCategoriesGeneralLedgerDetailDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        private CategoriesGeneralLedgerDetailFilterProperties _categoriesGeneralLedgerDetailFilterProperties = null;
        public CategoriesGeneralLedgerDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created empty on first read unless GetDataModels has already set the backing
                // field.
                if (this._categoriesGeneralLedgerDetailFilterProperties == null)
                    this._categoriesGeneralLedgerDetailFilterProperties = new CategoriesGeneralLedgerDetailFilterProperties();

                return this._categoriesGeneralLedgerDetailFilterProperties;
            }
        }
    }
}
