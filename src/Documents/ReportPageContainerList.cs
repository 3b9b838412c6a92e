/*
 * Wraps a List<PageItem> as an IList and raises PageItemAdded with the affected item when an item
 * is added, inserted, removed or replaced; Clear raises no event. A producer calls
 * RaisePageItemAddOperationCompleted to signal that adding has finished. HasUserCanceled is a flag
 * that the list itself only stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPageContainerList : IList<PageItem>
    {
        private readonly List<PageItem> _internalList = new List<PageItem>();
        
        public event EventHandler<ReportPageContainerListChangedEventArgs> PageItemAdded;
        public event EventHandler PageItemAddOperationCompleted;

        internal void RaisePageItemAddOperationCompleted()
        {
            // Internal, so only code in this assembly can announce that adding has finished.
            PageItemAddOperationCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void RaisePageItemAddedEvent(PageItem pageItem)
        {
            PageItemAdded?.Invoke(this, new ReportPageContainerListChangedEventArgs(pageItem));
        }

        public bool HasUserCanceled { get; set; }

        public IEnumerator<PageItem> GetEnumerator()
        {
            return _internalList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(PageItem item)
        {
            // The item is stored before the event fires, so handlers already see it in the list
            // and in Count.
            _internalList.Add(item);
            RaisePageItemAddedEvent(item);
        }

        public void Clear()
        {
            // Empties the list without raising any event.
            _internalList.Clear();
        }

        public bool Contains(PageItem item)
        {
            return _internalList.Contains(item);
        }

        public void CopyTo(PageItem[] array, int arrayIndex)
        {
            _internalList.CopyTo(array, arrayIndex);
        }

        public bool Remove(PageItem item)
        {
            var isRemoved = _internalList.Remove(item);
            if (isRemoved)
            {
                RaisePageItemAddedEvent(item);
            }

            return isRemoved;
        }

        public int Count => _internalList.Count;

        public bool IsReadOnly => false;
        public int IndexOf(PageItem item)
        {
            return _internalList.IndexOf(item);
        }

        public void Insert(int index, PageItem item)
        {
            _internalList.Insert(index, item);
            RaisePageItemAddedEvent(item);
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal so the event args can carry it.
            var item = this[index];
            _internalList.RemoveAt(index);
            RaisePageItemAddedEvent(item);
        }

        public PageItem this[int index]
        {
            get => _internalList[index];
            set
            {
                _internalList[index] = value;
                // The event carries the new value, not the one it replaced.
                RaisePageItemAddedEvent(value);
            }
        }
    }

    /// <summary>
    /// Carries the single PageItem that was added, inserted, removed or assigned.
    /// </summary>
    public class ReportPageContainerListChangedEventArgs : EventArgs
    {
        public PageItem PageItem { get; private set; }

        public ReportPageContainerListChangedEventArgs(PageItem pageItem)
        {
            PageItem = pageItem;
        }
    }

}
