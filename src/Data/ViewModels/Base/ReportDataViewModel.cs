using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Data;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using VALNEVIK.Huxley.RF.Core.Services.AppService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.UI.Decorators.Exceptions;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    ///     <para>Main View Model for DM Business Reports (Reports that have RecordTypeArea property other than NonEntities).</para>
    /// </summary>
    /// <typeparam name="DM">Underlaying Data Model used to display data in the report</typeparam>
    public abstract class ReportDataViewModel<DM> : 
        RFDataViewModel,IReportDataViewModel,IReportDataViewModelEx
        where DM : class, IRFDataModel
    {
        #region Protected overrided methods

        /// <summary>
        /// Replaces the filtering helper wholesale; the next write to AddedFilters discards it
        /// again, because that setter always builds a new ReportDataViewModelFiltering.
        /// </summary>
        public void InjectDataViewModelFiltering(IReportDataViewModelFiltering<DM> filter)
        {
            _dataViewModelFiltering = filter;
        }

        /// <summary>
        /// A sampling report skips both the run-with-no-data flag and the event hookup, so
        /// OnDataViewPropertiesChanged and OnSorting never fire for it.
        /// </summary>
        protected ReportDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters) : base(context, reportParameters)
        {
            if (PresumeReportIsSampling) return;
            if (reportParameters != null) FirstRunWithNoData = reportParameters.RunWithNoData;
            AddLocalEventHandler();
        }

        /// <summary>
        /// For the reports whose data view model is given only its parameters; they run without a
        /// service context.
        /// </summary>
        protected ReportDataViewModel(RFDataParameterCollection reportParameters) : this((IRFServiceContext)null, reportParameters)
        {
        }

        private void AddLocalEventHandler()
        {
            if (BaseDataViewProperties != null)
            {
                // Forwards each data view property change first to the overridable hook and then
                // to outside subscribers, in that order, so subclasses see the change before
                // listeners do.
                BaseDataViewProperties.DataViewPropertyChanged += (sender, e) =>
                {
                    OnDataViewPropertiesChanged(e);
                    if (DataViewPropertyChanged == null) return;
                    DataViewPropertyChanged(this, e);
                };
            }

            // Sorting is raised by the base view model; every raise runs OnSorting.
            Sorting += (sender, e) => OnSorting();
        }

        /// <summary>
        /// Overridable method to raise data filter changed event
        /// </summary>
        /// <param name="e">Report Data View Property Change event arguments</param>
        protected virtual void OnDataViewPropertiesChanged(ReportDataViewPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Overridable member to handle sorting request
        /// </summary>
        protected virtual void OnSorting()
        {
        }


        /// <summary>
        /// Applies the default sorts only when the view has none, so a user-chosen sort is never
        /// overwritten; an empty or null default list leaves the view unsorted.
        /// </summary>
        protected void DefaultSortingWhenNoSorting()
        {
            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                var sorts = GetDefaultSorting();

                if (sorts == null || sorts.Count == 0) return;
                foreach (var sort in sorts) { DataCollectionView.SortDescriptions.Add(sort); }
            }
        }
        #endregion

        #region IReportDataViewModel

        public event ReportDataViewPropertyChangedEventHandler DataViewPropertyChanged;

        /// <summary>
        ///     Event fired when Data filters change.
        /// </summary>
        public event EventHandler DataFiltersChanged;

        /// <summary>
        /// Wraps GetDataModels so a load failure leaves the report empty instead of failing the
        /// view; only DecoratorAbortException is logged and still propagated so callers can abort.
        /// </summary>
        private ObservableCollection<DM> GetModels(RFDataParameterCollection dataParameters)
        {
            try
            {
                return GetDataModels(dataParameters);
            }
            catch (DecoratorAbortException abortException)
            {
                RFLogger.LogError(abortException);

                // keep observing and rethrow up stack
                throw;
            }
            catch (Exception e)
            {
                RFLogger.LogError(e);
                return new ObservableCollection<DM>();
            }
        }

        /// <summary>
        /// Reading this property builds the collection view on first access, which may load data,
        /// hence the busy cursor.
        /// </summary>
        public IEnumerable<IRFDataModel> DataModels
        {
            get
            {
                using (new AutoCursorManager(true))
                {
                    return DataCollectionView.OfType<IRFDataModel>();
                }
            }
        }

        public IReportAysncDataProvider AysncDataProvider
        {
            get { return _aysncDataProvider; }
        }

        /// <summary>
        /// Reuses a live provider and only builds a new one after disposal; if the view is not a
        /// ListCollectionView the existing value, possibly null or disposed, is returned.
        /// </summary>
        public IReportAysncDataProvider CreateAysncDataProvider()
        {
            if (_aysncDataProvider == null || _aysncDataProvider.IsDisposed)
            {
                var listCollectionView = DataCollectionView as ListCollectionView;
                if (listCollectionView != null)
                    _aysncDataProvider = new ReportAysncDataProvider(listCollectionView, DesignTimeRecordsToLoad);
            }

            return _aysncDataProvider;
        }

        /// <summary>
        ///     Method which servers CollectionViewObject
        /// </summary>
        public virtual ICollectionView DataCollectionView
        {
            // Lazy creation: the first read loads the data and applies default sorts and filters,
            // so any property that touches DataCollectionView can trigger a load.
            get
            {
                if (_dataCollectionView != null)
                {
                    return _dataCollectionView;
                }
                using (new AutoCursorManager(true))
                {
                    IntializeDataCollection();
                }

                return _dataCollectionView;
            }
        }

        /// <summary>
        /// Always builds a new view, replacing any earlier one without disposing the async provider
        /// that wraps it.
        /// </summary>
        public ICollectionView IntializeDataCollection()
        {
            OnBeforeDataCollectionViewInitilaised();

            // On the first run with no data the view starts empty and GetDataModels is not called
            // at all.
            ObservableCollection<DM> models = FirstRunWithNoData ? new ObservableCollection<DM>() : GetModels(DataParameters);
            // GetModels never returns null itself, so this only guards a null GetDataModels result
            // that slipped past the catch.
            if (models == null)
            {
                throw new InvalidOperationException("Invalid data models collection");
            }
            _dataCollectionView = new ReportDataCollectionView(models);

            // ReportDataCollectionView overrides DeferRefresh with a no-op object, so each sort
            // and filter added here refreshes the view at once.
            using (_dataCollectionView.DeferRefresh())
            {
                var sorts = GetDefaultSorting();
                if (sorts != null)
                {
                    foreach (var sort in sorts)
                    {
                        _dataCollectionView.SortDescriptions.Add(sort);
                    }
                }

                // Called after the default sorts are in place so an override can adjust or replace
                // them.
                OnSorting();

                if (BaseFilterProperties != null)
                {
                    AddedFilters = BaseFilterProperties.FilterExpression;
                    // A filter expression whose body is a constant (for example x => true) means
                    // no filter, so no predicate is installed and every record stays visible.
                    if (AddedFilters.Body.NodeType != ExpressionType.Constant)
                    {
                        _dataCollectionView.Filter = OnExecuteFilter;
                    }
                }
            }

            return _dataCollectionView;
        }

        protected virtual void OnBeforeDataCollectionViewInitilaised()
        {
        }

        /// <summary>
        ///     The method which provides default sort descriptions for the report.
        /// </summary>
        /// <returns></returns>
        public virtual SortDescriptionCollection GetDefaultSorting()
        {
            return null;
        }

        /// <summary>
        ///     Method which servers report parameters
        /// </summary>
        /// <returns></returns>
        public virtual RFDataParameterCollection GetDataParameters()
        {
            return null;
        }

        /// <summary>
        ///     Recreates run time data collection for this report.
        /// </summary>
        public virtual void ReGenerateDataCollectionView(RFDataParameterCollection dataParameters)
        {
            // Does nothing until the view has been created once, so parameters passed before the
            // first read of DataCollectionView are dropped.
            if (_dataCollectionView == null)
            {
                return;
            }

            using (new AutoCursorManager(true))
            {
                // Stored before loading so GetModels below uses the new parameters.
                DataParameters = dataParameters;

                // save current grouping
                ObservableCollection<GroupDescription> groups = _dataCollectionView.GroupDescriptions;

                // save current sorts
                List<SortDescription> sorts = new List<SortDescription>();
                if (_dataCollectionView.SortDescriptions != null && _dataCollectionView.SortDescriptions.Count > 0)
                {
                    sorts.AddRange(_dataCollectionView.SortDescriptions);
                }

                // Runs before the new view exists, so an override that reads DataCollectionView
                // still sees the old view here.
                OnSorting();

                // save current filter
                Predicate<object> filter = _dataCollectionView.Filter;

                OnBeforeDataCollectionViewInitilaised();

                // Unlike the first load, this ignores FirstRunWithNoData and always queries.
                ObservableCollection<DM> models = GetModels(DataParameters);
                if (models != null)
                {
                    // Grouping, sorting and filtering are copied from the old view because a fresh
                    // view starts with none of them.
                    _dataCollectionView = new ReportDataCollectionView(models);

                    // recover previous grouping settings
                    _dataCollectionView.GroupDescriptions.Clear();
                    if (groups != null)
                    {
                        foreach (var groupDescription in groups)
                        {
                            _dataCollectionView.GroupDescriptions.Add(groupDescription);
                        }
                    }

                    // recover previous sorts description settings
                    _dataCollectionView.SortDescriptions.Clear();
                    foreach (var sortDescription in sorts)
                    {
                        _dataCollectionView.SortDescriptions.Add(sortDescription);
                    }

                    // recover previous filter predicate
                    if (filter != null)
                    {
                        _dataCollectionView.Filter = filter;
                    }
                }

                // A new provider is needed because the old one is bound to the replaced view;
                // non-table reports get none, and the disposed one stays referenced until
                // replaced.
                ListCollectionView listCollectionView = _dataCollectionView as ListCollectionView;
                if (listCollectionView != null)
                {
                    if (_aysncDataProvider != null)
                    {
                        _aysncDataProvider.Dispose();
                    }
                    if (!(this is INonTableReportDataViewModel))
                    {
                        _aysncDataProvider = new ReportAysncDataProvider(listCollectionView, DesignTimeRecordsToLoad);
                    }
                }

                OnDataCollectionRegenerated();
                // Raised last so listeners rebind the UI only once the new view is fully
                // configured.
                if (RebindingNeeded != null)
                {
                    RebindingNeeded(this, EventArgs.Empty);
                }
            }
        }

        protected virtual int DesignTimeRecordsToLoad
        {
            get { return RFApplicationService.ReportDesignTimeRecordsToLoad; }
        }

        /// <summary>
        /// Overridable member to handle data collection refersh event
        /// </summary>
        protected virtual void OnDataCollectionRegenerated()
        {
        }

        /// <summary>
        ///     Reloads report with report parameters.
        /// </summary>
        public void Reload()
        {
            ReGenerateDataCollectionView(GetDataParameters());
        }

        /// <summary>
        ///     Extended version of filter method to set up additional filters.(Currently this filter method supports only client
        ///     side filtering. Will add server side filtering support as and when required). this functionality may deprecate
        ///     FilterCollectionView method which is being used currently for legacy filter.
        /// </summary>
        /// <param name="predicate">actual filter which was set from the Filter methods.</param>
        public virtual void Filter(Predicate<DM> predicate)
        {
            // Replaces any expression-based filter installed by FilterReport; FilterCollectionView
            // casts each item to DM, so non-DM items reach the predicate as null.
            FilterPredicate = predicate;
            DataCollectionView.Filter = FilterCollectionView;
        }

        /// <summary>
        ///     Property which serves filter Predicate.
        /// </summary>
        private Predicate<DM> FilterPredicate { get; set; }

        /// <summary>
        ///     Legacy Filter method which supports only client side filtering. The functionality is exposed through
        ///     Filter(Predicate{T}) method.
        /// </summary>
        /// <param name="data">The data object to be filtered</param>
        /// <returns></returns>
        private bool FilterCollectionView(object data)
        {
            return FilterPredicate(data as DM);
        }

        /// <summary>
        /// Property which evaluate any filter and sort expressions set to the report.
        /// </summary>
        public virtual bool HasFilters
        {
            // True when sorting differs from the defaults or any filter source reports an active
            // filter; the first hit returns.
            get
            {
                //optimized implementation to determine user has changed the sorting
                var myDefaultSorts = GetDefaultSorting();
                SortDescriptionCollection reportSorts = null;
                if (DataCollectionView != null)
                {
                    reportSorts = DataCollectionView.SortDescriptions;
                }

                bool isMyDefaultSortsNull = myDefaultSorts == null;
                bool isReportSortsNull = reportSorts == null;

                int myDefaultSortsCount = isMyDefaultSortsNull ? 0 : myDefaultSorts.Count;
                int reportSortsCount = isReportSortsNull ? 0 : reportSorts.Count;

                // Counts are compared first; with equal non-zero counts, set difference in both
                // directions detects a changed sort. Order is ignored, so the same sorts in
                // another order count as default.
                if (myDefaultSortsCount == reportSortsCount)
                {
                    if (myDefaultSortsCount > 0)
                    {
                        if (reportSortsCount > 0)
                        {
                            if (myDefaultSorts.Except(reportSorts).Count() != 0 || reportSorts.Except(myDefaultSorts).Count() != 0)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }

                // The cache is keyed by prefix plus an id; any non-null SortingColumnInfo entry
                // counts as a user sort.
                if (SFLCache != null && SFLCache.Count > 0)
                {
                    //Criteria1: sorting :Column sorting in finding window
                    string key = "SortingColumnInfo_";
                    foreach (var k in SFLCache.Keys.Where(k => k.StartsWith(key)))
                    {
                        SortingColumnInfo v;
                        if (SFLCache.GetValue(k, out v) && v != null)
                        {
                            return true;
                        }
                    }

                    //Criteria2: show inactive items toggle differs from its default state
                    string key2 = "IsShowInactiveItemsDefaultChecked_";
                    // For each stored default toggle state, the matching toggle entry shares the
                    // suffix after the prefix; a missing toggle entry is not counted, and a null
                    // toggle compares as false.
                    foreach (var k in SFLCache.Keys.Where(k => k.StartsWith(key2)))
                    {
                        var val = SFLCache[k];
                        if (val != null && val is bool)
                        {
                            var isDefaultChecked = (bool)val;
                            var prePostID = k.Substring(key2.Length);
                            var keyInToggleCheckedKeyCollection = "IsShowInactiveItems_" + prePostID;

                            bool? toggleChecked;
                            if (SFLCache.GetValue(keyInToggleCheckedKeyCollection, out toggleChecked))
                            {
                                if (isDefaultChecked != toggleChecked.GetValueOrDefault())
                                    return true;
                            }
                        }
                    }
                }

                // Each remaining source is checked in turn; views that do not implement the
                // expected interface are treated as having no filters.
                if (BaseFilterProperties != null)
                {
                    if (BaseFilterProperties.HasFilters)
                    {
                        return true;
                    }
                }

                if (BaseDataViewProperties != null)
                {
                    if (BaseDataViewProperties.HasFilters)
                    {
                        return true;
                    }
                }

                var dateRange = DateRangeFilterViewEx;
                if (dateRange != null && dateRange.HasFilters) //added time range filter support
                {
                    return true;
                }

                if (PrimaryFiltersRibbonView != null && PrimaryFiltersRibbonView is IFilterAndReset
                        && (PrimaryFiltersRibbonView as IFilterAndReset).HasFilters) //added primary filters ribbon support
                {
                    return true;
                }

                if (AdditionalFiltersView != null && AdditionalFiltersView is IAdditionalFiltersWindowViewModel
                    && (AdditionalFiltersView as IAdditionalFiltersWindowViewModel).HasFilters) //added Additional filters dialog support
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Abstraction of data filter properties of the report. Implemented as part of micro MVVM architecture.
        /// </summary>
        public virtual ReportFilterProperties<DM> BaseFilterProperties
        {
            get { return null; }
        }

        /// <summary>
        ///     Evaluates any filter properties and apply filter expressions to the data view of this report.
        /// </summary>
        public virtual void FilterReport()
        {
            // Without BaseFilterProperties nothing happens and DataFiltersChanged is not raised.
            if (BaseFilterProperties != null)
            {
                AddedFilters = BaseFilterProperties.FilterExpression;
                // Rebuilding AddedFilters replaces the filtering helper before the predicate is
                // set; a constant expression clears the filter entirely.
                DataCollectionView.Filter = AddedFilters.Body.NodeType != ExpressionType.Constant ? OnExecuteFilter : (Predicate<object>)null;
                OnReportFilterChanged();

                if (DataFiltersChanged != null)
                {
                    DataFiltersChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Refreshes report with all filters and data parameters.
        /// </summary>
        public void RefreshReport()
        {
            // A failed date range validation cancels the whole refresh, including the started and
            // completed events.
            var dloader = DateRangeFilterView as IDateRangeFilter;
            if (dloader != null)
            {
                if (!dloader.Validate())
                    return;
            }

            // Clears the no-data mode in both the flag and the parameters so later loads actually
            // query.
            FirstRunWithNoData = false;
            if (DataParameters != null)
            {
                DataParameters.RunWithNoData = false;
            }

            if (ReportRefreshStarted != null)
            {
                ReportRefreshStarted(this, EventArgs.Empty);
            }

            // The filter is set on the current view before Reload, and
            // ReGenerateDataCollectionView then copies it onto the rebuilt view.
            FilterReport();
            Reload();

            if (ReportRefreshCompleted != null)
            {
                ReportRefreshCompleted(this, EventArgs.Empty);
            }
        }


        /// <summary>
        ///     Event fired when report refresh started
        /// </summary>
        public event EventHandler ReportRefreshStarted;

        /// <summary>
        ///     Event fired when report refresh completed
        /// </summary>
        public event EventHandler ReportRefreshCompleted;

        /// <summary>
        ///     Overridable method to handle actions when report filter properties have changed.
        /// </summary>
        protected virtual void OnReportFilterChanged()
        {
        }

        /// <summary>
        /// Implementation for Filter model for reset command implementation in report view.
        /// </summary>
        public virtual void ResetFilters()
        {
            // Becomes true only if resetting the date range or primary filters reports a data
            // change; only then is the data reloaded.
            bool hasDataChanged = false;
            DataCollectionView.Filter = null;
            AddedFilters = null;

            // Clears cached sort and toggle state so HasFilters no longer counts those entries.
            SFLCache.Clear();

            //reset the filter properties
            if (BaseFilterProperties != null)
            {
                BaseFilterProperties.ResetFilters();
            }
            //reset the data view properties
            if (BaseDataViewProperties != null)
            {
                BaseDataViewProperties.ResetFilters();
            }

            //reset any filters dataFiltersRibbonView added to the report view.
            var reset = DateRangeFilterViewEx;
            if (reset != null && reset.HasFilters)
            {
                hasDataChanged = reset.ResetFilters();
            }

            //reset any filters PrimtaryFiltersRibbonView added to the report view.
            if (PrimaryFiltersRibbonView != null && (PrimaryFiltersRibbonView is IFilterAndReset))
            {
                var primaryReset = PrimaryFiltersRibbonView as IFilterAndReset;
                if (primaryReset.HasFilters)
                {
                    hasDataChanged |= primaryReset.ResetFilters();
                }
            }

            // A primary filters view that is not IFilterAndReset is skipped, as in the check
            // just above.
            if (PrimaryFiltersRibbonView != null && PrimaryFiltersRibbonView is IFilterAndReset)
            {
                ((IFilterAndReset)PrimaryFiltersRibbonView).OnFiltersReset();
            }

            if (AdditionalFiltersView != null)
            {
                if (AdditionalFiltersView is ReportAdditionalFiltersView)
                {
                    (AdditionalFiltersView as ReportAdditionalFiltersView).OnFiltersReset();
                }
                if (AdditionalFiltersView is IAdditionalFiltersWindowViewModel)
                {
                    (AdditionalFiltersView as IAdditionalFiltersWindowViewModel).ResetFilters();
                }
            }
            // Clearing and then reapplying the defaults restores the report's own sort order.
            DataCollectionView.SortDescriptions.Clear();
            DefaultSortingWhenNoSorting();

            OnReportFilterChanged();

            if (DataFiltersChanged != null)
            {
                DataFiltersChanged(this, EventArgs.Empty);
            }

            // Reload uses GetDataParameters; when it returns null (the base default) no reload
            // happens even if the data changed.
            if (hasDataChanged)
            {
                RFDataParameterCollection dataParameters = GetDataParameters();
                if (dataParameters != null)
                {
                    ReGenerateDataCollectionView(dataParameters);
                }
            }

            //apply back default filtering if any
            if (BaseFilterProperties != null)
            {
                if (BaseFilterProperties.FilterExpression.Body.NodeType != ExpressionType.Constant)
                {
                    FilterReport();
                }
            }

        }

        #endregion IReportDataViewModel

        #region IDataViewModelFiltering

        private IReportDataViewModelFiltering<DM> _dataViewModelFiltering;

        /// <summary>
        /// Actual filter which was set from the Filter methods.
        /// </summary>
        private Expression<Func<DM, bool>> AddedFilters
        {
            // Null until a filtering helper is injected or set; OnExecuteFilter then lets every
            // record through.
            get { return _dataViewModelFiltering != null ? _dataViewModelFiltering.AddedFilters : null; } 
            set { _dataViewModelFiltering = new ReportDataViewModelFiltering<DM>(value); }
        }


        /// <summary>
        /// Records pass when no filtering helper exists.
        /// </summary>
        public bool OnExecuteFilter(object dataRecord)
        {
            return _dataViewModelFiltering == null || _dataViewModelFiltering.OnExecuteFilter(dataRecord);
        }

        #endregion IDataViewModelFiltering

        #region IReportDataViewModelEx

        public virtual ReportDataViewProperties<DM> BaseDataViewProperties { get { return null; } }

        /// <summary>
        /// The primary filters view to show up in the ribbon filters tab.
        /// </summary>
        public virtual IRibbonControl PrimaryFiltersRibbonView { get { return null; } }

        /// <summary>
        /// The additional filters view to show up in a pophup window.
        /// </summary>
        public virtual IReportAdditionalFiltersView AdditionalFiltersView { get { return null; } }

        /// <summary>
        /// The Date range selection filter view to be added to the report.
        /// </summary>
        public virtual IRibbonControl DateRangeFilterView { get { return null; } }

        public IFilterAndReset DateRangeFilterViewEx
        {
            get
            {
                // Exposes the date range view only when it supports filter and reset; otherwise
                // callers see null.
                if (DateRangeFilterView != null && DateRangeFilterView is IFilterAndReset)
                {
                    return DateRangeFilterView as IFilterAndReset;
                }
                return null;
            }
        }

        public virtual bool InitializeDateRangeFilterValues()
        {
            return true;
        }

        public event EventHandler RebindingNeeded;

        public IReportFilterProperties ReportFilterProperties 
        {
            get { return BaseFilterProperties; } 
        }

        public IReportDataViewProperties ReportDataViewProperties
        {
            get { return BaseDataViewProperties; }
        }

        /// <summary>
        /// Deep Clone Filter properties. Make sure there is no navigation property added to view model level 
        /// filter properties class. Associate two methods to the cloning to cloning extension methods
        /// </summary>
        /// <param name="filterProps"></param>
        public void SetFilterProperties(IReportFilterProperties filterProps)
        {
            // Copies each non-null property onto the current filter properties; entity filter
            // groups are merged member by member into the existing group instead of being
            // replaced, and the result is applied with FilterReport.
            if (filterProps != null)
            {
                foreach (PropertyInfo prop in (filterProps).GetType().GetProperties())
                {
                    var val = prop.GetValue(filterProps, null);
                    if (val != null)
                    {
                        if (val is IReportEnityFilterGroup)
                        {
                            // If the current properties hold no group at this property, the
                            // incoming group's values are dropped.
                            var sourceFilter = prop.GetValue(ReportFilterProperties, null);
                            foreach (PropertyInfo fs in (val as IReportEnityFilterGroup).GetType().GetProperties())
                            {
                                var v = fs.GetValue(val, null);
                                if (v != null && sourceFilter != null)
                                    fs.SetValue(sourceFilter, v, null);
                            }
                        }
                        else
                        {
                            // Read-only non-group properties are skipped.
                            if (prop.CanWrite)
                                prop.SetValue(ReportFilterProperties, val, null);
                        }
                    }
                }
                FilterReport();
            }
        }

        /// <summary>
        /// Gets filter property as string. Will be used to show filters in the report header.
        /// </summary>
        public string FilterDisplayString
        {
            get
            {
                if (BaseFilterProperties != null)
                {
                    return BaseFilterProperties.GetFilterString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Implementation for loading the reports using cache.(This will be used for ReportPreview controller.
        /// </summary>
        private DictionaryEx _sflCache = new DictionaryEx();

        /// <summary>
        /// Setting a new cache replaces the instance; ResetFilters and CleanObjects call Clear on
        /// it, so it must not be null.
        /// </summary>
        public DictionaryEx SFLCache
        {
            get { return _sflCache; }
            set { _sflCache = value; }
        }

        #endregion IReportDataViewModelEx

        #region IRFDataCollectionViewModel

        public override Type DataModelType
        {
            get { return typeof(DM); }
        }

        /// <summary>
        /// Property to evulate if user sorting enabled for the report. Please note if user sorting enabled, 
        /// report wouldnt apply default sort when user click on the column headers
        /// </summary>
        public virtual bool IsUserSortingEnabled
        {
            get { return true; }
        }

        #endregion IRFDataCollectionViewModel

        #region IRFDisposable

        /// <summary>
        /// The view is emptied before release so bound controls and the source list drop their
        /// records.
        /// </summary>
        public override void CleanObjects()
        {
            base.CleanObjects();
            SFLCache.Clear();
            ClearCollectionView(_dataCollectionView as ListCollectionView);
            _dataCollectionView = null;
        }

        private static void ClearCollectionView(ListCollectionView collectionView)
        {
            ReportDataCollectionView reportDataCollectionView = collectionView as ReportDataCollectionView;
            if (reportDataCollectionView != null)
            {
                // An empty ReportDataCollectionView is left as is; a non-empty one is cleaned,
                // which empties its source, so the generic removal below then finds nothing.
                if (reportDataCollectionView.Count <= 0) return;
                reportDataCollectionView.Clean();
            }
            if (collectionView != null && collectionView.Count > 0)
            {
                collectionView.CancelEdit();
                collectionView.CancelNew();
                var count = collectionView.Count;
                // Removes from the front at most the starting count of items and stops early if
                // the view empties; this only works when the source list allows removal.
                for (int i = 0; i < count; i++)
                {
                    if (collectionView.IsEmpty) break;
                    collectionView.RemoveAt(0);
                }

                collectionView.SortDescriptions.Clear();
                if (collectionView.GroupDescriptions != null)
                {
                    collectionView.GroupDescriptions.Clear();
                }

                // Also clears source items hidden by the filter, which the removal loop cannot
                // reach.
                IList list = collectionView.SourceCollection as IList;
                if (list != null)
                {
                    list.Clear();
                }
            }
        }

        #endregion IRFDisposable

        public virtual IReportPreFiltersView ReportPreFiltersView
        {
            get { return null; }
        }

        protected ReportDataViewModel()
        {
        }

        #region DM MVVM

        #region Public Properties


        /// <summary>
        /// Raises the change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool FirstRunWithNoData
        {
            get { return _runWithNoData; }
            set
            {
                _runWithNoData = value;
                RaisePropertyChanged("FirstRunWithNoData");
            }
        }

        #endregion

        #region Private Properties and methods

        private ICollectionView _dataCollectionView;
        private ReportAysncDataProvider _aysncDataProvider;
        private bool _runWithNoData;

        /// <summary>
        /// Implementations load the rows for the given parameters; a thrown exception yields an
        /// empty report unless it is a DecoratorAbortException.
        /// </summary>
        protected abstract ObservableCollection<DM> GetDataModels(RFDataParameterCollection dataParameters);
        
        #endregion

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #endregion
    }
}
