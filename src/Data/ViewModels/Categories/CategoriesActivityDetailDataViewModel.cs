/*
 * Loads the rows of the categories activity detail report and supplies its ribbon, date-range and
 * additional-filter views. The report parameters are the shared state between the two halves.
 * GetDataParameters writes the date range, the 13th-period option and the filter provider into
 * them. GetDataModels reads them back, and when no dates are stored it uses the first of this
 * month through today. The views and the filter provider are created lazily and cached, and
 * GetDataModels replaces the cached provider with the one read from the parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    public class CategoriesActivityDetailDataViewModel : ReportDataViewModel<RFCategoriesActivityDetailDataModel>
    {
        /// <summary>
        /// Set by GetDataModels: true when any loaded row has IsP13FlagOn. It is false after an
        /// empty load and before the first load.
        /// </summary>
        public bool Has13PeriodTransaction;
        private CategoriesActivityDetailFilterRibbonView _categoriesActivityDetailFilterRibbonView;
        private IReportAdditionalFiltersView _additionalFilters;
        private ReportDateRangeFilter _DateRangeFilter;
        private CategoriesActivityDetailFilterProperties _categoriesActivityDetailFilterProperties;

        public CategoriesActivityDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // The result is discarded, so only the evaluation of the getter matters here.
            bool ignore = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFCategoriesActivityDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If either date is missing, GetDataParameters stores the current date range and
            // filter state as report parameters. The reads below then pick those up.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Default when nothing is stored: on the 17th of a month the range runs from the 1st
            // to the 17th.
            DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            Period13Options displayTransaction = GetReportParameter<Period13Options>("13OPTION");
            // This overwrites the cached provider with the stored one, or with a new empty one if
            // none is stored. Filter settings that were never written into the parameters are lost
            // here.
            _categoriesActivityDetailFilterProperties = GetReportParameter("FilterPropertyProvider", new CategoriesActivityDetailFilterProperties());
            CategoriesActivityDetailFilterGroup filterproperties = FilterPropertyProvider.CategoriesActivityDetailFilterGroup;
            // Of the filter group, only the cards filter is passed to the service call.
            var models = new ObservableCollection<RFCategoriesActivityDetailDataModel>(DataModelsService.RFDataViewModelFactory.GetCategoriesActivityDetail(fromDate, toDate, displayTransaction, filterproperties.CardsFilter));
            Has13PeriodTransaction = models.Any(a => a.IsP13FlagOn);            
            return models;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading DateRangeFilter may create it. Creation reads FROMDATE/TODATE before these
            // lines write them.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("13OPTION", FilterPropertyProvider.DisplayTransaction);
            SetReportParameter("FilterPropertyProvider", FilterPropertyProvider);
            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are ordered by account, then category, date, journal type and identifier.
            var sortDescriptionCollection = new SortDescriptionCollection
            {
                new SortDescription("DisplayAccountNumber", ListSortDirection.Ascending),
                new SortDescription("CategoryNumber", ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("JournalType", ListSortDirection.Ascending),
                new SortDescription("Identifier", ListSortDirection.Ascending)
            };
            return sortDescriptionCollection;
        }

        protected override void OnSorting()
        {
            // Inserting at index 0 keeps account number as the primary key, ahead of any sort
            // descriptions already present.
            DataCollectionView.SortDescriptions.Insert(0, new SortDescription("DisplayAccountNumber", ListSortDirection.Ascending));
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            { return CategoriesActivityDetailFilterRibbonView; }
        }

        /// <summary>
        /// The ribbon view is created on first access with this view model and then reused.
        /// </summary>
        private CategoriesActivityDetailFilterRibbonView CategoriesActivityDetailFilterRibbonView
        {
            get
            {
                if (_categoriesActivityDetailFilterRibbonView == null)
                {
                    _categoriesActivityDetailFilterRibbonView = new CategoriesActivityDetailFilterRibbonView(this);
                }
                return _categoriesActivityDetailFilterRibbonView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                {
                    _additionalFilters = new CategoriesActivityDetailAdditionalFiltersViewModel(this);
                }
                return _additionalFilters;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// The filter is built once. It hides the LastYear restriction and seeds its range from the
        /// stored dates, or from the first of this month through today.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    IList<DateRestrictionType> hideTypeList = new List<DateRestrictionType>();
                    hideTypeList.Add(DateRestrictionType.LastYear);

                    _DateRangeFilter = new ReportDateRangeFilter(this) { DateRestrictions = hideTypeList };
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        public override ReportFilterProperties<RFCategoriesActivityDetailDataModel> BaseFilterProperties
        {
            get
            { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Creates an empty provider when none exists yet. This keeps GetDataParameters and the
        /// additional filters view from seeing null before the first load.
        /// </summary>
        public CategoriesActivityDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_categoriesActivityDetailFilterProperties == null)
                {
                    _categoriesActivityDetailFilterProperties = new CategoriesActivityDetailFilterProperties();
                }
                return _categoriesActivityDetailFilterProperties;
            }
        }
    }
}
