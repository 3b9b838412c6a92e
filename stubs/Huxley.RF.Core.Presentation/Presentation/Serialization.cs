// Stand-in for the host's view serializer (VALNEVIK.Huxley.RF.Core.Presentation.Serialization).
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Serialization
{
    /// <summary>
    /// Saves a report view to XML and loads it back (custom reports); also clones the header and
    /// footer areas for printing.
    /// </summary>
    public class RFViewSerializer
    {
        protected RFViewSerializer(IRFWorkspaceViewModel workspaceViewModel)
        {
        }

        protected RFViewSerializer(IReportViewModel reportViewModel)
        {
        }

        /// <summary>
        /// Copies the header area for a printed page; its XAML is kept in headerElement, so later
        /// pages are copied from it.
        /// </summary>
        public static Grid CloneHeaderContainer(RFViewBase view, ref XElement headerElement)
        {
            return CloneContainer(view.ViewParts.Header, ref headerElement);
        }

        /// <summary>Copies the footer area for a printed page, as CloneHeaderContainer does the header.</summary>
        public static Grid CloneFooterContainer(RFViewBase view, ref XElement footerElement)
        {
            return CloneContainer(view.ViewParts.Footer, ref footerElement);
        }

        private static Grid CloneContainer(Grid container, ref XElement element)
        {
            element = element ?? XElement.Parse(XamlWriter.Save(container));
            return (Grid)XamlReader.Parse(element.ToString());
        }

        protected virtual XElement SerializeView(RFViewBase view)
        {
            return new XElement("View", new XElement("ViewDef"));
        }

        protected virtual XElement SerializeBody(RFViewBase view)
        {
            return new XElement("Body");
        }

        protected virtual void LoadViewDef(RFViewBase view, XElement viewDefNode)
        {
        }

        /// <summary>Writes the view as XML: its definition (ViewDef) and its body.</summary>
        public virtual void SaveView(RFViewBase view, Stream stream)
        {
            var viewElement = SerializeView(view) ?? new XElement("View");
            viewElement.Add(SerializeBody(view));
            viewElement.Save(stream);
        }

        /// <summary>Reads back what SaveView wrote: the view definition, then the body.</summary>
        public virtual void LoadView(RFViewBase view, Stream stream)
        {
            var viewElement = XElement.Load(stream);
            if (viewElement.Element("ViewDef") != null)
            {
                LoadViewDef(view, viewElement.Element("ViewDef"));
            }
            if (viewElement.Element("Body") != null)
            {
                LoadBodyItems(view, viewElement.Element("Body"));
            }
        }

        protected virtual void LoadBodyItems(RFViewBase view, XElement bodyContainerElement)
        {
        }
    }
}
