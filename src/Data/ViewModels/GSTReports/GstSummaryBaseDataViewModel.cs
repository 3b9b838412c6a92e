/*
 * Backs a tax summary report and defines its serializable filter-properties type. GetDataModels
 * only wraps the subclass query; the parameter values are copied into the filter properties
 * separately, in OnBeforeDataCollectionViewInitilaised. GetDataParameters stores the date filter's
 * range, the period-13 option and the tax-code list under the keys that refresh step reads back.
 * The date filter is limited to a this-month restriction and falls back to month-to-date when no
 * dates are stored. Rows sort by tax code and then tax description, both reached through a TaxInfo
 * member.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using System.Linq;
    using System.Windows.Controls;
    using System.Runtime.Serialization;

    using Microsoft.Windows.Controls.Ribbon;

    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.IQueryObjects.GSTReports;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    using VALNEVIK.Huxley.RF.ApplicationServices.ReportQueryObjects.GSTSalesTax;

    using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Reflection;

    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax;
    

    #endregion
    public abstract class GstSummaryBaseDataViewModel : ReportDataViewModel<RFGstSummaryDataModel>, IGstBaseDataViewModel
    {
        #region Constructors 

        protected GstSummaryBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        #endregion 

        #region DataParameters

        /// <summary>
        /// Public constants, so code outside this class can use the same keys. The refresh step and
        /// GetDataParameters both depend on them matching.
        /// </summary>
        public const string ParamKey_P13 = "P13";
        public const string ParamKey_TaxCodeList = "TaxCodeList";

        #endregion 

        #region Protected methods

        /// <summary>
        /// Implements the Query so all we have to worry about when we use this is that we return the model back.
        /// </summary>
        protected abstract IEnumerable<RFGstSummaryDataModel> GetGstSummaryDataModel();

        #endregion

        /// <summary>
        /// The summary's default order needs only two sort fields, both null until
        /// GetDefaultSorting fills them.
        /// </summary>
        string SortField01;
        string SortField02;

        /// <summary>
        /// Built by the first call to GetDefaultSorting and returned unchanged after that.
        /// </summary>
        SortDescriptionCollection DefaultSorting;

        public GstLocalisation Localisation = new GstLocalisation();
        #region Overridden protected methods

        /// <summary>
        /// Does not refresh FilterProperties itself; that happens in
        /// OnBeforeDataCollectionViewInitilaised.
        /// </summary>
        protected override ObservableCollection<RFGstSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFGstSummaryDataModel>(this.GetGstSummaryDataModel());
        }

        /// <summary>
        /// Cause the VM to refresh its filter properties when the query is about to be executed and the data collection view generated. 
        /// </summary>
        protected override void OnBeforeDataCollectionViewInitilaised()
        {
            // Reads the four values back under the same keys GetDataParameters writes, so the
            // query sees the filters the user last chose.
            this.FilterProperties.DatedFrom = this.GetReportParameter<DateTime>("FROMDATE");
            this.FilterProperties.DatedTo = this.GetReportParameter<DateTime>("TODATE");
            this.FilterProperties.P13 = this.GetReportParameter<Period13Options>(GstSummaryBaseDataViewModel.ParamKey_P13);
            this.FilterProperties.TaxCodeFilters = this.GetReportParameter<IEnumerable<int>>(GstSummaryBaseDataViewModel.ParamKey_TaxCodeList);
        }

        #endregion

        public override RFDataParameterCollection GetDataParameters()
        {
            // Stores the filter's From and To as they are and does not touch the dates in
            // FilterProperties; those are updated only by the refresh step. Reading
            // DateRangeFilter here creates the filter if needed.
            this.SetReportParameter("FROMDATE", this.DateRangeFilter.From);
            this.SetReportParameter("TODATE", this.DateRangeFilter.To);
            this.SetReportParameter(GstSummaryBaseDataViewModel.ParamKey_P13, this.FilterProperties.P13);
            this.SetReportParameter(GstSummaryBaseDataViewModel.ParamKey_TaxCodeList, this.FilterProperties.TaxCodeFilters);
            return this.DataParameters;
        }

        /// <summary>
        /// Gets the default viewmanual report sort descripter.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Only the first call builds the collection; any sort field name already set is kept.
            if (this.DefaultSorting == null)
            {
                //create sort descriptions
                var SortPrefix = "TaxInfo.";

                // The TaxInfo. prefix makes each sort description name a path under the row's
                // TaxInfo member rather than a top-level property. The member names come from
                // IRptTaxInfo.
                this.SortField01 = this.SortField01 ?? SortPrefix + ObjectDescriber.GetName<IRptTaxInfo, string>(dm => dm.TaxCode);
                this.SortField02 = this.SortField02 ?? SortPrefix + ObjectDescriber.GetName<IRptTaxInfo, string>(dm => dm.TaxDescription);
              
                // Sorts by tax code, then by tax description for equal codes, both ascending.
                this.DefaultSorting = new SortDescriptionCollection();
                this.DefaultSorting.Add(new SortDescription(this.SortField01, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField02, ListSortDirection.Ascending));
            }

            return this.DefaultSorting;
        }

        #region Properties

        public override ReportFilterProperties<RFGstSummaryDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        private GstSummaryFilterProperties _FilterProperties;
        /// <summary>
        /// Created on first access, the only place the tax-inclusion handler is attached, so it is
        /// subscribed once per view model.
        /// </summary>
        public GstSummaryFilterProperties FilterProperties
        {
            get
            {
                if (this._FilterProperties == null)
                {
                    this._FilterProperties = new GstSummaryFilterProperties();
                    this._FilterProperties.TaxInclusionChanged += this.OnTaxInclusionChanged;
                }
                return this._FilterProperties;
            }
        }

        /// <summary>
        /// Relays each tax-inclusion change from the filter properties to this view model's
        /// listeners; the result is not used.
        /// </summary>
        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            this.RaiseTaxInclusionChanged(sender, e);
        }

        public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;

        /// <summary>
        /// Returns false when no one is subscribed. Otherwise it raises the event with the original
        /// sender and a new args object that copies the type and include-tax flag, then returns
        /// true.
        /// </summary>
        protected bool RaiseTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs eventArgs)
        {
            if (TaxInclusionChanged == null)
            {
                return false;
            }

            var args = new TaxInclusionChangedEventArgs(eventArgs.TaxInclusionType, eventArgs.IncludeTax);

            TaxInclusionChanged(sender, args);

            return true;
        }

        /// <summary>
        /// Exposes the same FilterProperties instance through the IGstBaseFilterProperties
        /// interface.
        /// </summary>
        public IGstBaseFilterProperties CustomFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }
        #endregion 

        #region Filter interface methods

        /// <summary>
        /// Gets the datefilter view.
        /// </summary>
        /// <value>The datefilter view.</value>
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }

        private ReportDateRangeFilter _DateRangeFilter;
        /// <summary>
        /// Virtual, so a derived report can supply its own date filter. The default below is built
        /// once and then reused.
        /// </summary>
        protected virtual ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (this._DateRangeFilter == null)
                {
                    //now i would prefer to default this to just ThisMonth hence we need to pass in allowed restrictions
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    // ThisMonth is the only restriction placed in the list handed to the filter.
                    dateRestrictions.Add(DateRestrictionType.ThisMonth);
                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.DateRestrictions = dateRestrictions;
                    // Stored parameters take precedence. With none stored, the range runs from the
                    // first day of the current client month to the client's today: on the 17th of
                    // a month it covers the 1st to the 17th.
                    var from = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var to = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
                    this._DateRangeFilter.InitialiseDateRanges(from, to, this.PresumeReportIsSampling);
                }
                return this._DateRangeFilter;
            }
        }

        /// <summary>
        /// Gets the filter ribbon view.
        /// </summary>
        /// <value>The filter ribbon view.</value>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return this.FilterRibbonView;
            }
        }

        private GstFilterRibbonView _FilterRibbonView;
        /// <summary>
        /// Created once and given this view model, so the ribbon works on the same filter
        /// properties.
        /// </summary>
        private GstFilterRibbonView FilterRibbonView
        {
            get
            {
                if (this._FilterRibbonView == null)
                {
                    this._FilterRibbonView = new GstFilterRibbonView(this);
                }

                return this._FilterRibbonView;
            }
        }

        private GstAdditionalFiltersViewModel _AFW;

        /// <summary>
        /// Gets the additional filters view.
        /// </summary>
        /// <value>The additional filters view.</value>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return this.AFW;
            }
        }

        /// <summary>
        /// Created on first access and reused for every later read of AdditionalFiltersView.
        /// </summary>
        private GstAdditionalFiltersViewModel AFW
        {
            get
            {
                if (this._AFW == null)
                {
                    this._AFW = new GstAdditionalFiltersViewModel(this);
                }
                return this._AFW;
            }
        }
        #endregion 
    }

    /// <summary>
    /// Filter properties for the summary report. It adds no fields of its own, and both
    /// serialization directions are handed to the base type.
    /// </summary>
    [Serializable]
    public class GstSummaryFilterProperties : GstBaseFilterProperties<RFGstSummaryDataModel>, ISerializable
    {
        #region Constructor

        public GstSummaryFilterProperties() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GstSummaryFilterProperties"/> class.
        /// </summary>
        /// <param name="oInfo">The o info.</param>
        /// <param name="oContext">The o context.</param>
        public GstSummaryFilterProperties(SerializationInfo oInfo, StreamingContext oContext)
            : base(oInfo, oContext)
        {
        }

        #endregion

        #region ISerializable Members
        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Explicit interface members cannot be called by simple name, so this binds to the
            // inherited GetObjectData and does not recurse.
            this.GetObjectData(info, context);
        }

        #endregion
    }
}
