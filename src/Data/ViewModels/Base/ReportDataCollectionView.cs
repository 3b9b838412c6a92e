/*
 * Extends ListCollectionView so that listeners get a plain EventHandler notification whenever
 * grouping, sorting or the filter changes and after each Refresh. Clean cancels pending edits,
 * drops every subscriber, then empties sorts, groups and the source list. DeferRefresh returns a
 * ReportDisposableObject in place of the base deferral object; disposing it only sets that
 * object's own flag.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    ///     Custom extended view to meet H7R report requirements.
    /// </summary>
    public class ReportDataCollectionView : ListCollectionView
    {
        /// <summary>
        /// Set only while Clean runs; it keeps the Filter setter from raising FilterChanged.
        /// </summary>
        private bool _isCleaning;
        public ReportDataCollectionView(IList list)
            : base(list)
        {
            RaiseEventsOnChangeNotification();
        }

        private void RaiseEventsOnChangeNotification()
        {
            if (GroupDescriptions != null)
            {
                GroupDescriptions.CollectionChanged += (sender, e) =>
                    {
                        if (GroupDescriptionChanged != null)
                        {
                            GroupDescriptionChanged(this, EventArgs.Empty);
                        }
                    };
            }
            // SortDescriptionCollection exposes CollectionChanged only through
            // INotifyCollectionChanged, so the handler is attached through the interface.
            INotifyCollectionChanged sorts = SortDescriptions;
            if (sorts != null)
            {
                sorts.CollectionChanged += (sender, e) =>
                    {
                        if (SortDescriptionChanged != null)
                        {
                            SortDescriptionChanged(this, EventArgs.Empty);
                        }
                    };
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Raised after the base refresh, so handlers see the re-sorted, re-filtered view.
            if (CollectionViewRefreshed != null)
            {
                CollectionViewRefreshed(this, EventArgs.Empty);
            }
        }

        public event EventHandler CollectionViewRefreshed;
        public event EventHandler GroupDescriptionChanged;
        public event EventHandler SortDescriptionChanged;
        public event EventHandler FilterChanged;

        public override Predicate<object> Filter
        {
            get { return base.Filter; }
            set
            {
                base.Filter = value;
                // The base filter is still applied here; only the notification is skipped.
                if (_isCleaning) return;
                if (FilterChanged != null)
                {
                    FilterChanged(this, EventArgs.Empty);
                }
            }
        }

        public void Clean()
        {
            _isCleaning = true;
            CancelEdit();
            CancelNew();
            // Subscribers are dropped before the sorts and groups are cleared below, so that
            // clearing raises no SortDescriptionChanged or GroupDescriptionChanged.
            CollectionViewRefreshed = null;
            GroupDescriptionChanged = null;
            SortDescriptionChanged = null;
            FilterChanged = null;

            SortDescriptions.Clear();
            if (GroupDescriptions != null)
            {
                GroupDescriptions.Clear();
            }

            // Empties the list the view was built on, such as the ObservableCollection passed to
            // the constructor; a source that is not an IList is left untouched.
            IList list = SourceCollection as IList;
            if (list != null)
            {
                list.Clear();
            }

            _isCleaning = false;
        }
        
        public override IDisposable DeferRefresh()
        {
            return new ReportDisposableObject();
        }
    }

    public class ReportDisposableObject : IDisposable
    {
        // Flag: Has Dispose already been called?
        private bool disposed;

        // Protected implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            // The first Dispose(true) sets the flag; later calls change nothing.
            if (!this.disposed)
                if (disposing)
                    this.disposed = true;
        }

        // Public implementation of Dispose pattern callable by consumers.
#pragma warning disable 108
        public void Dispose()
#pragma warning restore 108
        {
            Dispose(true);
        }
    }
}
