/*
 * Backs a tax-adjustment report. GetDataParameters turns the user's date range and period-13
 * choice into report parameters, and GetDataModels reads them back into one shared
 * filter-properties object before the subclass query in GetGstAdjustmentDataModel runs. Because
 * one writes and the other reads, the two must agree on the keys FROMDATE, TODATE and 13OPTION.
 * The filter properties, date filter, ribbon view and additional-filters view are each created on
 * first access and then kept for the life of the instance. Tax-inclusion changes raised by the
 * filter properties are raised again from this view model, so views can listen here.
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

    public abstract class GstAdjustmentBaseDataViewModel :
        ReportDataViewModel<RFGstAdjustmentDataModel>, IGstBaseDataViewModel
    {

        /// <summary>
        /// Property names for the default sort; they stay null until the first call to
        /// GetDefaultSorting fills them.
        /// </summary>
        string SortField01;
        string SortField02;
        string SortField03;
        string SortField04;

        /// <summary>
        /// Built once by GetDefaultSorting, which then returns this same instance on every later
        /// call.
        /// </summary>
        SortDescriptionCollection DefaultSorting;

        public GstLocalisation Localisation = new GstLocalisation();

        #region Constructors 

        public GstAdjustmentBaseDataViewModel(
            IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        #endregion 

        #region Overridden protected methods

        /// <summary>
        /// Copies the stored report parameters back into FilterProperties before it runs the
        /// subclass query, so GetGstAdjustmentDataModel can take its filter values from there.
        /// </summary>
        protected override ObservableCollection<RFGstAdjustmentDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            FilterProperties.DatedFrom = GetReportParameter<DateTime>("FROMDATE");
            FilterProperties.DatedTo = GetReportParameter<DateTime>("TODATE");
            // The 13OPTION key must match the one GetDataParameters writes, or the period-13
            // choice is not carried over.
            FilterProperties.P13 = GetReportParameter<Period13Options>("13OPTION");
            return
                new ObservableCollection<RFGstAdjustmentDataModel>(
                    GetGstAdjustmentDataModel());
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Implements the Query so all we have to worry about when we use this is that we return the model back.
        /// </summary>
        protected abstract IEnumerable<RFGstAdjustmentDataModel> GetGstAdjustmentDataModel();

        #endregion

        /// <summary>
        /// Decides which additional-filters view AFW builds. Set it before AdditionalFiltersView is
        /// first read: the chosen view is kept and is not rebuilt when this value changes later.
        /// </summary>
        public bool IsSale { get; set; }
        /// <summary>
        /// Copies the dates chosen in the date range filter into FilterProperties, then stores the
        /// dates and the period-13 option as report parameters. Reading DateRangeFilter here
        /// creates the filter if it does not exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            FilterProperties.DatedFrom = this.DateRangeFilter.From.Value;
            FilterProperties.DatedTo = this.DateRangeFilter.To.Value;
            SetReportParameter("FROMDATE", FilterProperties.DatedFrom);
            SetReportParameter("TODATE", FilterProperties.DatedTo);
            SetReportParameter("13OPTION", FilterProperties.P13);
            return DataParameters;
        }

        /// <summary>
        /// Gets the default viewmanual report sort descripter.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Only the first call builds the collection; the null-coalescing assignments keep any
            // sort field name that is already set.
            if (this.DefaultSorting == null)
            {
                //create sort descriptions
                this.SortField01 = this.SortField01 ?? ObjectDescriber.GetName<RFGstAdjustmentDataModel, string>(dm => dm.TaxCode);
                this.SortField02 = this.SortField02 ?? ObjectDescriber.GetName<RFGstAdjustmentDataModel, string>(dm => dm.TaxDescription);
                this.SortField03 = this.SortField03 ?? ObjectDescriber.GetName<RFGstAdjustmentDataModel, DateTime>(dm => dm.Date);
                this.SortField04 = this.SortField04 ?? ObjectDescriber.GetName<RFGstAdjustmentDataModel, string>(dm => dm.IDNumber);

                // The order of the adds sets precedence. Rows sort by tax code, ties by tax
                // description, then by date, then by ID number, all ascending.
                this.DefaultSorting = new SortDescriptionCollection();
                this.DefaultSorting.Add(new SortDescription(this.SortField01, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField02, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField03, ListSortDirection.Ascending));
                this.DefaultSorting.Add(new SortDescription(this.SortField04, ListSortDirection.Ascending));
            }

            return this.DefaultSorting;
        }

        #region Properties

        public override ReportFilterProperties<RFGstAdjustmentDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        private GstAdjustmentFilterProperties _FilterProperties;
        /// <summary>
        /// The instance is created on first access, which is also the only place the tax-inclusion
        /// handler is attached. The handler is therefore subscribed once per view model.
        /// </summary>
        public GstAdjustmentFilterProperties FilterProperties
        {
            get
            {
                if (this._FilterProperties == null)
                {
                    this._FilterProperties =
                        new GstAdjustmentFilterProperties();
                    this._FilterProperties.TaxInclusionChanged += this.OnTaxInclusionChanged;
                }
                return this._FilterProperties;
            }
        }


        /// <summary>
        /// Forwards each tax-inclusion change from the filter properties to this view model's own
        /// subscribers; the true or false result is ignored.
        /// </summary>
        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            this.RaiseTaxInclusionChanged(sender, e);
        }

        public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;

        /// <summary>
        /// Returns false without raising anything when nobody is subscribed, and true after the
        /// handlers have run. Listeners get a fresh args object with the same tax-inclusion type
        /// and include-tax flag, and the original sender is passed through unchanged.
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
        /// Created on first access and seeded from the dates FilterProperties holds at that moment.
        /// Later changes to those dates do not seed it again.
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

        private GstAdjustmentFilterRibbonView _FilterRibbonView;
        /// <summary>
        /// Created once and given this view model, so the ribbon works against the same filter
        /// properties.
        /// </summary>
        private GstAdjustmentFilterRibbonView FilterRibbonView
        {
            get
            {
                if (this._FilterRibbonView == null)
                {
                    this._FilterRibbonView = new GstAdjustmentFilterRibbonView(this);
                }

                return this._FilterRibbonView;
            }
        }

        private IReportAdditionalFiltersView _AFW;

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

        private IReportAdditionalFiltersView AFW
        {
            get
            {
                if (this._AFW == null)
                {
                    // Sale reports get the collected-tax filters and all others get the paid-tax
                    // filters. This choice is fixed when the view is first built.
                    if (this.IsSale)
                        this._AFW = new GstCollectedAdditionalFiltersViewModel(this);
                    else
                        this._AFW = new GstPaidAdditionalFiltersViewModel(this);
                }
                return this._AFW;
            }
        }
        #endregion 
    }
}
