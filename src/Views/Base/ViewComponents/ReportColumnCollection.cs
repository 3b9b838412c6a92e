/*
 * Keeps report columns in an observable list and re-raises each column's VisibilityChanged and
 * WidthChanged as the collection's own ColumnVisibilityChanged and ColumnWidthChanged events.
 * OnCollectionChanged attaches the two private handlers to columns that are added or put in by a
 * replace, and detaches them from columns that are removed or replaced. The re-raised arguments
 * are ExReportColumnEventArgs, which add the column's current position in the collection.
 * FindByHeader finds one column by the text of its header.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public class ReportColumnEventArgs : EventArgs
{
    public ReportColumnEventArgs()
    {
    }

    public ReportColumnEventArgs(ReportColumn column)
        : this()
    {
        Column = column;
    }

    public ReportColumn Column
    {
        get; private set;
    }
}

/// <summary>
/// An ObservableCollection of report columns that raises events when column visibility/width are changed. 
/// </summary>
public class ReportColumnCollection : ObservableCollection<ReportColumn>
{
    /// <summary>
    /// These fields hold the delegates that are attached to and detached from every column, so the
    /// same handler instance is used for += and -=.
    /// </summary>
    private EventHandler<ReportColumnEventArgs> ColumnVisibilityChangedEventHandler;
    private EventHandler<ReportColumnEventArgs> ColumnWidthChangedEventHandler;

    public ReportColumnCollection()
        : base()
    {
        // These are wired before any column can be added, because the base constructor starts the
        // collection empty.
        ColumnVisibilityChangedEventHandler += OnColumnVisibilityChanged;
        ColumnWidthChangedEventHandler += OnColumnWidthChanged;
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // Only Add, Remove and Replace subscribe or unsubscribe, old columns first, so a column
        // replaced by itself stays subscribed. Reset leaves handlers attached to old columns.
        if ((e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace) && e.OldItems != null)
        {
            foreach (var item in e.OldItems)
            {
                if (item is ReportColumn)
                {
                    (item as ReportColumn).VisibilityChanged -= ColumnVisibilityChangedEventHandler;
                    (item as ReportColumn).WidthChanged -= ColumnWidthChangedEventHandler;
                }
            }
        }
        if ((e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace) && e.NewItems != null)
        {
            foreach (var item in e.NewItems)
            {
                if (item is ReportColumn)
                {
                    (item as ReportColumn).VisibilityChanged += ColumnVisibilityChangedEventHandler;
                    (item as ReportColumn).WidthChanged += ColumnWidthChangedEventHandler;
                }
            }
        }

        // The base call raises CollectionChanged only after subscriptions are updated, so
        // listeners already get forwarded events from newly added columns.
        base.OnCollectionChanged(e);
    }

    public event EventHandler<ExReportColumnEventArgs> ColumnVisibilityChanged;
    public event EventHandler<ExReportColumnEventArgs> ColumnWidthChanged;

    private void OnColumnVisibilityChanged(object sender, ReportColumnEventArgs e)
    {
        // With no subscribers this returns early, which also skips the IndexOf search that
        // building the arguments would need.
        if (ColumnVisibilityChanged == null)
        {
            return;
        }

        var newArgs = new ExReportColumnEventArgs(e.Column, this);

        ColumnVisibilityChanged(this, newArgs);
    }

    private void OnColumnWidthChanged(object sender, ReportColumnEventArgs e)
    {
        if (ColumnWidthChanged == null)
        {
            return;
        }

        var newArgs = new ExReportColumnEventArgs(e.Column, this);

        ColumnWidthChanged(this, newArgs);
    }

    public ReportColumn FindByHeader(string header)
    {
        if (Items.Count == 0)
        {
            return null;
        }

        // SingleOrDefault throws InvalidOperationException if two columns have the same header
        // text, and Header.ToString() needs a non-null Header on every column it checks.
        return Items.SingleOrDefault(i => ((i.Header).ToString() == header));
    }
}

public class ExReportColumnEventArgs : ReportColumnEventArgs
{
    public ExReportColumnEventArgs()
    {
    }

    public ExReportColumnEventArgs(ReportColumn column, ReportColumnCollection collection)
        : base(column)
    {
        // ColumnIndex is read when the event is raised, for example 2 for the third column;
        // IndexOf gives -1 if the column is not in the collection.
        ColumnIndex = collection.IndexOf(column);
    }

    public int ColumnIndex
    {
        get; private set;
    }
}
