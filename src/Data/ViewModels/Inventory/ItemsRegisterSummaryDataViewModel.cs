/*
 * Drives the items register summary report: it loads rows from the data factory for a single as-of
 * date and supplies the ribbon, date and additional-filter views. The date makes a round trip.
 * GetDataParameters copies the date filter's AsOfDate into the "ASOFDATE" report parameter.
 * GetItemRegisterSummaryDataModels then reads that parameter back into the filter properties
 * before the factory is queried. Filter views and the filter provider are created lazily, once per
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Localisation;
using VALNEVIK.Huxley.RF.API.Localisation.Resources;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ItemsRegisterSummaryDataViewModel : ReportDataViewModel<RFItemsRegisterSummaryDataModel>,
        IItemsRegisterSummaryDataViewModel
    {
        private IRibbonControl _primaryFilterView = null;
        private ItemsRegisterSummaryAdditionalFilters _additionalFiltersView = null;
        private ItemsRegisterSummaryFilterProperties _itemsRegisterSummaryFilterProperties = null;
        private ReportAsOfDateFilter _dateFilter;

        public ItemsRegisterSummaryDataViewModel(IRFServiceContext context,
            RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            // Reads the property and discards the value.
            var presume = PresumeReportIsSampling;
        }


        protected override ObservableCollection<RFItemsRegisterSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return
                GetItemRegisterSummaryDataModels(dataParameters);
        }


        internal ObservableCollection<RFItemsRegisterSummaryDataModel> GetItemRegisterSummaryDataModels(RFDataParameterCollection rFDataParameterCollection)
        {
            // This has to happen before the query, because AsAt writes FilterProperties.AsOfDate
            // and the factory receives that same FilterProperties object; with no "ASOFDATE"
            // parameter the client's current date is used.
            FilterPropertyProvider.AsAt = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());
            
            return new ObservableCollection<RFItemsRegisterSummaryDataModel>(RFDataViewModelFactory.GetItemsRegisterSummaryViewModels(FilterPropertyProvider.FilterProperties));
        }
      
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                {
                    new SortDescription("ItemNumber", ListSortDirection.Ascending),                    
                };
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and then reused, so every caller gets the same ribbon
                // view.
                return _primaryFilterView ??
                    (_primaryFilterView = new ItemsFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFiltersView ??
                    (_additionalFiltersView = new ItemsRegisterSummaryAdditionalFilters(this));
            }
        }

        public override void ResetFilters()
        {
            // Clears this report's item ids and custom-list descriptions first, then runs the base
            // reset.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }


        public override ReportFilterProperties<RFItemsRegisterSummaryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public ItemsRegisterSummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                // One provider per view model; its FilterProperties object is what the query and
                // the additional-filters window share.
                return _itemsRegisterSummaryFilterProperties ?? (_itemsRegisterSummaryFilterProperties = new ItemsRegisterSummaryFilterProperties());
            }
        }


        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }


        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                // Built only once; later calls return the same filter with whatever date the user
                // has chosen since.
                if (_dateFilter == null)
                {
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.AsOfDate);

                    _dateFilter = new ReportAsOfDateFilter(this)
                    {
                        DateRestrictions = dateRestrictions
                    };

                    // The default is set before initialising, and InitialiseDate then takes the
                    // "ASOFDATE" parameter, or today when it is absent, along with the sampling
                    // flag.
                    _dateFilter.SetDefaultDate(DateUtility.TodayForClient());
                    _dateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _dateFilter;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Stores the chosen date so that the next GetDataModels call picks it up again as
            // AsAt.
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);

            return DataParameters;
        }
    }
}
