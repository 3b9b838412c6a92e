/*
 * Supplies the payables ageing summary report. It builds the row collection for one as-of date and
 * exposes the ribbon views, filter properties and view properties that the report screen binds to.
 * The as-of date travels through the ASOFDATE report parameter. The date filter is seeded from
 * that parameter on first access, GetDataParameters copies the filter's current date back into it,
 * and GetDataModels reads it to fetch rows. GetDataModels also takes the bill-terms and
 * zero-balance settings from the filter properties. Filter, ribbon and view-property objects are
 * created lazily on first access and then reused for the life of the view model.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
    using VALNEVIK.Huxley.Utilities;

    public class PayablesAgeingSummaryDataViewModel : PayablesBaseDataViewModel<RFPayablesAgeingSummaryDataModel>
    {
        private PayablesAgeingSummaryDataViewProperties _dataViewProperties;

        private ReportAsOfDateFilter _dateFilter;
        private PayablesBaseFilterRibbonView _primaryFilterView;
        private IPayablesBaseFilterProperties _payablesFilterProperties;
        private PayablesBaseAdditionalFilters<RFPayablesAgeingSummaryDataModel> _additionalFiltersView;

        public PayablesAgeingSummaryDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool _ = this.PresumeReportIsSampling;
        }

        /// <summary>
        /// The properties object is created on first read and reused, so settings made on it
        /// persist across refreshes. It is returned through the base-typed property so the generic
        /// base can reach it.
        /// </summary>
        public override PayablesBaseDataViewProperties<RFPayablesAgeingSummaryDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new PayablesAgeingSummaryDataViewProperties();
                }

                return _dataViewProperties;
            }
        }

        protected override ObservableCollection<RFPayablesAgeingSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When parameters are missing or lack ASOFDATE, GetDataParameters is called for its
            // effect: it writes the date filter's current date into the report parameters, so the
            // read below sees the selected date instead of the fallback.
            if (dataParameters == null || dataParameters.ContainsKey("ASOFDATE") == false)
            {
                dataParameters = this.GetDataParameters();
            }

            // Falls back to the client's today when no ASOFDATE parameter is set.
            var asOfDate = this.GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());

            // Both settings come from the same filter properties object that ResetFilters clears,
            // so each fetch uses their values at that moment.
            var useBillTerms = this.FilterPropertyProvider.UseBillTerms;
            var includeZeroBalance = this.FilterPropertyProvider.IncludeZeroBalance;

            return new ObservableCollection<RFPayablesAgeingSummaryDataModel>(
                RFDataViewModelFactory.GetPayablesAgeingSummaryDataModels(asOfDate, useBillTerms, includeZeroBalance));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // The cast holds because DateRangeFilterView always returns DateFilter.
            this.SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate);

            return this.DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are sorted by card name A to Z by default, and a new collection is built on
            // each call.
            var sortDescriptionColletion = new SortDescriptionCollection();
            var sortDescription = new SortDescription("CardName", ListSortDirection.Ascending);
            sortDescriptionColletion.Add(sortDescription);
    
            return sortDescriptionColletion;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateFilter;
            }
        }

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    // The filter is seeded once, from the ASOFDATE parameter or the client's today
                    // plus the sampling flag, so later parameter changes don't reinitialise it.
                    _dateFilter = new ReportAsOfDateFilter(this);
                    _dateFilter.InitialiseDate(GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()), this.PresumeReportIsSampling);
                }

                return _dateFilter;
            }
        }

        /// <summary>
        /// Reads the date currently shown in the filter, which can differ from the ASOFDATE
        /// parameter until GetDataParameters copies it over.
        /// </summary>
        public DateTime? AsOf => ((ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate;

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new PayablesBaseFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override void ResetFilters()
        {
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override IPayablesBaseFilterProperties FilterPropertyProvider
        { 
            get
            {
                // Created on first use, and the same instance serves GetDataModels and
                // ResetFilters.
                return this._payablesFilterProperties ?? (this._payablesFilterProperties = new PayablesBaseFilterProperties<RFPayablesAgeingSummaryDataModel>());
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return this._additionalFiltersView ?? (this._additionalFiltersView = new PayablesBaseAdditionalFilters<RFPayablesAgeingSummaryDataModel>(this));
            }
        }

        /// <summary>
        /// Period titles come from the current row of the data view, so they follow whichever row
        /// is current. Index 0 to 3 maps to Period1Title to Period4Title, so 2 gives Period3Title,
        /// and any other index gives an empty string.
        /// </summary>
        public string GetPeriodTitle(int periodIndex)
        {
            var title = string.Empty;
            // With no data view, no current row, or a current row of another type, the result is
            // empty.
            if (DataCollectionView != null)
            {
                var dataModel = DataCollectionView.CurrentItem as RFPayablesAgeingSummaryDataModel;
                if (dataModel == null) return string.Empty;
                switch (periodIndex)
                {
                    case 0:
                        title = dataModel.Period1Title;
                        break;
                    case 1:
                        title = dataModel.Period2Title;
                        break;
                    case 2:
                        title = dataModel.Period3Title;
                        break;
                    case 3:
                        title = dataModel.Period4Title;
                        break;
                }
            }

            return title;
        }
    }

    /// <summary>
    /// Adds nothing to the base properties and only gives the ageing summary its own concrete,
    /// serializable type.
    /// </summary>
    [Serializable]
    public class PayablesAgeingSummaryDataViewProperties : PayablesBaseDataViewProperties<RFPayablesAgeingSummaryDataModel>
    {
        public PayablesAgeingSummaryDataViewProperties()
        {
        }
    }
}
