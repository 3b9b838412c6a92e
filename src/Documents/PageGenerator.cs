/*
 * Fills a FixedDocument page by page, raising PageGenerating once per page until a handler leaves
 * HasMorePages false. Each page is a PageContent wrapping a FixedPage whose only child is a
 * ReportPrintPreviewPage sized from the page size info. The Current* properties always read the
 * last page in the document and create the first page when the document is empty. Generate
 * therefore creates each new page before it builds that page's event arguments.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class PageGenerator
    {
        public PageGenerator(ReportPageSizeInfo pageSizeInfo, FixedDocument document, ScaleData scale)
        {
            RptPageSizeInfo = pageSizeInfo;
            Document = document;
            Scale = scale;
        }

        public FixedDocument Document { get; private set; }

        private ScaleData Scale { get; set; }

        private void CreatePage()
        {
            // Both the PageContent and the preview page take their size from the same
            // ReportPageSizeInfo, so every page in the document has the same size.
            var newPage = new PageContent { Width = RptPageSizeInfo.PageSize.Width, Height = RptPageSizeInfo.PageSize.Height };
            var fixedPage = new FixedPage();
            var previewPage = new ReportPrintPreviewPage(RptPageSizeInfo);

            fixedPage.Children.Add(previewPage);
            ((IAddChild)newPage).AddChild(fixedPage);
            Document.Pages.Add(newPage);
        }

        private ReportPageSizeInfo RptPageSizeInfo { get; set; }

        /// <summary>
        /// Reading this on an empty document adds a page as a side effect. It returns null if the
        /// last page's first child is not a ReportPrintPreviewPage.
        /// </summary>
        private ReportPrintPreviewPage CurrentPage
        {
            get
            {
                if(Document.Pages.Count == 0)
                {
                    CreatePage();
                }

                if(Document.Pages.Count > 0)
                {
                    var page = Document.Pages.LastOrDefault();
                    if(page != null)
                    {
                        return page.Child.Children[0] as ReportPrintPreviewPage;
                    }
                }

                return null;
                
            }
        }

        /// <summary>
        /// This and the header and footer getters each read CurrentPage again, so they always refer
        /// to the document's last page at the time of the call.
        /// </summary>
        private StackPanel CurrentPagePanel
        {
            get
            {
                if(CurrentPage != null)
                {
                    return CurrentPage.BodyVisual as StackPanel;
                }
                return null;
            }
        }

        private Grid CurrentPageHeader
        {
            get
            {
                if(CurrentPage != null)
                {
                    return CurrentPage.HeaderVisual as Grid;
                }
                return null;
            }
        }

        private Grid CurrentPageFooter
        {
            get
            {
                if(CurrentPage != null)
                {
                    return CurrentPage.FooterVisual as Grid;
                }
                return null;
            }
        }

        public event PageGeneratingHandler PageGenerating;

        /// <summary>
        /// The first args have HasMorePages true only to enter the loop. Each pass builds args with
        /// false, so a handler must set it to true to get another page. For example, a handler that
        /// answers true, true, false produces three pages with indexes 0, 1 and 2. If the document
        /// already had pages, page 0 is its last existing page.
        /// </summary>
        public void Generate()
        {
            var pageIndex = 0;
            var args = new PageGeneratingEventArgs(CurrentPagePanel, CurrentPageHeader, CurrentPageFooter, pageIndex, true) { Page = CurrentPage };
            
            while(args.HasMorePages)
            {
                if (pageIndex > 0)
                {
                    CreatePage();

                    //this args is only so we can get hasmorepages back for the current page
                    args = new PageGeneratingEventArgs(CurrentPagePanel, CurrentPageHeader, CurrentPageFooter, pageIndex, false) { Page = CurrentPage };
                }
                else
                {
                    args = new PageGeneratingEventArgs(CurrentPagePanel, CurrentPageHeader, CurrentPageFooter, pageIndex, false) { Page = CurrentPage };
                }

                // With no subscriber, the false set on the args ends the loop after one pass, and
                // the document keeps just the first page.
                if (PageGenerating != null)
                {
                    PageGenerating(this, args);
                    pageIndex++;
                }
            }
        }
    }
}
