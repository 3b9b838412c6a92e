/*
 * Backs a detailed debit-note and credit-note tax report and defines the serializable
 * filter-properties type it uses. GetDataParameters writes the chosen date range, period-13 option
 * and tax-code list into report parameters. GetDataModels reads the same four keys back into the
 * shared filter properties before it calls the subclass query
 * GetGstDetailDebitNotesAndCreditNotesDataModel. The filter properties, date filter, ribbon view
 * and additional-filters view are each created on first access and reused after that.
 * Tax-inclusion changes from the filter properties are raised again as this view model's own
 * event.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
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
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;

    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Reflection;
    #endregion

    /// <summary>
    /// Subclasses supply only the query; parameter round-tripping, default sorting, filter views
    /// and event relaying are shared here.
    /// </summary>
    public abstract class GstDetailDebitNotesAndCreditNotesBaseDataViewModel :
        ReportDataViewModel<RFGstDetailDebitNotesAndCreditNotesDataModel>, IGstBaseDataViewModel
    {
        /// <summary>
        /// Names of the four default sort properties; they stay null until GetDefaultSorting first
        /// runs.
        /// </summary>
        string SortField01;
        string SortField02;
        string SortField03;
        string SortField04;

        /// <summary>
        /// Null until the first call to GetDefaultSorting, which then returns this same collection
        /// on every call.
        /// </summary>
        SortDescriptionCollection DefaultSorting;

        public GstLocalisation Localisation = new GstLocalisation();

        #region Private Constants

        /// <summary>
        /// Keys shared by GetDataParameters and GetDataModels. Changing one side without the other
        /// loses that filter between writing and reading.
        /// </summary>
        private const string ParamKey_P13 = "P13";
        private const string ParamKey_TaxCodeList = "TaxCodeList";

        #endregion

        #region Constructor

        public GstDetailDebitNotesAndCreditNotesBaseDataViewModel(IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        #endregion

        #region overrides

        /// <summary>
        /// Gets the data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns></returns>
        protected override ObservableCollection<RFGstDetailDebitNotesAndCreditNotesDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // Loads the dates, period-13 option and tax-code ids from the parameters into
            // FilterProperties, so the subclass query can read all of its filters from one place.
            FilterProperties.DatedFrom = GetReportParameter<DateTime>("FROMDATE");
            FilterProperties.DatedTo = GetReportParameter<DateTime>("TODATE");
            FilterProperties.P13 = GetReportParameter<Period13Options>(GstDetailDebitNotesAndCreditNotesBaseDataViewModel.ParamKey_P13);
            // The tax-code list is read as a sequence of integer ids and assigned directly to
            // TaxCodeFilters, the same property GetDataParameters stores under this key.
            FilterProperties.TaxCodeFilters = GetReportParameter<IEnumerable<int>>(GstDetailDebitNotesAndCreditNotesBaseDataViewModel.ParamKey_TaxCodeList);
            return
                new ObservableCollection<RFGstDetailDebitNotesAndCreditNotesDataModel>(
                    GetGstDetailDebitNotesAndCreditNotesDataModel());
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Implements the Query so all we have to worry about when we use this is that we return the model back.
        /// </summary>
        protected abstract IEnumerable<RFGstDetailDebitNotesAndCreditNotesDataModel> GetGstDetailDebitNotesAndCreditNotesDataModel();

        #endregion

        #region public methods

        /// <summary>
        /// Takes the dates from the date range filter into FilterProperties, then writes all four
        /// filter values under the keys GetDataModels reads back. Touching DateRangeFilter here
        /// creates the filter if it was not built yet. Returns the inherited DataParameters
        /// collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            FilterProperties.DatedFrom = this.DateRangeFilter.From.Value;
            FilterProperties.DatedTo = this.DateRangeFilter.To.Value;
            SetReportParameter("FROMDATE", FilterProperties.DatedFrom);
            SetReportParameter("TODATE", FilterProperties.DatedTo);
            SetReportParameter(GstDetailDebitNotesAndCreditNotesBaseDataViewModel.ParamKey_P13, FilterProperties.P13);
            SetReportParameter(GstDetailDebitNotesAndCreditNotesBaseDataViewModel.ParamKey_TaxCodeList, FilterProperties.TaxCodeFilters);
            return DataParameters;
        }

        #endregion


        /// <summary>
        /// Gets the default viewmanual report sort descripter.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Builds the sort descriptions only once; the null-coalescing assignments keep any
            // field name already set.
            if (this.DefaultSorting == null)
            {
                //create sort descriptions
                this.SortField01 = this.SortField01 ?? ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, string>(dm => dm.TaxCode);
                this.SortField02 = this.SortField02 ?? ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, string>(dm => dm.TaxDescription);
                this.SortField03 = this.SortField03 ?? ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, DateTime>(dm => dm.Date);
                this.SortField04 = this.SortField04 ?? ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, string>(dm => dm.IDNumber);
               
                // The add order is the sort precedence: tax code first, then tax description, date
                // and ID number, all ascending.
                this.DefaultSorting = new SortDescriptionCollection();
                this.DefaultSorting.Add(new SortDescription(this.SortField01, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField02, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField03, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField04, ListSortDirection.Ascending));
            }

            return this.DefaultSorting;
        }

        #region Properties

        public override ReportFilterProperties<RFGstDetailDebitNotesAndCreditNotesDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        private GstDetailDebitNotesAndCreditNotesFilterProperties _FilterProperties;
        /// <summary>
        /// Created on first access, where the tax-inclusion handler is attached. Because that step
        /// runs only once, the handler is subscribed once per view model.
        /// </summary>
        public GstDetailDebitNotesAndCreditNotesFilterProperties FilterProperties
        {
            get
            {
                if (this._FilterProperties == null)
                {
                    this._FilterProperties =
                        new GstDetailDebitNotesAndCreditNotesFilterProperties();
                    this._FilterProperties.TaxInclusionChanged += this.OnTaxInclusionChanged;
                }
                return this._FilterProperties;
            }
        }

        /// <summary>
        /// Relays each tax-inclusion change from the filter properties to this view model's
        /// subscribers and discards the result.
        /// </summary>
        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            this.RaiseTaxInclusionChanged(sender, e);
        }

        public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;

        /// <summary>
        /// Returns false and raises nothing when there are no subscribers. Otherwise it passes the
        /// original sender with a new args object that copies the tax-inclusion type and
        /// include-tax flag, and returns true.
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
        /// Built on first access and seeded from the dates in FilterProperties at that moment. If
        /// it is first read before GetDataModels has loaded the parameters, it starts from whatever
        /// dates the filter properties held by default.
        /// </summary>
        private ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (this._DateRangeFilter == null)
                {
                    this._DateRangeFilter = new ReportDateRangeFilter(this);
                    this._DateRangeFilter.InitialiseDateRanges((DateTime?)FilterProperties.DatedFrom, FilterProperties.DatedTo);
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

        private GstDetailDebitNotesAndCreditNotesFilterRibbonView _FilterRibbonView;
        /// <summary>
        /// Created once and given this view model, so the ribbon view edits the same filter
        /// properties this class reads.
        /// </summary>
        private GstDetailDebitNotesAndCreditNotesFilterRibbonView FilterRibbonView
        {
            get
            {
                if (this._FilterRibbonView == null)
                {
                    this._FilterRibbonView = new GstDetailDebitNotesAndCreditNotesFilterRibbonView(this);
                }
                return this._FilterRibbonView;
            }
        }

        private GstDetailDebitNotesAndCreditNotesAdditionalFiltersViewModel _AFW;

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
        /// One additional-filters view type serves every instance of this report; it is created on
        /// first access and then reused.
        /// </summary>
        private GstDetailDebitNotesAndCreditNotesAdditionalFiltersViewModel AFW
        {
            get
            {
                if (this._AFW == null)
                {
                    this._AFW = new GstDetailDebitNotesAndCreditNotesAdditionalFiltersViewModel(this);
                }
                return this._AFW;
            }
        }
        #endregion
    }

    /// <summary>
    /// Filter properties for this report. It declares no state of its own, so serialization passes
    /// through to the base type in both directions.
    /// </summary>
    [Serializable]
    public class GstDetailDebitNotesAndCreditNotesFilterProperties :
        GstBaseFilterProperties<RFGstDetailDebitNotesAndCreditNotesDataModel>,
        ISerializable
    {
        #region Constructor

        /// <summary>
        /// Used for normal construction; the view model attaches the tax-inclusion handler after
        /// creating it.
        /// </summary>
        public GstDetailDebitNotesAndCreditNotesFilterProperties()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GstDetailDebitNotesAndCreditNotesFilterProperties"/> class.
        /// </summary>
        /// <param name="oInfo">The o info.</param>
        /// <param name="oContext">The o context.</param>
        public GstDetailDebitNotesAndCreditNotesFilterProperties(SerializationInfo oInfo, StreamingContext oContext)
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
            // An explicit interface implementation cannot be reached by its simple name, so this
            // call binds to the GetObjectData inherited from the base type and does not recurse
            // into this method.
            this.GetObjectData(info, context);
        }

        #endregion
    }
}
