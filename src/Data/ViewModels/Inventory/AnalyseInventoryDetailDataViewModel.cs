/*
 * Drives the Analyse Inventory Detail report. It loads detail rows from the data factory, holds
 * lazily created filter, view-property and filter-view objects, and sets the sort order of the
 * rows. Available is a running balance per item, so the row order matters. After every sort and
 * every regeneration of the collection, the view goes to a fresh Accumulator, which walks the rows
 * in their current order and rewrites OnHand and Available. The group-by choice and the
 * multiple-location setting decide which sort keys lead.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Extensions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Tasking;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Objects;
using VALNEVIK.Huxley.RF.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Extensions.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class AnalyseInventoryDetailDataViewModel : ReportDataViewModel<RFAnalyseInventoryDetailDataModel>, IAnalyseInventoryDetailDataViewModel
    {
        #region Properties
        #region Constants
        /// <summary>
        /// Serialization key under which AnalyseInventoryDetailDataViewProperties stores its
        /// GroupBy value.
        /// </summary>
        public const string GROUP_BY = "GroupBy";
        public const string SHOW_GRAND_TOTAL = "ShowGrandTotal";
        #endregion

        #region Fields

        /// <summary>
        /// Backing field for RfDataViewModelInfoProvider; it is null until a provider is set or the
        /// getter creates a default.
        /// </summary>
        private IRfDataViewModelInfoProvider _rfDataViewModelInfoProvider;
        private AnalyseInventoryDetailDataViewProperties _dataViewProperties;
        /// <summary>
        /// Result of GetDefaultSorting, built on the first call and returned unchanged on every
        /// later call.
        /// </summary>
        private SortDescriptionCollection DefaultSorting;

        private IRibbonControl _primaryFilterView = null;
        private AnalyseInventoryDetailAdditionalFilters _additionalFiltersView;

        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// Initialize the analyse inventory detail view model and load the setup properties saved in the database
        /// </summary>
        /// <param name="context"></param>
        /// <param name="accountParams"></param>
        public AnalyseInventoryDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            //If current report is at Sample mode then do not need to start more background task
            if (PresumeReportIsSampling) return;

            // Sampling reports have already returned above, so no item-selection filter is applied
            // to them.
            SetFilters();
        }

        /// <summary>
        /// Initialize the analyse inventory detail view model and load the setup properties saved in the database
        /// </summary>
        /// <param name="context"></param>
        /// <param name="accountParams"></param>
        public AnalyseInventoryDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams
            , IRfDataViewModelInfoProvider dataViewModelInfoProvider)
            : base(context, accountParams)
        {
            // The provider is set before the sampling check, so even a sampling report uses the
            // injected provider for its product-code and location checks.
            SetDatViewModelProvider(dataViewModelInfoProvider);

            //If current report is at Sample mode then do not need to start more background task
            if (PresumeReportIsSampling) return;

            SetFilters();
        }

        public void SetFilters()
        {
            if (DataParameters == null)
                return;
            //Set all the parameter
            if (DataParameters.Any())
            {
                // SELECTEDITEMS holds item ids. Only a non-empty list becomes an ItemsFilters
                // restriction, so with no selection every item stays in the report.
                IEnumerable<int> itemFilters = GetReportParameter<IEnumerable<int>>("SELECTEDITEMS");
                if (itemFilters.Any())
                    SetFilterProperties(new AnalyseInventoryDetailFilterProperties { ItemsFilters = itemFilters });
            }
        }


        public void SetDatViewModelProvider(IRfDataViewModelInfoProvider provider)
        {
            RfDataViewModelInfoProvider  = provider;
        }

        public IRfDataViewModelInfoProvider RfDataViewModelInfoProvider
        {
            get
            {
                // Creates a default RfDataViewModelInfoProvider on first read; assigning null
                // makes the next read create a new default.
                return _rfDataViewModelInfoProvider ?? (_rfDataViewModelInfoProvider = new RfDataViewModelInfoProvider());
            }
            set
            {
                _rfDataViewModelInfoProvider = value;
            }
        }

        #endregion
        #region Overriden Methods


        protected override ObservableCollection<RFAnalyseInventoryDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            List<RFAnalyseInventoryDetailDataModel> dataModels = (List<RFAnalyseInventoryDetailDataModel>)RFDataViewModelFactory.GetAnalyseInventoryDetailViewModels();
            // Rows come straight from the factory call and are copied into an observable
            // collection.
            return new ObservableCollection<RFAnalyseInventoryDetailDataModel>(dataModels);
        }

        #region Properties
        /// <summary>
        /// gets the Data View Properties of the ReportDataVM
        /// </summary>
        public override ReportDataViewProperties<RFAnalyseInventoryDetailDataModel> BaseDataViewProperties
        {
            get
            {
                // Created on first read; OnSorting casts this same instance to read GroupBy.
                if (_dataViewProperties == null)
                    _dataViewProperties = new AnalyseInventoryDetailDataViewProperties();

                return _dataViewProperties;
            }
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Analyse Inventory Detail Default Sorting
        /// </summary>
        /// <returns>The default sorting of the report</returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // If the default sorting has not been defined
            if (DefaultSorting == null)
            {
                this.DefaultSorting = new SortDescriptionCollection();

                // Example: an Inventory product with multiple locations sorts by item number,
                // location, date ordered, then IDNumber; any other combination drops the location
                // key. The provider is consulted only on the first call, because the collection is
                // kept afterwards.
                if (RfDataViewModelInfoProvider.GetProductCode() == ProductCode.Inventory && RfDataViewModelInfoProvider.IsMultipleLocation())
                {
                    DefaultSorting.Add(new SortDescription("Item.ItemNumber", ListSortDirection.Ascending));
                    DefaultSorting.Add(new SortDescription("Location.Identifier", ListSortDirection.Ascending));
                    DefaultSorting.Add(new SortDescription("DateOrdered", ListSortDirection.Ascending));
                    DefaultSorting.Add(new SortDescription("IDNumber", ListSortDirection.Ascending));
                }
                else
                {
                    DefaultSorting.Add(new SortDescription("Item.ItemNumber", ListSortDirection.Ascending));
                    DefaultSorting.Add(new SortDescription("DateOrdered", ListSortDirection.Ascending));
                    DefaultSorting.Add(new SortDescription("IDNumber", ListSortDirection.Ascending));
                }
            }
            return this.DefaultSorting;
        }

        protected override void OnSorting()
        {
            // When the user has chosen sort columns, the group-by key is put in front, and with
            // multiple locations the other key goes second; a key already present anywhere is left
            // where it is. Example: GroupBy Location with a user sort on DateOrdered gives
            // Location.Identifier, Item.ItemNumber, DateOrdered.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                ItemGroupBy groupBy = ((AnalyseInventoryDetailDataViewProperties)BaseDataViewProperties).GroupBy;
                string sortProperty_1st = (groupBy == ItemGroupBy.Location) ? "Location.Identifier" : "Item.ItemNumber";
                string sortProperty_2nd = (groupBy == ItemGroupBy.Location) ? "Item.ItemNumber" : "Location.Identifier";
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_1st))
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(sortProperty_1st, ListSortDirection.Ascending));

                // Unlike GetDefaultSorting, only the multiple-location flag is checked here, not
                // the product code.
                if (RfDataViewModelInfoProvider.IsMultipleLocation() 
                    && !DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_2nd))
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription(sortProperty_2nd, ListSortDirection.Ascending));
            }
            else
                DefaultSortingWhenNoSorting();

            // A sort changes the row order, and Available is a running balance in that order, so
            // it is recomputed after every sort.
            DoQuantityCalculations();
        }
        #endregion

        #region PrimaryFilterView
        /// <summary>
        /// Get the primary filter view
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // One ribbon view per view model, created on first read and bound to this
                // instance.
                if (_primaryFilterView == null)
                    _primaryFilterView = new AnalyseInventoryDetailFilterRibbonView((IAnalyseInventoryDetailDataViewModel)this);
                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            // Created once and given this view model, so the window edits the same
            // FilterPropertyProvider the report filters with.
            get { return _additionalFiltersView ?? (_additionalFiltersView = new AnalyseInventoryDetailAdditionalFilters(this)); }
        }
        #endregion
        #region Resetting filters

        public override void ResetFilters()
        {
            // Clears the custom-list descriptions before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }
        #endregion

        #region Properties
        /// <summary>
        /// gets the Filter Properties of the ReportDataVM
        /// </summary>
        public override ReportFilterProperties<RFAnalyseInventoryDetailDataModel> BaseFilterProperties
        {
            // Returns the same instance as FilterPropertyProvider, so the base class and the
            // additional filters window share one set of filters.
            get { return FilterPropertyProvider; }
        }

        private AnalyseInventoryDetailFilterProperties _analyseInventoryDetailFilterProperties;
        public AnalyseInventoryDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analyseInventoryDetailFilterProperties == null)
                    _analyseInventoryDetailFilterProperties = new AnalyseInventoryDetailFilterProperties();

                return _analyseInventoryDetailFilterProperties;
            }
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            // The base rebuilds the collection first; the balances are then recomputed over the
            // new rows.
            DoQuantityCalculations();
        }

        #endregion
        #endregion

        #region Private Functions
        private void DoQuantityCalculations()
        {
            // A new Accumulator on each run, so balances start again from each item's
            // InitialOnHand and carry nothing over from a previous pass.
            Accumulator accu = new Accumulator();
            accu.CalculateQuantity(this.DataCollectionView);
        }
        #endregion
    }

    #region Quantity Accumulator Helper Classes

    /// <summary>
    /// Accumulator class is a utility that re-computes the accumulated quantity field (Available)
    /// used in Analyse Inventory Detail report
    /// </summary>
    public class Accumulator
    {
        #region fields

        /// <summary>
        /// Running on-hand figure per ItemId while the rows are walked; an entry is added the first
        /// time an item is met.
        /// </summary>
        private Dictionary<int, TotalQuantity> _quantityCache;

        #endregion

        #region constructor

        public Accumulator()
        {
            _quantityCache = new Dictionary<int, TotalQuantity>();
        }

        #endregion
        #region public functions

        public void CalculateQuantity(IEnumerable models)
        {
            // Each element is cast to RFAnalyseInventoryDetailDataModel, so the sequence must hold
            // only such rows; they are updated in enumeration order.
            IEnumerable<RFAnalyseInventoryDetailDataModel> rangeModels = from RFAnalyseInventoryDetailDataModel _rangeModel in models
                                                                         select _rangeModel;

            int modelsCount = rangeModels.Count();

            for (int i = 0; i < modelsCount; i++)
            {
                // Rows are handled strictly in order, because each row's result feeds the next row
                // of the same item.
                SetAvailableAndOnHandQuantity(rangeModels.ElementAt(i));
            }
        }

        #endregion
        #region private functions

        private void SetAvailableAndOnHandQuantity(RFAnalyseInventoryDetailDataModel model)
        {
            // The first row seen for an item seeds its balance from that row's InitialOnHand;
            // later rows of the item never read their own InitialOnHand.
            if (!_quantityCache.ContainsKey(model.ItemId))
            {
                TotalQuantity total = new TotalQuantity { OnHandQty = model.InitialOnHand };
                _quantityCache.Add(model.ItemId, total);
            }

            model.OnHand = _quantityCache[model.ItemId].OnHandQty;
            // Example: item 7 has InitialOnHand 10. Row one has OnOrder 5 and Committed 3, giving
            // OnHand 10 and Available 12. Row two has OnOrder 0 and Committed 4, giving OnHand 12
            // and Available 8. Each row is rounded to six decimals before the value is carried
            // forward.
            model.Available = Math.Round(_quantityCache[model.ItemId].OnHandQty + model.OnOrder - model.Committed,6);
            // The rounded Available becomes the opening OnHand of the item's next row.
            _quantityCache[model.ItemId].OnHandQty = model.Available;
        }

        #endregion
        #region private class
        /// <summary>
        /// Reference-type holder, so the cached balance can be changed in place through the
        /// dictionary.
        /// </summary>
        private class TotalQuantity
        {
            public double OnHandQty { set; get; }
            public double AvailableQty { set; get; }
        }
        #endregion
    }

    #endregion
}
