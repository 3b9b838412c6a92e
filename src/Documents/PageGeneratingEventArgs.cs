/*
 * Passes one page's body panel, header and footer grids, page index and page object to
 * PageGenerating handlers. HasMorePages is the handler's answer: PageGenerator.Generate keeps
 * adding pages while a handler sets it to true.
 */
using System;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class PageGeneratingEventArgs : EventArgs
    {
        public PageGeneratingEventArgs(StackPanel pagePanel, Grid headerContainer, Grid footerContainer, int pageIndex, bool hasMorePages)
        {
            HeaderContainer = headerContainer;
            FooterContainer = footerContainer;
            PagePanel = pagePanel;
            PageIndex = pageIndex;
            HasMorePages = hasMorePages;
        }

        public bool HasMorePages { get; set; }

        public ReportPrintPreviewPage Page { get; set; }

        public Grid HeaderContainer { get; private set; }

        public Grid FooterContainer { get; private set; }

        public StackPanel PagePanel { get; private set; }

        public int PageIndex { get; private set; }
    }
}
