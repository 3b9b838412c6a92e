/*
 * A DocumentPage subclass that only passes its visual, and optionally the page size, bleed box and
 * content box, to the base class; the paginator's GetPage returns it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportDocumentPage : DocumentPage
    {
        public ReportDocumentPage(Visual visual) : base(visual)
        {
        }

        public ReportDocumentPage(Visual visual, Size pageSize, Rect bleedBox, Rect contentBox)
            : base(visual, pageSize, bleedBox, contentBox)
        {
        }
    }
}
