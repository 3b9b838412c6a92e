/*
 * Saves and restores report views on top of the base view serializer. On save, SerializeView adds
 * row shading, report type and Excel template name to the base's ViewDef element, and
 * SerializeBody appends a ReportTableDef element built by GetTableDefinition. That element holds
 * the table's size, the columns as XAML text, and the filter, sort and data view settings. On
 * load, LoadViewDef and LoadBodyItems read the same elements back, and LoadView calls
 * SetBaseFields after the base load. Filter and data view settings travel as base64
 * BinaryFormatter payloads read back through ReportSettingsBinder, while column XAML is read
 * through ColumnsXamlReader, which refuses object types outside an allowed set.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Serialization
{
    /// <summary>
    /// Each override lets the base class do its part first and then writes or reads the
    /// report-specific elements.
    /// </summary>
    public class ReportSerializer : VALNEVIK.Huxley.RF.Core.Presentation.Serialization.RFViewSerializer
    {
        /// <summary>
        /// Either a workspace or a single report view model is handed to the base serializer; this
        /// class keeps no fields of its own.
        /// </summary>
        public ReportSerializer(IReportWorkspaceViewModel workspaceVM) : base(workspaceVM) { }
        public ReportSerializer(IReportViewModel reportViewModel) : base(reportViewModel) { }

        protected override System.Xml.Linq.XElement SerializeBody(global::VALNEVIK.Huxley.RF.Core.Presentation.Views.RFViewBase view)
        {
            // The table definition becomes a child of the body the base wrote, which is where
            // LoadBodyItems looks for ReportTableDef.
            XElement xView = base.SerializeBody(view);

            XElement xTableDef = GetTableDefinition(view as Views.Base.ReportView);
            xView.Add(xTableDef);
            SerialiseReportFilters(view as Views.Base.ReportView);

            return xView;
        }

        protected override System.Xml.Linq.XElement SerializeView(global::VALNEVIK.Huxley.RF.Core.Presentation.Views.RFViewBase view)
        {
            XElement vElement = null;
            VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView rView = view as Views.Base.ReportView;

            // For a view that is not a ReportView, base.SerializeView is never called and null is
            // returned.
            if (rView != null)
            {
                ((IReportDataViewModel)rView.DataViewModel).GetDataParameters();
                vElement = base.SerializeView(view);
                // The report extras go inside the base's ViewDef element, so if the base wrote
                // none they are left out altogether.
                XElement e = vElement.Element("ViewDef");
                if (e != null)
                {
                    // Only the Alternate stripe style is saved as true and every other style as
                    // false. LoadViewDef acts only on true, so a saved false leaves the view's
                    // current style as it is.
                    bool value = false;
                    if (rView.RowsZebraStripeStyle == Views.Base.DataRowsZebraStripeStyle.Alternate)
                    {
                        value = true;
                    }
                    XElement rowShadingElement = new XElement("ReportShowRowShading", value);
                    e.Add(rowShadingElement);

                    //Print Preview Properties.
                    IReportWorkspaceViewModel workspaceVM = view.WorkspaceViewModel as IReportWorkspaceViewModel;
                    if (workspaceVM != null)
                    {
                        // The report type is written as its text form, which LoadViewDef parses
                        // with Enum.Parse into ReportTypes, so it must be a name or number of that
                        // enum.
                        XElement element = new XElement("ReportType", workspaceVM.ReportType);
                        e.Add(element);

                        // A null template name gives an empty element, which LoadViewDef reads
                        // back as an empty string rather than null.
                        XElement excelTemplateElement = new XElement("ExcelTemplateName", workspaceVM.ExcelTemplateFilename);
                        e.Add(excelTemplateElement);
                    }
                }
            }
            return vElement;
        }
        #region Table Definition

        /// <summary>
        /// Height and top margin go in as attributes; columns, filters, sorting and data view
        /// properties follow as child elements. LoadBodyItems finds each by name, so their order is
        /// not relied on when reading.
        /// </summary>
        private static XElement GetTableDefinition(VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView rView)
        {
            XElement tableElement = new XElement("ReportTableDef");
            // XAttribute formats doubles with XML rules that ignore the machine's culture, which
            // matches the InvariantCulture parse on load; for example a height of 250.5 is always
            // written as "250.5".
            XAttribute xHeight = new XAttribute("Height", rView.DataListContainer.Height);
            tableElement.Add(xHeight);
            // Only the top margin is kept, and on load the left, right and bottom margins are set
            // to 0.
            XAttribute xMargin = new XAttribute("MarginTop", rView.DataListContainer.Margin.Top);
            tableElement.Add(xMargin);
            // The column collection is written as XAML text and stored as the element's value, so
            // XML escaping keeps it as plain text inside the report file until ColumnsXamlReader
            // reads it.
            string colXaml = System.Windows.Markup.XamlWriter.Save(rView.Columns);
            XElement colDef = new XElement("ReportColumnsDef")
            {
                Value = colXaml
            };
            tableElement.Add(colDef);

            XElement filterPropsElement = SerialiseReportFilters(rView);
            tableElement.Add(filterPropsElement);

            XElement reportSortings = SerialiseReportDataSorting(rView);
            tableElement.Add(reportSortings);

            XElement dataViewPropsElement = SerialiseReportDataViewProperties(rView);
            tableElement.Add(dataViewPropsElement);

            return tableElement;
        }

        protected override void LoadViewDef(global::VALNEVIK.Huxley.RF.Core.Presentation.Views.RFViewBase view, XElement viewDefNode)
        {
            // The base reads its part of ViewDef first. Each report element below is optional, and
            // a missing one leaves the current value untouched.
            base.LoadViewDef(view, viewDefNode);
            VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView rView = view as Views.Base.ReportView;

            if (rView != null)
            {
                var rowShadingElement = viewDefNode.Element("ReportShowRowShading");
                {
                    // bool.Parse ignores case but throws on any other text, which stops the load.
                    if (rowShadingElement != null && bool.Parse(rowShadingElement.Value))
                    {
                        rView.RowsZebraStripeStyle = Views.Base.DataRowsZebraStripeStyle.Alternate;
                    }
                }

                //Print Preview Properties.
                IReportWorkspaceViewModel workspaceVM = view.WorkspaceViewModel as IReportWorkspaceViewModel;
                if (workspaceVM != null)
                {
                    var reportTypeElement = viewDefNode.Element("ReportType");
                    if (reportTypeElement != null)
                    {
                        // Enum.Parse throws if the text names no ReportTypes member.
                        workspaceVM.ReportType = Enum.Parse(typeof(VALNEVIK.Huxley.API.Enums.ReportTypes), reportTypeElement.Value);
                    }

                    var excelTemplateElement = viewDefNode.Element("ExcelTemplateName");
                    if (excelTemplateElement != null)
                    {
                        workspaceVM.ExcelTemplateFilename = excelTemplateElement.Value;
                    }
                }
            }
        }

        public override void LoadView(global::VALNEVIK.Huxley.RF.Core.Presentation.Views.RFViewBase view, Stream stream)
        {
            base.LoadView(view, stream);
            VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView rView = view as Views.Base.ReportView;

            // Added to ensure consistency when adding columns.
            if (rView != null)
            {
                rView.SetBaseFields();
            }
        }

        protected override void LoadBodyItems(global::VALNEVIK.Huxley.RF.Core.Presentation.Views.RFViewBase view, XElement bodyContainerElement)
        {
            // The table is restored only after the base has loaded the body items. A non-report
            // view or a body without ReportTableDef returns early, leaving the current columns,
            // filters and sorting in place.
            base.LoadBodyItems(view, bodyContainerElement);
            VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView rView = view as Views.Base.ReportView;

            if (rView == null)
            {
                return;
            }

            XElement xTableDef = bodyContainerElement.Element("ReportTableDef");
            if (xTableDef == null)
            {
                return;
            }

            XAttribute xMarginTop = xTableDef.Attribute("MarginTop");
            if (xMarginTop != null)
            {
                // Only the saved top margin is applied; for example "12" gives Thickness(0, 12, 0,
                // 0), even if the container had a left margin before.
                rView.DataListContainer.Margin = new System.Windows.Thickness(0, double.Parse(xMarginTop.Value, CultureInfo.InvariantCulture), 0, 0);
            }

            XAttribute xHeight = xTableDef.Attribute("Height");
            if (xHeight != null)
            {
                rView.DataListContainer.Height = double.Parse(xHeight.Value, CultureInfo.InvariantCulture);
            }

            XElement xColDef = xTableDef.Element("ReportColumnsDef");
            if (xColDef != null)
            {
                // XamlReader.Load pulls nodes one at a time from ColumnsXamlReader, so a refused
                // node throws before it is passed on to be built; the parse exception is not
                // caught here.
                object obj = System.Windows.Markup.XamlReader.Load(new ColumnsXamlReader(xColDef.Value));
                // Columns are cleared before the result is checked, so XAML that loads to anything
                // other than a ReportColumnCollection leaves the view with no columns.
                rView.Columns.Clear();
                if (obj != null && obj is ReportColumnCollection)
                {
                    foreach (ReportColumn c in obj as ReportColumnCollection)
                    {
                        if (c.Binding != null)
                        {
                            // A column whose binding has no BindingPathName loses that binding, so
                            // only bindings that name a path survive the reload.
                            if (string.IsNullOrEmpty(c.BindingPathName))
                            {
                                c.Binding = null;
                            }
                        }
                        c.ResetColumnStyles();
                        rView.Columns.Add(c);
                    }
                }
            }

            //Set Filtering and Sorting
            VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel reportDVM = rView.DataViewModel as IReportDataViewModel;
            if (reportDVM != null)
            {
                XElement reportFilterElements = xTableDef.Element("ReportFilters");
                if (reportFilterElements != null)
                {
                    // An empty ReportFilters element gives null, and SetReportFilterProperties
                    // then changes nothing.
                    IReportFilterProperties filterProps = DeserialiseReportFilters(reportFilterElements);
                    SetReportFilterProperties(filterProps, reportDVM);
                }

                XElement sortings = xTableDef.Element("ReportSorting");
                if (sortings != null)
                {
                    //Clear default sortings
                    reportDVM.DataCollectionView.SortDescriptions.Clear();
                    // Items are added in file order, so the first item becomes the primary sort. A
                    // missing PropertyName leaves it null in the default struct; for example
                    // PropertyName="Name" with no Direction gives Name ascending.
                    foreach (XElement e in sortings.Elements("ReportSortItem"))
                    {
                        SortDescription sd = new SortDescription();
                        XAttribute xaProp = e.Attribute("PropertyName");
                        XAttribute xaDir = e.Attribute("Direction");

                        if (xaProp != null && !string.IsNullOrEmpty(xaProp.Value))
                        {
                            sd.PropertyName = xaProp.Value;
                        }

                        if (xaDir != null && !string.IsNullOrEmpty(xaDir.Value))
                        {
                            // The text is the enum name written by SerialiseReportDataSorting,
                            // such as "Descending"; any other text makes Enum.Parse throw.
                            sd.Direction = (ListSortDirection)Enum.Parse(typeof(ListSortDirection), xaDir.Value);
                        }
                        else
                        {
                            sd.Direction = ListSortDirection.Ascending;
                        }

                        reportDVM.DataCollectionView.SortDescriptions.Add(sd);
                    }
                }

                XElement dataViewPropsElement = xTableDef.Element("ReportDataViewProperties");
                if (dataViewPropsElement != null)
                {
                    IReportDataViewProperties dataViewProps = DeserialiseReportDataViewProperties(dataViewPropsElement);
                    SetReportDataViewProperties(dataViewProps, reportDVM);
                }

                // Both calls run only after the columns, filters, sorts and data view properties
                // are all in place, so the table is built and filtered with the loaded settings.
                // They are skipped when the data view model is not an IReportDataViewModel.
                rView.InitialiseReportTable(false);
                reportDVM.FilterReport();
            }
        }

        /// <summary>
        /// Writes one ReportSortItem per sort description, in collection order. A
        /// SerializationException is logged, and the container is returned with the items written
        /// so far.
        /// </summary>
        private static XElement SerialiseReportDataSorting(Views.Base.ReportView view)
        {
            XElement sortingContainer = new XElement("ReportSorting");
            try
            {
                VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel reportVM = view.DataViewModel as VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel;
                if (reportVM != null)
                {
                    var sorts = reportVM.DataCollectionView.SortDescriptions;
                    if (sorts != null)
                    {
                        foreach (SortDescription s in sorts)
                        {
                            XElement element = new XElement("ReportSortItem");
                            XAttribute xaProp = new XAttribute("PropertyName", s.PropertyName);
                            // XAttribute stores the enum by its name, for example
                            // ListSortDirection.Descending becomes "Descending".
                            XAttribute xaDir = new XAttribute("Direction", s.Direction);
                            element.Add(xaProp);
                            element.Add(xaDir);
                            sortingContainer.Add(element);
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                VALNEVIK.Huxley.RF.Core.Presentation.Utils.RFLogger.LogError(ex);
            }
            return sortingContainer;
        }

        /// <summary>
        /// With no report data view model or no filter properties, the element is returned empty;
        /// otherwise its text is the base64 of the BinaryFormatter bytes.
        /// </summary>
        private static XElement SerialiseReportFilters(Views.Base.ReportView view)
        {
            XElement serElement = new XElement("ReportFilters");

            VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel reportVM = view.DataViewModel as VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel;
            if (reportVM != null)
            {
                VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportFilterProperties filterProp = reportVM.ReportFilterProperties;
                if (filterProp != null)
                {
                    System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
                    {
                        formatter.Serialize(mStream, filterProp);
                        // Base64 keeps the binary payload as plain text inside the XML.
                        string str = Convert.ToBase64String(mStream.ToArray());
                        serElement.Value = str;
                    }
                }
            }
            return serElement;
        }

        /// <summary>
        /// A missing or empty element gives null. Otherwise the text is decoded and deserialised
        /// through ReportSettingsBinder; bad base64 throws FormatException and a refused type
        /// throws SerializationException, and neither is caught here. A payload of another type
        /// comes back as null through the as cast.
        /// </summary>
        private static IReportFilterProperties DeserialiseReportFilters(XElement filterPropsNode)
        {
            IReportFilterProperties returnProp;
            if (filterPropsNode != null && !string.IsNullOrEmpty(filterPropsNode.Value))
            {
                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream(Convert.FromBase64String(filterPropsNode.Value)))
                {
                    memStream.Position = 0;

                    System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ReportSettingsBinder() };
                    returnProp = formatter.Deserialize(memStream) as IReportFilterProperties;
                }
            }
            else
            {
                return null;
            }
            return returnProp;
        }

        /// <summary>
        /// Copies the loaded values onto the view model's existing filter object instead of
        /// replacing it. The PropertyInfo comes from the loaded object's runtime type, so the
        /// target must be that type or derive from it, or the reflection calls throw.
        /// </summary>
        private static void SetReportFilterProperties(IReportFilterProperties filterProps, IReportDataViewModel reportDVM)
        {
            if (filterProps != null && reportDVM != null && reportDVM.ReportFilterProperties != null)
            {
                PropertyInfo[] pInfos = filterProps.GetType().GetProperties();
                foreach (var pi in pInfos)
                {
                    // FilterExpression is never copied from the file, so the target keeps its own.
                    if (pi.Name != ("FilterExpression"))
                    {
                        var val = pi.GetValue(filterProps, null);
                        // Null loaded values are skipped, so a value stored as null does not clear
                        // the current one.
                        if (val != null)
                        {
                            // A filter group is merged property by property into the group the
                            // target already holds, keeping that instance. If the target's group
                            // is null, nothing is copied for it.
                            if (val is IReportEnityFilterGroup)
                            {
                                var destVal = pi.GetValue(reportDVM.ReportFilterProperties, null);
                                PropertyInfo[] piEntityArr = ((IReportEnityFilterGroup)val).GetType().GetProperties();
                                foreach (PropertyInfo piDest in piEntityArr)
                                {
                                    var inVal = piDest.GetValue(val, null);
                                    if (inVal != null && destVal != null && piDest.CanWrite)
                                    {
                                        piDest.SetValue(destVal, inVal, null);
                                    }
                                }
                            }
                            else if (pi.CanWrite)
                            {
                                pi.SetValue(reportDVM.ReportFilterProperties, val, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SerialiseReportFilters for the data view properties, but a
        /// SerializationException is logged and an empty element is returned.
        /// </summary>
        private static XElement SerialiseReportDataViewProperties(Views.Base.ReportView view)
        {
            XElement dataViewPropsContainer = new XElement("ReportDataViewProperties");
            try
            {
                VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel reportVM = view.DataViewModel as VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel;
                if (reportVM != null)
                {
                    VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewProperties dataViewProps = reportVM.ReportDataViewProperties;
                    if (dataViewProps != null)
                    {
                        System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
                        {
                            formatter.Serialize(mStream, dataViewProps);
                            string str = Convert.ToBase64String(mStream.ToArray());

                            dataViewPropsContainer.Value = str;
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                VALNEVIK.Huxley.RF.Core.Presentation.Utils.RFLogger.LogError(ex);
            }
            return dataViewPropsContainer;
        }

        /// <summary>
        /// Mirrors DeserialiseReportFilters: an empty element gives null, and every type in the
        /// payload must pass ReportSettingsBinder.
        /// </summary>
        private static IReportDataViewProperties DeserialiseReportDataViewProperties(XElement dataViewPropsNode)
        {
            VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewProperties rdvp;

            if (dataViewPropsNode != null && !string.IsNullOrEmpty(dataViewPropsNode.Value))
            {
                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream(Convert.FromBase64String(dataViewPropsNode.Value)))
                {
                    memStream.Position = 0;
                    System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ReportSettingsBinder() };
                    rdvp = formatter.Deserialize(memStream) as VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewProperties;
                }
            }
            else
            {
                return null;
            }

            return rdvp;
        }

        /// <summary>
        /// Copies each non-null, writable public property onto the existing
        /// ReportDataViewProperties object. The loaded object's type must match the target's, as in
        /// SetReportFilterProperties.
        /// </summary>
        private static void SetReportDataViewProperties(VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewProperties dataViewProps, VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportDataViewModel reportDVM)
        {
            if (dataViewProps != null && reportDVM != null && reportDVM.ReportDataViewProperties != null)
            {
                PropertyInfo[] pInfos = dataViewProps.GetType().GetProperties();
                foreach (var pi in pInfos)
                {
                    var val = pi.GetValue(dataViewProps, null);
                    if (val != null)
                    {
                        if (pi.CanWrite)
                        {
                            pi.SetValue(reportDVM.ReportDataViewProperties, val, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Types a saved report's filter and data view settings may hold: the program's own types,
        /// enums, plain values and the standard collections of them. Any other type in a saved
        /// report is refused, as the program never writes one.
        /// </summary>
        private static bool IsReportSettingsType(Type type)
        {
            // An array is judged by its element type; for example string[][] recurses twice and
            // passes as string.
            if (type.IsArray)
            {
                return IsReportSettingsType(type.GetElementType());
            }
            // A generic type is refused unless every type argument passes; for example
            // Dictionary<string, Uri> fails because Uri is in System and matches no rule below.
            if (type.IsGenericType && !type.GetGenericArguments().All(IsReportSettingsType))
            {
                return false;
            }
            // A type with no namespace is checked against an empty string, so it passes only as a
            // primitive or an enum. Enums pass from any namespace, and so does every type in the
            // three collection namespaces. Nullable<DateTime> passes because its argument and its
            // definition both qualify, while Tuple<int> fails because System is not listed.
            string ns = type.Namespace ?? string.Empty;
            return ns.StartsWith("VALNEVIK.Huxley.", StringComparison.Ordinal) || type.IsPrimitive || type.IsEnum
                || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                || ns == "System.Collections" || ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel";
        }

        /// <summary>
        /// Binds only the types IsReportSettingsType allows when the filter and data view settings
        /// of a saved report are read back.
        /// </summary>
        private sealed class ReportSettingsBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// The type is resolved from the assembly and type names as written in the stream. An
            /// unresolved or refused type throws, which aborts the whole Deserialize call.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsReportSettingsType(type))
                {
                    throw new System.Runtime.Serialization.SerializationException("A saved report cannot hold the type " + typeName + ".");
                }
                return type;
            }
        }

        /// <summary>
        /// Reads the saved columns' XAML, allowing only the objects a saved column holds: the
        /// program's own types, plain values and WPF's, but no data provider, resource dictionary
        /// or other object that loads or runs what it names, and no factory method.
        /// </summary>
        private sealed class ColumnsXamlReader : System.Xaml.XamlXmlReader
        {
            /// <summary>
            /// The text is read through a StringReader, with WPF's schema context, so the type
            /// names resolve the same way XamlReader.Load resolves them.
            /// </summary>
            public ColumnsXamlReader(string xaml)
                : base(System.Xml.XmlReader.Create(new StringReader(xaml)), System.Windows.Markup.XamlReader.GetWpfSchemaContext())
            {
            }

            /// <summary>
            /// Each node is checked after base.Read moves to it and before the caller sees it. A
            /// StartObject must have an allowed CLR type, and any x:FactoryMethod member is
            /// refused, with the member's name used in the message. At the end of the stream,
            /// base.Read returns false and nothing is refused.
            /// </summary>
            public override bool Read()
            {
                bool read = base.Read();
                if ((NodeType == System.Xaml.XamlNodeType.StartObject && !IsColumnType(Type.UnderlyingType))
                    || (NodeType == System.Xaml.XamlNodeType.StartMember && Member == System.Xaml.XamlLanguage.FactoryMethod))
                {
                    throw new System.Windows.Markup.XamlParseException("A saved report's columns cannot hold " + (Type != null ? Type.Name : Member.Name) + ".");
                }
                return read;
            }

            private static bool IsColumnType(Type type)
            {
                // A XAML type with no CLR type behind it is refused.
                if (type == null)
                {
                    return false;
                }
                if (IsReportSettingsType(type))
                {
                    return true;
                }
                // Otherwise only types from the assemblies that hold FrameworkElement, UIElement,
                // DependencyObject and MarkupExtension pass, minus DataSourceProvider,
                // ResourceDictionary, Frame, WebBrowser, Window and anything derived from them.
                // For example, SolidColorBrush passes, while ObjectDataProvider fails as a
                // DataSourceProvider.
                Assembly assembly = type.Assembly;
                return (assembly == typeof(System.Windows.FrameworkElement).Assembly || assembly == typeof(System.Windows.UIElement).Assembly
                        || assembly == typeof(System.Windows.DependencyObject).Assembly || assembly == typeof(System.Windows.Markup.MarkupExtension).Assembly)
                    && !typeof(DataSourceProvider).IsAssignableFrom(type) && !typeof(System.Windows.ResourceDictionary).IsAssignableFrom(type)
                    && !typeof(System.Windows.Controls.Frame).IsAssignableFrom(type) && !typeof(System.Windows.Controls.WebBrowser).IsAssignableFrom(type)
                    && !typeof(System.Windows.Window).IsAssignableFrom(type);
            }
        }

        #endregion
    }
}
