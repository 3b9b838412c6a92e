/*
 * Produces report pages for print preview by handing pagination to
 * ReportDataPrintPreviewGenerator, then gives each page its own header and footer cloned from the
 * view with page numbers filled in. CreatePages also copies the view's P13 footnote onto every
 * page when AutoShowP13Footnote is set. RenderHeader and RenderFooter read Pages, so they only do
 * work once pages exist; the body needs no separate step because the pages arrive with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using System.Xml.Linq;


namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPrintPreviewGenerator : RFPrintPreviewGenerator
    {
        public ReportPrintPreviewGenerator(VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView reportView) : base(reportView)
        {
            ReportView = reportView;
        }

        private ReportView ReportView { get; set; }

        protected override IEnumerable<RFPrintPage> CreatePages()
        {
            var dataPages = new ReportDataPrintPreviewGenerator(ReportView);
            dataPages.ProcessData();
            var printPages = dataPages.PrintPages;

            // Without AutoShowP13Footnote, pages keep whatever P13Footnote they already have.
            if (ReportView.AutoShowP13Footnote)
            {
                foreach (var page in printPages)
                {
                    page.P13Footnote = ReportView.P13Footnote;
                }
            }

            return printPages;
        }

        protected override void RenderHeader()
        {
            // Numbering is 1-based with the total from Pages.Count(); with 3 pages the numbers
            // read 1 of 3, 2 of 3, 3 of 3. Every page must be a ReportPrintPage because of the
            // foreach cast.
            if (Pages == null || Pages.Count() <= 0) return; // no pages no need for looping

            // Set the page numbers for each page
            int totalpages = Pages.Count();
            int i = 1;
            foreach (ReportPrintPage page in Pages)
            {
                XElement xRef = null;
                // A fresh clone per page is needed because one WPF element cannot sit on several
                // pages; only RFPageNumber controls that are direct children of the cloned Grid
                // get numbered.
                Grid headerContainer = RFViewSerializer.CloneHeaderContainer(ReportView, ref xRef);
                IEnumerable<RFPageNumber> list = headerContainer.Children.OfType<RFPageNumber>();
                if (list.Count() > 0)
                {
                    foreach (RFPageNumber pNumber in list)
                    {
                        pNumber.CurrentPage = i;
                        pNumber.TotalPages = totalpages;
                    }
                }
                page.HeaderVisual = headerContainer;
                i++;
            }
        }

        protected override void RenderFooter()
        {
            // Same numbering as RenderHeader, applied to a fresh footer clone per page; a null or
            // empty Pages does nothing.
            if (Pages != null && Pages.Count() > 0)
            {
                // Set the page numbers for each page
                int totalpages = Pages.Count();
                int i = 1;
                foreach (ReportPrintPage page in Pages)
                {
                    XElement xRef = null;
                    Grid footerContainer = RFViewSerializer.CloneFooterContainer(ReportView, ref xRef);

                    IEnumerable<RFPageNumber> list = footerContainer.Children.OfType<RFPageNumber>();
                    if (list.Count() > 0)
                    {
                        foreach (RFPageNumber pNumber in list)
                        {
                            pNumber.CurrentPage = i;
                            pNumber.TotalPages = totalpages;
                        }
                    }

                    page.FooterVisual = footerContainer;
                    i++;
                }
            }
        }

        protected override void RenderBody()
        {
            /* 
             * Not required: report body is created in CreatePages
             * and is added to the page.            
             */
        }
    }
}
