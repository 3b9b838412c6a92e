// Stand-in for the host's RF API core view models (VALNEVIK.Huxley.RF.API.Core.ViewModels).
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Views;

namespace VALNEVIK.Huxley.RF.API.Core.ViewModels
{
    /// <summary>
    /// Named parameters passed from a workspace to its data view model.
    /// </summary>
    [Serializable]
    public class RFDataParameterCollection : Dictionary<string, object>
    {
        /// <summary>Names of the standard report parameter keys.</summary>
        public static class TableKeyName
        {
            public const string FROMDATE = "FROMDATE";

            public const string TODATE = "TODATE";

            public const string VIEWTYPE = "VIEWTYPE";
        }

        /// <summary>True when the report is opened empty, before the user asks for data.</summary>
        public bool RunWithNoData { get; set; }

        /// <summary>True when the report runs as part of a batch.</summary>
        public bool IsReportBatchFlagOn { get; set; }

        /// <summary>Copies every entry of the other collection into this one.</summary>
        public void Merge(RFDataParameterCollection other)
        {
            if (other == null)
            {
                return;
            }
            foreach (var pair in other)
            {
                this[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Returns the value stored under the key, or the default when the key is missing or holds
        /// another type; with addIfMissing the default is stored under the key.
        /// </summary>
        public TValue GetValue<TKey, TValue>(TKey key, Func<TValue> defaultValue, bool addIfMissing)
        {
            string name = key == null ? null : key.ToString();
            object value;
            if (name != null && TryGetValue(name, out value) && value is TValue)
            {
                return (TValue)value;
            }

            TValue result = defaultValue != null ? defaultValue() : default(TValue);
            if (addIfMissing && name != null)
            {
                this[name] = result;
            }
            return result;
        }
    }

    /// <summary>A record of report data.</summary>
    public interface IRFDataModel
    {
        int Id { get; }
    }

    /// <summary>Data view model of a report, as seen by the host.</summary>
    public interface IRFDataViewModel : IRFDataCollectionViewModel
    {
        Type DataModelType { get; }

        T GetReportParameter<T>(string key, T defaultValue = default(T));

        void RaiseSortingEvent(object sender);
    }

    /// <summary>Workspace view model of a report, as seen by the host.</summary>
    public interface IRFWorkspaceViewModel
    {
        string Name { get; }

        IRFView View { get; }

        IRFDataViewModel DataViewModel { get; }

        IRFPrintView PrintView { get; }

        string CustomName { get; set; }

        void Bind();

        void ShowPreview();

        void ScalePreviewPage(int percentage);

        void Shrink1Page();

        bool SendEmail(SendToEmailType fileType);

        void SaveAsXLS();

        void SaveAsCSV(string fileName);

        void SaveAsTSV(string fileName);
    }

    /// <summary>Hides a data model property (report column) for some products or regions.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class ProductRestrictionsAttribute : Attribute
    {
        public ProductCode Product { get; set; }

        public ComplianceRegion Region { get; set; }

        /// <summary>True when the property is shown only with multi-currency on.</summary>
        public bool IsMultiCurrencyDependent { get; set; }
    }
}
