// Stand-in for the host's report printing documents (VALNEVIK.Huxley.RF.Core.Presentation.Documents).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Documents
{
    /// <summary>Page size, margins and header/footer heights of a printed report page.</summary>
    public class RFPageSizeInfo
    {
        public virtual Size PageSize { get; set; }

        public virtual Thickness PageMargin { get; set; }

        public virtual double HeaderHeight { get; set; }

        public virtual double FooterHeight { get; set; }

        /// <summary>The page size less the page margins.</summary>
        public Size ContentArea
        {
            get
            {
                return new Size(
                    Math.Max(0, PageSize.Width - PageMargin.Left - PageMargin.Right),
                    Math.Max(0, PageSize.Height - PageMargin.Top - PageMargin.Bottom));
            }
        }

        /// <summary>The content height less the header and footer.</summary>
        public double BodyHeight
        {
            get { return Math.Max(0, ContentArea.Height - HeaderHeight - FooterHeight); }
        }
    }

    /// <summary>
    /// One printed page of a report: header, body and footer visuals, placed top to bottom within
    /// the page margins. A plain control, so that a Canvas or a FixedPage can hold it.
    /// </summary>
    public class RFPrintPage : UserControl
    {
        private readonly DockPanel _layout = new DockPanel();

        public RFPrintPage(RFPageSizeInfo pageSizeInfo)
        {
            Width = pageSizeInfo.PageSize.Width;
            Height = pageSizeInfo.PageSize.Height;
            Padding = pageSizeInfo.PageMargin;
            Content = _layout;
            Loaded += OnPrintPageLoaded;
        }

        public Panel HeaderVisual { get; set; }

        public Panel BodyVisual { get; set; }

        public Panel FooterVisual { get; set; }

        public int PageIndex { get; set; }

        /// <summary>The footnote shown when the page holds period-13 data.</summary>
        public IRFControl P13Footnote { get; set; }

        public bool ToHandleP13Footnote
        {
            get { return P13Footnote != null; }
        }

        /// <summary>True once period-13 data was found on the page.</summary>
        public bool IsP13FlagOn { get; set; }

        protected virtual void OnPrintPageLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>Places the header and footer at the top and bottom of the page and the body between them.</summary>
        public virtual void RenderPrintPage()
        {
            _layout.Children.Clear();
            if (HeaderVisual != null)
            {
                DockPanel.SetDock(HeaderVisual, Dock.Top);
                _layout.Children.Add(HeaderVisual);
            }
            if (FooterVisual != null)
            {
                DockPanel.SetDock(FooterVisual, Dock.Bottom);
                _layout.Children.Add(FooterVisual);
            }
            if (BodyVisual != null)
            {
                _layout.Children.Add(BodyVisual);
            }
        }
    }

    /// <summary>Builds the printed pages of a report view.</summary>
    public abstract class RFPrintPreviewGenerator
    {
        protected RFPrintPreviewGenerator(RFViewBase reportView)
        {
            View = reportView;
        }

        public RFViewBase View { get; private set; }

        /// <summary>Pages made by the last GetDocument call.</summary>
        public IEnumerable<RFPrintPage> Pages { get; private set; }

        /// <summary>Creates and renders the pages at the view's page size.</summary>
        public FixedDocument GetDocument()
        {
            return GetDocument(View != null ? View.PageSize : Size.Empty);
        }

        /// <summary>Creates and renders the pages at the given page size, each on a fixed page of the document.</summary>
        public FixedDocument GetDocument(Size pageSize)
        {
            Pages = CreatePages();
            RenderHeader();
            RenderBody();
            RenderFooter();

            var document = new FixedDocument();
            if (!pageSize.IsEmpty)
            {
                document.DocumentPaginator.PageSize = pageSize;
            }
            foreach (var page in Pages)
            {
                var fixedPage = new FixedPage { Width = page.Width, Height = page.Height };
                fixedPage.Children.Add(page);
                var content = new PageContent { Width = page.Width, Height = page.Height };
                ((IAddChild)content).AddChild(fixedPage);
                document.Pages.Add(content);
            }
            return document;
        }

        protected abstract IEnumerable<RFPrintPage> CreatePages();

        protected abstract void RenderHeader();

        protected abstract void RenderFooter();

        protected abstract void RenderBody();
    }

    /// <summary>Document source of a printed report.</summary>
    public class RFDocumentPaginatorSource : IDocumentPaginatorSource
    {
        public RFDocumentPaginatorSource(RFViewBase report)
        {
        }

        public virtual DocumentPaginator DocumentPaginator
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Paginates a report view: header, body and footer flow documents plus the watermark; it
    /// holds no pages of its own.
    /// </summary>
    public class RFDocumentPaginator : DocumentPaginator
    {
        private readonly RFDocumentPaginatorSource _source;

        public RFDocumentPaginator(RFDocumentPaginatorSource source, RFViewBase report)
        {
            _source = source;
            RFDocument = report;
        }

        public RFViewBase RFDocument { get; private set; }

        public int TotalPages { get; protected set; }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get { return 0; }
        }

        public override Size PageSize { get; set; }

        public override IDocumentPaginatorSource Source
        {
            get { return _source; }
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            return DocumentPage.Missing;
        }

        protected virtual void CreateDocumentHeader(FlowDocument page)
        {
        }

        protected virtual void CreateDocumentFooter(FlowDocument page, int pageNum)
        {
        }

        protected virtual void CreateDocumentBody(FlowDocument printableDoc)
        {
        }

        protected virtual void CreateWatermark(DrawingContext dtx)
        {
        }
    }
}
