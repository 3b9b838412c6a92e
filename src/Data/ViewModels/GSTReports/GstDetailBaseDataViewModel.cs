/*
 * Forms the base of GST detail reports: subclasses supply the rows, and this class handles the
 * filters, parameters and sorting around them. Report parameters "FROMDATE", "TODATE", P13 and
 * TaxCodeList are read into FilterProperties before the collection view is set up.
 * GetDataParameters writes them back, so the two steps round-trip the same keys. The filter
 * properties, date range ribbon, primary filter ribbon and additional filters window are each
 * created lazily on first access and then cached. TaxInclusionChanged events from the filter
 * properties are raised again on this view model for its listeners.
 */
using System;
using System.Collections.Generic;
using Microsoft.Windows.Controls.Ribbon;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.Utilities.UI;
using VALNEVIK.Huxley.Utilities.UI.Commands;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Resources;
using VALNEVIK.Huxley.RF.API.Resources.Localisation.Core;
using VALNEVIK.Huxley.RF.API.Resources.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Security;
using VALNEVIK.Huxley.RF.API.ServiceStrategies;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Constants;
using VALNEVIK.Huxley.RF.API.UI;
using VALNEVIK.Huxley.RF.Data.Models.Interfaces.GstReport;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    /// <summary>
    /// How to use this:
    /// 1. Derive from GstDetailBaseDataViewModel
    /// 2. Implement the class constructor by calling "base"
    /// 3. Using the this.FilterProperties, you can set various properties on the "GstDetailFilterProperties" class.
    /// 4. Implement the "GetGstDetailDataModel" method where you return the business objects related to the GST report you are creating
    /// </summary>
    public abstract class GstDetailBaseDataViewModel : ReportDataViewModel<RFGstDetailDataModel>, IGstBaseDataViewModel
    {
        /// <summary>
        /// dataParameters is ignored here. Rows come only from the subclass's
        /// GetGstDetailDataModel, which can read FilterProperties for its criteria.
        /// </summary>
        protected override ObservableCollection<RFGstDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFGstDetailDataModel>(GetGstDetailDataModel());
        }

        /// <summary>
        /// Invoked before the main data collection view is initialised.
        /// </summary>
        protected override void OnBeforeDataCollectionViewInitilaised()
        {
            // Uses the same keys that GetDataParameters writes, so a saved or reopened report
            // starts from its last dates, P13 option and tax codes.
            FilterProperties.DatedFrom = GetReportParameter<DateTime>("FROMDATE");
            FilterProperties.DatedTo = GetReportParameter<DateTime>("TODATE");
            FilterProperties.P13 = GetReportParameter<Period13Options>(ParamKey_P13);
            FilterProperties.TaxCodeFilters = GetReportParameter<IEnumerable<int>>(ParamKey_TaxCodeList);
        }

        /// <summary>
        /// Shared by the read in OnBeforeDataCollectionViewInitilaised and the write in
        /// GetDataParameters; changing one without the other loses that parameter.
        /// </summary>
        public const string ParamKey_P13 = "P13";
        public const string ParamKey_TaxCodeList = "TaxCodeList";

        public override RFDataParameterCollection GetDataParameters()
        {
            // A ribbon date only overrides FilterProperties when it has a value. An empty From or
            // To keeps whatever date was restored from the parameters.
            if (DateRangeFilter.From.HasValue)
            {
                FilterProperties.DatedFrom = DateRangeFilter.From.Value;
            }
            if (DateRangeFilter.To.HasValue)
            {
                FilterProperties.DatedTo = DateRangeFilter.To.Value;
            }

            // Stores the current filter state into DataParameters, which is returned as the same
            // collection instance.
            SetReportParameter("FROMDATE", FilterProperties.DatedFrom);
            SetReportParameter("TODATE", FilterProperties.DatedTo);
            SetReportParameter(ParamKey_P13, FilterProperties.P13);
            SetReportParameter(ParamKey_TaxCodeList, FilterProperties.TaxCodeFilters);

            return DataParameters;
        }

        /// <summary>
        /// Filled from lambda expressions through ObjectDescriber, so the sort names follow the
        /// model's property names.
        /// </summary>
        private string SortField01;
        private string SortField02;
        private string SortField03;
        private string SortField04;

        private SortDescriptionCollection DefaultSorting;
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Built once and cached; every later call returns the same collection instance.
            if (DefaultSorting == null)
            {
                if(SortField01 == null)
                    SortField01 = ObjectDescriber.GetName((RFGstDetailDataModel dm) => dm.TaxCode);

                if (SortField02 == null)
                    SortField02 = ObjectDescriber.GetName((RFGstDetailDataModel dm) => dm.TaxDescription);

                if (SortField03 == null)
                    SortField03 = ObjectDescriber.GetName((RFGstDetailDataModel dm) => dm.Date);

                if (SortField04 == null)
                    SortField04 = ObjectDescriber.GetName((RFGstDetailDataModel dm) => dm.IDNumber);

                // Sort order is TaxCode, then TaxDescription, then Date, then IDNumber, all
                // ascending. For example, two rows with the same tax code and description are
                // ordered by date, and rows on the same date by ID number.
                DefaultSorting = new SortDescriptionCollection();
                DefaultSorting.Add(new SortDescription(SortField01, ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription(SortField02, ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription(SortField03, ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription(SortField04, ListSortDirection.Ascending));
            }

            return DefaultSorting;
        }

        /// <summary>
        /// Invoked while the UI layer is sorting the data view.
        /// </summary>
        protected override void OnSorting()
        {
            // Keeps rows grouped by tax code under any user sort. If the user sorts by Date alone,
            // the list becomes TaxCode ascending then Date. A sort already led by TaxCode is left
            // as is.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
                {
                    if (DataCollectionView.SortDescriptions[0].PropertyName != "TaxCode")
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new System.ComponentModel.SortDescription("TaxCode", System.ComponentModel.ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                // With no sort at all, handling passes to the base class's no-sorting behaviour.
                DefaultSortingWhenNoSorting();
            }
        }

        #region Inherited abstract members

        /// <summary>
        /// Returns the same object as FilterProperties and CustomFilterProperties. The base report,
        /// the ribbon and the additional filters window therefore all read and write one shared
        /// filter state.
        /// </summary>
        public override ReportFilterProperties<RFGstDetailDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        private GstDetailFilterProperties _FilterProperties;
        public GstDetailFilterProperties FilterProperties
        {
            get
            {
                // The handler is attached only at creation, so it is subscribed exactly once for
                // the lifetime of this view model.
                if (_FilterProperties == null)
                {
                    _FilterProperties = new GstDetailFilterProperties();
                    _FilterProperties.TaxInclusionChanged += OnTaxInclusionChanged;
                }
                return _FilterProperties;
            }
        }

        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            RaiseTaxInclusionChanged(sender, e);
        }

        public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;

        /// <summary>
        /// Returns false when nothing is subscribed. Otherwise it raises a new args object carrying
        /// the same TaxInclusionType and IncludeTax, keeps the original sender, and returns true.
        /// </summary>
        protected bool RaiseTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs eventArgs)
        {
            if (TaxInclusionChanged == null)
            {
                return false;
            }
            var newArgs = new TaxInclusionChangedEventArgs(eventArgs.TaxInclusionType, eventArgs.IncludeTax);
            TaxInclusionChanged(sender, newArgs);
            return true;
        }

        public IGstBaseFilterProperties CustomFilterProperties
        {
            get
            {
                return this.FilterProperties;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateRangeFilter; }
        }

        /// <summary>
        /// Created on first access, which can happen from GetDataParameters or the ribbon.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;
        protected virtual ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    // Only the no-restriction option is offered for this report's dates.
                    var dateRestricitons = new List<DateRestrictionType>();
                    dateRestricitons.Add(DateRestrictionType.DateRestriction_NoDateRestriction);

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.DateRestrictions = dateRestricitons;

                    // Stored parameters win. Without them, the range runs from the first day of
                    // the client's current month to the client's today, e.g. from the 1st to the
                    // 15th when opened on the 15th.
                    var dateFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var dateTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                    _DateRangeFilter.InitialiseDateRanges(dateFrom, dateTo, PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return this.FilterRibbonView; }
        }

        private GstFilterRibbonView _FilterRibbonView;
        private GstFilterRibbonView FilterRibbonView
        {
            get
            {
                if (_FilterRibbonView == null)
                {
                    // Receives this view model so the ribbon works on the same filter properties.
                    _FilterRibbonView = new GstFilterRibbonView(this);
                }

                return _FilterRibbonView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return AFW;
            }
        }

        private GstAdditionalFiltersViewModel _AFW;
        private GstAdditionalFiltersViewModel AFW
        {
            get
            {
                if (_AFW == null)
                {
                    // The window's result list reads CustomFilterProperties from this instance, so
                    // its edits land on FilterProperties.
                    _AFW = new GstAdditionalFiltersViewModel(this);
                }
                return _AFW;
            }
        }

        #endregion

        #region Abstract Members

        /// <summary>
        /// A new GstLocalisation per view model, so the header texts are looked up when the report
        /// is created.
        /// </summary>
        public GstLocalisation Localisation = new GstLocalisation();

        /// <summary>
        /// Subclasses return the report rows here; a null result would reach the
        /// ObservableCollection constructor in GetDataModels.
        /// </summary>
        protected abstract IEnumerable<RFGstDetailDataModel> GetGstDetailDataModel();

        #endregion

        /// <summary>
        /// Both arguments go straight to the base report view model; this class does no setup of
        /// its own at construction.
        /// </summary>
        protected GstDetailBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        { }
    }

    /// <summary>
    /// A consolidated place for all the GST headers. Keep it in one place so that localising it all in a group is easier than changing multiple places.
    /// </summary>
    public class GstLocalisation
    {
        /// <summary>
        /// Each header text is looked up once, when the instance is constructed, and cannot be
        /// changed afterwards.
        /// </summary>
        public readonly string SaleValues = RFLocalisationUtil.GetRFLocalisedText("GST_SaleValue");
        public readonly string PurchaseValues = RFLocalisationUtil.GetRFLocalisedText("GST_PurchaseValue");
        public readonly string TaxCollected = RFLocalisationUtil.GetRFLocalisedText("GST_TaxCollected");
        public readonly string TaxPaid = RFLocalisationUtil.GetRFLocalisedText("GST_TaxPaid");

        public readonly string GstOutputValues = RFLocalisationUtil.GetRFLocalisedText("GST_OuputValue");
        public readonly string GstInputValues = RFLocalisationUtil.GetRFLocalisedText("GST_InputValue");
        public readonly string GstCollected = RFLocalisationUtil.GetRFLocalisedText("GST_Collected");
        public readonly string GstPaid = RFLocalisationUtil.GetRFLocalisedText("GST_Paid");

        public readonly string GstABN = RFLocalisationUtil.GetRFLocalisedText("GST_ABN");
    }
}
