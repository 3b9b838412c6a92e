/*
 * A print preview generator bound to a ReportView: the constructor passes the view to the base
 * class and also keeps it in a private ReportView property. It overrides page creation and the
 * header, footer and body rendering steps of the base generator.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using VALNEVIK.Huxley.RF.Reports.Views.Base;


namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPreviewGenerator : RFPrintPreviewGenerator
    {
        public ReportPreviewGenerator(VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView reportView) : base(reportView)
        {
            ReportView = reportView;
        }

        private ReportView ReportView { get; set; }

        protected override IEnumerable<RFPrintPage> CreatePages()
        {
            return null;
        }

        protected override void RenderHeader()
        {
        }

        protected override void RenderFooter()
        {
        }

        protected override void RenderBody()
        {
        }
    }
}
