// Stand-in for the host's view serializer (VALNEVIK.Huxley.RF.Core.Presentation.Serialization).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Serialization
{
    /// <summary>
    /// Saves a report view, with its data view model's report parameters, to XML and loads it back
    /// (custom reports); also clones the header and footer areas for printing.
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

        /// <summary>
        /// The View element: the data view model's report parameters (DataParameters), copied to a
        /// plain dictionary (the collection cannot be read back) in binary form, lists made by LINQ
        /// (not serializable) as arrays; and the view definition (ViewDef).
        /// </summary>
        protected virtual XElement SerializeView(RFViewBase view)
        {
            var parameters = ((IReportDataViewModel)view.DataViewModel).DataParameters.ToDictionary(p => p.Key, p => p.Value is IEnumerable<int> && !p.Value.GetType().IsSerializable ? ((IEnumerable<int>)p.Value).ToArray() : p.Value);
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, parameters);
                return new XElement("View", new XElement("DataParameters", Convert.ToBase64String(stream.ToArray())), new XElement("ViewDef"));
            }
        }

        protected virtual XElement SerializeBody(RFViewBase view)
        {
            return new XElement("Body");
        }

        protected virtual void LoadViewDef(RFViewBase view, XElement viewDefNode)
        {
        }

        /// <summary>Writes the view as XML: its report parameters (DataParameters), its definition (ViewDef) and its body.</summary>
        public virtual void SaveView(RFViewBase view, Stream stream)
        {
            var viewElement = SerializeView(view) ?? new XElement("View");
            viewElement.Add(SerializeBody(view));
            viewElement.Save(stream);
        }

        /// <summary>
        /// Reads back what SaveView wrote: the report parameters, merged into the data view model's
        /// (its RunWithNoData is kept), then the view definition, then the body.
        /// </summary>
        public virtual void LoadView(RFViewBase view, Stream stream)
        {
            var viewElement = XElement.Load(stream);
            if (viewElement.Element("DataParameters") != null)
            {
                using (var parametersStream = new MemoryStream(Convert.FromBase64String(viewElement.Element("DataParameters").Value)))
                {
                    foreach (var pair in (Dictionary<string, object>)new BinaryFormatter { Binder = new ParametersBinder() }.Deserialize(parametersStream))
                    {
                        ((IReportDataViewModel)view.DataViewModel).DataParameters[pair.Key] = pair.Value;
                    }
                }
            }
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

        /// <summary>
        /// Binds only what report parameters hold: the program's types, enums, plain values, arrays
        /// and the standard collections; a saved report holding any other type is refused.
        /// </summary>
        private sealed class ParametersBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsParameterType(type))
                {
                    throw new SerializationException("A saved report cannot hold the type " + typeName + ".");
                }
                return type;
            }

            private static bool IsParameterType(Type type)
            {
                if (type.IsArray)
                {
                    return IsParameterType(type.GetElementType());
                }
                if (type.IsGenericType && !type.GetGenericArguments().All(IsParameterType))
                {
                    return false;
                }
                string ns = type.Namespace ?? string.Empty;
                return ns.StartsWith("VALNEVIK.Huxley.", StringComparison.Ordinal) || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    || ns == "System.Collections" || ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel";
            }
        }
    }
}
