using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    public class ReportAysncDataProvider : IReportAysncDataProvider, IDisposable
    {
        #region Fields

        /// <summary>
        /// True if the collection view has group descriptions.
        /// </summary>
        private bool _hasGrouping;

        /// <summary>
        /// Delegate that will perform the insert on the UI thread (the thread that created CollectionView).
        /// See LoadDataAsync.
        /// </summary>
        private readonly Action<IEnumerable<object>, ListCollectionView> _insertAction = actionPerformed;

        /// <summary>
        /// The number of records to load (visualise) per pass.
        /// </summary>
        private readonly int _pageSize = 30;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="ReportAysncDataProvider"/> class.
        /// </summary>
        /// <param name="collectionView">A ListCollectionView.</param>
        /// <param name="designTimeRecordsToLoad">The number of records to load into the Sample Data at design time.</param>
        public ReportAysncDataProvider(ListCollectionView collectionView, int designTimeRecordsToLoad)
        {
            // A zero or negative value keeps the default page size of 30.
            if (designTimeRecordsToLoad > 0)
            {
                _pageSize = designTimeRecordsToLoad;
            }

            this.InternalCollectionView = collectionView;
            // CollectionView must exist before handlers are attached, because the source events
            // act on it. InitialiseCollectionView also starts the background load.
            this.InitialiseCollectionView();
            AttachHandlersToInternalCollectionViewUpdatedNotifications();
        }
        #endregion

        #region Methods

        #region View Model Instantiation Methods

        /// <summary>
        /// Initialises the collection view.
        /// </summary>
        private void InitialiseCollectionView()
        {
            // The visible view starts with at most one page of rows, copied into a new list so
            // that inserts made later change only this view and never the source. With a page size
            // of 30 and 500 source rows, the view opens holding 30.
            var pageOfItems = InternalCollectionView.Cast<object>().Take(_pageSize).ToList();
            CollectionView = new ListCollectionView(pageOfItems);

            if (InternalCollectionView.Filter != null)
            {
                CollectionView.Filter = InternalCollectionView.Filter;
            }

            // Grouping is copied only when the source reports groups. Sorting is always copied.
            _hasGrouping = InternalCollectionView.Groups != null;
            if (_hasGrouping)
            {
                this.UpdateGrouping();
            }
        
            this.UpdateSorting();
            
            DoAsyncDataProcessing();
        }
        
        /// <summary>
        /// Attaches to internal collection view event notifications.
        /// </summary>
        private void AttachHandlersToInternalCollectionViewUpdatedNotifications()
        {
            // Only a ReportDataCollectionView raises change events. Any other ListCollectionView
            // is copied once, and later changes to it are not followed.
            var reportCollectionView = InternalCollectionView as ReportDataCollectionView;
            if (reportCollectionView == null) return;

            reportCollectionView.CollectionViewRefreshed += OnCollectionViewRefreshed;
            reportCollectionView.GroupDescriptionChanged += OnGroupDescriptionChanged;
            reportCollectionView.SortDescriptionChanged += OnSortDescriptionChanged;
            reportCollectionView.FilterChanged += OnFilterChanged;
        }

        /// <summary>
        /// Called when the internal collection view has been refreshed.
        /// Generally, triggers a UI Thread invocation to refresh CollectionView.
        /// </summary>
        /// <param name="sender">The object instance who raised the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCollectionViewRefreshed(object sender, EventArgs e)
        {
            // Refreshes before the load has finished are ignored, so a partly filled view is not
            // refreshed while the worker is still adding rows.
            if (HasLoaded) CollectionView.Refresh();
        }
        
        /// <summary>
        /// Called when the internal collection view filter description has changed.
        /// </summary>
        /// <param name="sender">The object instance who raised the event.</param>
        /// <param name="fe">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFilterChanged(object sender, EventArgs fe)
        {
            this.UpdateFilters();
        }

        /// <summary>
        /// Called when the internal collection view sort description has changed.
        /// </summary>
        /// <param name="sender">The object instance who raised the event.</param>
        /// <param name="se">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnSortDescriptionChanged(object sender, EventArgs se)
        {
            this.UpdateSorting();
        }


        /// <summary>
        /// Called when the internal collection view group description has changed.
        /// </summary>
        /// <param name="sender">The object instance who raised the event.</param>
        /// <param name="ge">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnGroupDescriptionChanged(object sender, EventArgs ge)
        {
            this.UpdateGrouping();
        }
        
        /// <summary>
        /// Dettachs from internal collection view event notifications.
        /// </summary>
        private void DettachHandlersToInternalCollectionViewUpdatedNotifications()
        {
            // Unsubscribing here keeps the source's events from holding this provider alive and
            // from acting on a cleared view.
            var reportCollectionView = InternalCollectionView as ReportDataCollectionView;
            if (reportCollectionView == null) return;

            reportCollectionView.CollectionViewRefreshed -= OnCollectionViewRefreshed;
            reportCollectionView.GroupDescriptionChanged -= OnGroupDescriptionChanged;
            reportCollectionView.SortDescriptionChanged -= OnSortDescriptionChanged;
            reportCollectionView.FilterChanged -= OnFilterChanged;
        }

        #endregion
        
        #region Asynchronous Data Load methods
        /// <summary>
        /// Gets or sets the data load worker.
        /// </summary>
        /// <value>The data load worker.</value>
        private BackgroundWorker DataLoadWorker { get; set; }

        /// <summary>
        /// Background worker to perform incremental load of the collection of data items.
        /// </summary>
        private void DoAsyncDataProcessing()
        {
            this.HasLoaded = false;
            this.DataLoadWorker = new BackgroundWorker 
                { 
                    WorkerReportsProgress = true, 
                    WorkerSupportsCancellation = true 
                };

            this.DataLoadWorker.DoWork += LoadDataAsync;
            this.DataLoadWorker.ProgressChanged += (sender, e) =>
                {
                    if (DataLoadProgressChanged != null)
                    {
                        DataLoadProgressChanged(this, e);
                    }
                };

            this.DataLoadWorker.RunWorkerCompleted += (sender, e) =>
            {
                // HasLoaded is set even when no handler is attached yet, so a handler attached later
                // can see that the load has already finished.
                if (CollectionView == null) return;

                // Any row still pending from AddNewItem is committed before CancelNew and
                // CancelEdit run. This leaves the view out of add and edit mode before filters and
                // sorting are applied again.
                var newItem = CollectionView.CurrentAddItem;
                if (newItem != null)
                {
                    CollectionView.AddNewItem(newItem);
                }
                CollectionView.CancelNew();
                CollectionView.CancelEdit();
                // HasLoaded must be set before UpdateFilters, because UpdateFilters returns early
                // while it is false. Without this order the source filter would not be copied
                // again.
                this.HasLoaded = true;

                // Re-apply filtering and sorting
                UpdateFilters();
                // Sorting is rebuilt from the source after loading, so rows added during the load
                // follow the source's current sort order.
                UpdateSorting();

                DataLoadCompleted?.Invoke(this, EventArgs.Empty);
            };

            this.DataLoadWorker.RunWorkerAsync();
        }
        
        /// <summary>
        /// Does the actual insert of items into the <see cref="ListCollectionView"/>, and
        /// implements a failed-insert retry.  This static method exists so that the Action
        /// instances that point to it are re-useable.
        /// </summary>
        /// <param name="pageOfItems">The page of items.</param>
        /// <param name="view">The a <see cref="ListCollectionView"/> to insert the items into.</param>
        private static void actionPerformed(IEnumerable<object> pageOfItems, ListCollectionView view )
        {
            // This runs on the view's thread.
            foreach (var item in pageOfItems)
            {
                try
                {
                    view.AddNewItem(item);
                }
                catch
                {
                    // Only a Count of -1 leads to the retry below. Any other failure is rethrown
                    // and ends the Dispatcher.Invoke call in the worker with that exception.
                    if (view.Count == -1)
                    {
                        // Timeout, retry. 
                        // Set the placeholder position or we wont progress past it.
                        view.NewItemPlaceholderPosition = NewItemPlaceholderPosition.AtBeginning;
                        // The retry is made once. If this second AddNewItem call also throws, the
                        // exception is not caught here.
                        view.AddNewItem(item);
                    }
                    else
                    {
                        // Timeout does not appear to have occurred, rethrow.
                        throw;
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads the data asynchronously using the provided DataSource predicate as the Skip/Take query.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void LoadDataAsync(object sender, DoWorkEventArgs e)
        {
            // The first page is already in CollectionView from InitialiseCollectionView, so
            // reading starts one page in; every source row is counted.
            int skip = _pageSize;
            
            var all = InternalCollectionView.Cast<object>();
            int totalRecordCountCollectionView = all.Count();
            BackgroundWorker worker = sender as BackgroundWorker;

            if (worker == null) return;

            while (skip < totalRecordCountCollectionView && !worker.CancellationPending)
            {
                // Compute the percentage of loaded items to the total
                double progress = (skip / (double)totalRecordCountCollectionView) * 100;

                // Report the progress
                worker.ReportProgress((int)progress);

                // Do the insert on the UI thread.  The UI will update as the items are inserted.
                CollectionView.Dispatcher.Invoke(DispatcherPriority.Background, this._insertAction, all.Skip(skip).Take(_pageSize), CollectionView);

                // The loop ends once skip reaches the count, so an empty or single-page source
                // reports no progress and inserts nothing here.
                skip += _pageSize;
            }
        }
        #endregion

        /// <summary>
        /// Attempts to cancel the asynchronous operation if it has not been already completed.
        /// </summary>
        public void CancelDataLoad()
        {
            if (DataLoadWorker == null) return;

            // Cancellation is only requested once. LoadDataAsync reads CancellationPending
            // between pages, so a page insert already under way still finishes.
            if (!DataLoadWorker.CancellationPending) DataLoadWorker.CancelAsync();
        }

        #endregion
        
        #region Public Properties
        /// <summary>
        /// Gets or sets the internal collection of data items that we are wanting to load.
        /// </summary>
        private ListCollectionView InternalCollectionView { get; set; }

        
        /// <summary>
        /// Gets a value indicating whether this view model has loaded data.
        /// </summary>
        public bool HasLoaded { get; private set; }

        /// <summary>
        /// Gets the <see cref="ListCollectionView"/>.
        /// </summary>
        public ListCollectionView CollectionView { get; private set; }
        
        /// <summary>
        /// Occurs when the data load has completed on the worker thread.
        /// </summary>
        public event EventHandler DataLoadCompleted;
        
        /// <summary>
        /// Occurs when a data load occurs and the progress has changed for the running worker thread.
        /// </summary>
        public event DataLoadProgressChangedHandler DataLoadProgressChanged;
        
        /// <summary>
        /// Gets the total number of records loaded in the underlying Collection View.
        /// </summary>
        /// <value>The total data record count.</value>
        public int TotalDataRecordCount
        {
            get
            {
                if (InternalCollectionView == null)
                {
                    return 0;
                }

                // This counts rows in the source view, not the rows shown so far.
                return InternalCollectionView.Count;
            }
        }

        /// <summary>
        /// Gets the design time data collection.
        /// </summary>
        /// <value>The design time data collection.</value>
        public IEnumerable DesignTimeDataCollection
        {
            get
            {
                return CollectionView;
            }
        }

        #endregion


        #region Filtering and Sorting
        /// <summary>
        /// Updates the filters.
        /// </summary>
        private void UpdateFilters()
        {
            // The filter is only copied after the load has finished. Before that, only the copy
            // made at construction applies.
            if (CollectionView == null || !HasLoaded) return;

            // If we are adding a new item via our CollectionView, there is a lock on the filter for CollectionView and a deadlock will arise if we try to apply new filters
            // We'll cancel a new item add, the filter update will give the user feedback that they should try again
            CollectionView.CancelNew();

            CollectionView.Filter = InternalCollectionView.Filter;
        }


        /// <summary>
        /// Updates the grouping.
        /// </summary>
        private void UpdateGrouping()
        {
            // The current groups are cleared before the source ones are added, so repeated calls
            // do not build up duplicates. Only PropertyGroupDescription entries are copied. Other
            // kinds are skipped.
            if (CollectionView.GroupDescriptions == null) return;
            CollectionView.GroupDescriptions.Clear();

            if (InternalCollectionView.GroupDescriptions == null) return;

            foreach (var desc in InternalCollectionView.GroupDescriptions)
            {
                var propertyDesc = desc as PropertyGroupDescription;
                if (propertyDesc != null)
                {
                    // A new description is built from the property name, so the two views never
                    // share a description object.
                    CollectionView.GroupDescriptions.Add(new PropertyGroupDescription(propertyDesc.PropertyName));
                }
            }
        }

        
        /// <summary>
        /// Updates the sorting.
        /// </summary>
        private void UpdateSorting()
        {
            // The sort is rebuilt in full and in the same order as the source, because
            // SortDescription order sets the sort priority.
            CollectionView.SortDescriptions.Clear();
            foreach (var desc in InternalCollectionView.SortDescriptions)
            {
                CollectionView.SortDescriptions.Add(new SortDescription(desc.PropertyName, desc.Direction));
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            // Dispose expects the worker to exist. The constructor always creates it through
            // InitialiseCollectionView.
            DataLoadWorker.CancelAsync();
            DataLoadWorker.Dispose();

            DettachHandlersToInternalCollectionViewUpdatedNotifications();

            // The visible view is cleared before the source. Both references are then set to null,
            // so a later TotalDataRecordCount returns 0.
            ClearCollectionView(CollectionView);
            CollectionView = null;
            
            ClearCollectionView(InternalCollectionView);
            InternalCollectionView = null;

            IsDisposed = true;
        }

        /// <summary>
        /// Clears the collection view.
        /// </summary>
        /// <param name="collectionView">The collection view.</param>
        private static void ClearCollectionView(ListCollectionView collectionView)
        {
            var reportCollectionView = collectionView as ReportDataCollectionView;
            if (reportCollectionView != null)
            {
                // An empty report view returns here without running the general clearing steps
                // below.
                if (reportCollectionView.Count <= 0) return;

                // Clean runs first for report views. The steps below then also run if rows remain
                // afterwards.
                reportCollectionView.Clean();
            }
            
            if (collectionView != null &&  collectionView.Count > 0)
            {
                // Add and edit modes are cancelled first, because RemoveAt cannot be used while an
                // item is being added or edited.
                collectionView.CancelEdit();
                collectionView.CancelNew();

                // Rows are always removed from the front, and the loop runs at most the starting
                // Count times. IsEmpty stops it early if the count drops faster.
                for (int count = collectionView.Count; count > 0; count--)
                {
                    if (collectionView.IsEmpty) break;
                    collectionView.RemoveAt(0);
                }

                collectionView.SortDescriptions.Clear();

                if (collectionView.GroupDescriptions != null)
                {
                    collectionView.GroupDescriptions.Clear();
                }

                // The backing list is cleared last, which also releases any rows the view was
                // filtering out.
                var collectionList = collectionView.SourceCollection as IList;
                if (collectionList != null)
                {
                    collectionList.Clear();
                }
            }
        }
        
        #endregion
    }
}
