/*
 * Describes report page geometry as ContainerSizeInfo snapshots for the page, header, data grid,
 * column headers and footer. The overrides map the base class's page size, margin and header and
 * footer heights onto the Page, PageHeader and PageFooter entries. ContainerSizeInfo copies
 * margin, border, padding and sizes from a control, a framework element or a report view when it
 * is constructed.
 */
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPageSizeInfo : RFPageSizeInfo
    {
        public const double ColumnHeadersMarginBottom = 10;

        public ContainerSizeInfo Page { get; set; }
        public ContainerSizeInfo PageHeader { get; set; }
        public ContainerSizeInfo DataGrid { get; set; }
        public ContainerSizeInfo ColumnsHeader { get; set; } 
        public ContainerSizeInfo PageFooter { get; set; }
        public Brush PageBackground { get; set; }
        public RFWatermark Watermark { get; set; }

        /// <summary>
        /// Page must be assigned before PageSize or PageMargin is used, because both read and write
        /// through it.
        /// </summary>
        public override Size PageSize
        {
            get => Page.Size;
            set => Page.Size = value;
        }

        public override Thickness PageMargin
        {
            get => Page.Margin;
            set => Page.Margin = value;
        }

        public override double HeaderHeight
        {
            get => PageHeader.Size.Height;
            // This works because Size is a public field of ContainerSizeInfo, so its Height is set
            // in place. Through a property, this assignment would not compile.
            set => PageHeader.Size.Height = value;
        }

        public override double FooterHeight
        {
            get => PageFooter.Size.Height;
            set => PageFooter.Size.Height = value;
        }
    }

    /// <summary>
    /// Mutable holder of layout values copied when it is constructed; later changes to the source
    /// element do not reach it.
    /// </summary>
    public class ContainerSizeInfo
    {
        public Thickness Margin;
        public Thickness Border;
        public Thickness Padding;

        public Size Size;
        public Size DesiredSize;

        /// <summary>
        /// Runs the FrameworkElement constructor first, then adds border and padding, which only
        /// Control exposes.
        /// </summary>
        public ContainerSizeInfo(Control uiObject)
            : this((FrameworkElement)uiObject)
        {
            Border = uiObject.BorderThickness;
            Padding = uiObject.Padding;
        }

        public ContainerSizeInfo(FrameworkElement uiObject)
        {
            Margin = uiObject.Margin;
            // ActualWidth and ActualHeight are the rendered size, so they are zero for an element
            // that has not been laid out yet.
            Size = new Size(uiObject.ActualWidth, uiObject.ActualHeight);
            DesiredSize = uiObject.DesiredSize;
        }

        /// <summary>
        /// Only margin and size come from the report; Border, Padding and DesiredSize keep their
        /// default values.
        /// </summary>
        public ContainerSizeInfo(ReportView report)
        {
            Margin = report.PageMargin;
            Size = report.PageSize;
        }

    }
}
