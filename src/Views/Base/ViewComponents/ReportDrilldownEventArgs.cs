/*
 * Arguments for ReportDrilldown: the abstract base records which kind of drilldown happened. Data
 * record arguments carry either a clicked cell or a data object plus a column. Group header and
 * group footer arguments carry the CollectionViewGroup and the clicked source.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using System.Windows.Data;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public abstract class ReportDrilldownEventArgs : EventArgs
{
    protected ReportDrilldownEventArgs(DrilldownType drilldownType)
    {
        DrilldownType = drilldownType;
    }

    public DrilldownType DrilldownType { get; private set; }
}

public class ReportDataRecordDrilldownEventArgs : ReportDrilldownEventArgs
{
    //..它变相地表达ReadOnly属性
    private IRFDataModel _dataObject;

    private ReportColumn _column;

    public ReportDataRecordDrilldownEventArgs(object dataContext, ReportColumn column)
        : base(DrilldownType.DataRecord)
    {
        //.. 数据源
        DataObject = dataContext as IRFDataModel;

        //.. 触发事件的列
        Column = column;
    }

    public ReportDataRecordDrilldownEventArgs(DataGridCell cell)
        : base(DrilldownType.DataRecord)
    {
        Cell = cell;
    }

    public DataGridCell Cell { get; private set; }

    /// <summary>
    /// When built from a cell, each get reads the cell's DataContext again and overwrites the
    /// stored field. When built from the data-context constructor, Cell is null and the stored
    /// value is returned. A DataContext that is not an IRFDataModel gives null.
    /// </summary>
    public IRFDataModel DataObject
    {
        get
        {
            if (Cell != null)
            {
                _dataObject = Cell.DataContext as IRFDataModel;
            }

            return _dataObject;
        }

        private set
        {
            _dataObject = value;
        }
    }

    public ReportColumn Column
    {
        get
        {
            if (Cell != null)
            {
                // A cell whose column is not a ReportColumn gives null here.
                _column = Cell.Column as ReportColumn;
            }

            return _column;
        }

        private set
        {
            _column = value;
        }
    }
}

public class ReportGroupHeaderDrilldownEventArgs : ReportDrilldownEventArgs
{
    public ReportGroupHeaderDrilldownEventArgs(CollectionViewGroup group, object sender)
        : base(DrilldownType.GroupHeader)
    {
        Group = group;
        Sender = sender;
    }

    public object GroupByItem
    {
        get
        {
            // GroupByItem is the group's Name, the value the rows were grouped by, and it is null
            // when no group was given.
            return Group != null ? Group.Name : null;
        }
    }

    public CollectionViewGroup Group { get; private set; }

    public object Sender { get; private set; }
}

public class ReportGroupFooterDrilldownEventArgs : ReportDrilldownEventArgs
{
    /// <summary>
    /// This typed overload first runs the object overload, which sets Group and Sender, and then
    /// also keeps the TextBlockEx.
    /// </summary>
    public ReportGroupFooterDrilldownEventArgs(CollectionViewGroup group, TextBlockEx sender)
        : this(group, (object)sender)
    {
        TextBlockExObject = sender;
    }

    public ReportGroupFooterDrilldownEventArgs(CollectionViewGroup group, object sender)
        : base(DrilldownType.GroupFooter)
    {
        Group = group;
        Sender = sender;
    }

    public object GroupByItem
    {
        get
        {
            return Group != null ? Group.Name : null;
        }
    }

    public CollectionViewGroup Group { get; private set; }

    public object Sender { get; private set; }

    public TextBlockEx TextBlockExObject { get; private set; }
}
