using System.Windows;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// One entry of the paged report: a data row, a group header or footer, or a page break. The
    /// preview places each entry's Container on the pages in order.
    /// </summary>
    public abstract class PageItem
    {
        /// <summary>
        /// The element placed on the page; null for a page break.
        /// </summary>
        public abstract FrameworkElement Container { get; }
    }

    /// <summary>
    /// Starts a new page.
    /// </summary>
    public class PageBreakItem : PageItem
    {
        public override FrameworkElement Container
        {
            get { return null; }
        }
    }

    /// <summary>
    /// A data row: the data model and the element built for it from the row template.
    /// </summary>
    public class PageDataItem : PageItem
    {
        public object DataItem { get; set; }

        public FrameworkElement DataContainer { get; set; }

        /// <summary>
        /// The group the row belongs to, and its group level; null and 0 for ungrouped rows.
        /// </summary>
        public CollectionViewGroup ParentGroup { get; set; }

        public int GroupIndex { get; set; }

        public bool IsFirstInGroup { get; set; }

        public override FrameworkElement Container
        {
            get { return DataContainer; }
        }
    }

    /// <summary>
    /// A group header line.
    /// </summary>
    public class PageGroupHeaderItem : PageItem
    {
        public FrameworkElement HeaderContainer { get; set; }

        public int ReportGroupIndex { get; set; }

        public string GroupByPropertyName { get; set; }

        public bool HasControlTemplate { get; set; }

        public override FrameworkElement Container
        {
            get { return HeaderContainer; }
        }
    }

    /// <summary>
    /// A group footer line.
    /// </summary>
    public class PageGroupFooterItem : PageItem
    {
        public FrameworkElement FooterContainer { get; set; }

        public int ReportGroupIndex { get; set; }

        public string GroupByPropertyName { get; set; }

        public bool HasControlTemplate { get; set; }

        public override FrameworkElement Container
        {
            get { return FooterContainer; }
        }
    }
}
