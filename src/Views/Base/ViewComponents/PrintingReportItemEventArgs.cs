using System;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Raised for each data item, group header and group footer placed on a print or preview page,
    /// so that the view can restyle or hide the item's container before it is measured.
    /// </summary>
    public class PrintingReportItemEventArgs : EventArgs
    {
        public PrintingReportItemEventArgs(object dataItem, ReportDataItemType reportDataItemType, FrameworkElement container)
        {
            ReportDataItem = dataItem;
            ReportDataItemType = reportDataItemType;
            Container = container;
        }

        /// <summary>
        /// The data model of a data item, or the data context of a group header or footer.
        /// </summary>
        public object ReportDataItem { get; private set; }

        public ReportDataItemType ReportDataItemType { get; private set; }

        public FrameworkElement Container { get; private set; }
    }

    /// <summary>
    /// Kind of item in <see cref="PrintingReportItemEventArgs"/>. The print preview raises
    /// DataItem, HeaderItem and FooterItem; the other names are the names the views use for a data
    /// row or a group header and share their value.
    /// </summary>
    public enum ReportDataItemType
    {
        DataItem = 0,
        HeaderItem = 1,
        FooterItem = 2,

        Data = DataItem,
        Detail = DataItem,
        Row = DataItem,
        ROW = DataItem,
        RecordOrSubTotal = DataItem,
        ReportDataListView = DataItem,
        SubTotal = DataItem,
        TemplateRow = DataItem,

        ReportGroupHeader = HeaderItem,
    }
}
