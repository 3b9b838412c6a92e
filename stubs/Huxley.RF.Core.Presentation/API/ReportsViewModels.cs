// Stand-in for the host's report view-model API (VALNEVIK.Huxley.RF.API.Reports.ViewModels).
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.RF.API.Reports.ViewModels
{
    /// <summary>Raised when a data view property of a report changes.</summary>
    public delegate void ReportDataViewPropertyChangedEventHandler(object sender, ReportDataViewPropertyChangedEventArgs e);

    /// <summary>Reports the progress of an asynchronous data load.</summary>
    public delegate void DataLoadProgressChangedHandler(object sender, ProgressChangedEventArgs e);

    /// <summary>Tag and new value of a changed data view property.</summary>
    public class ReportDataViewPropertyChangedEventArgs : EventArgs
    {
        public ReportDataViewPropertyChangedEventArgs(string propertyTag, object newValue)
        {
            PropertyTag = propertyTag;
            NewValue = newValue;
        }

        public string PropertyTag { get; private set; }

        public object NewValue { get; private set; }
    }

    /// <summary>Marks a report filter property and says how it is shown.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ReportFilterPropertyAttribute : Attribute
    {
        public ReportFilterPropertyAttribute()
        {
        }

        public ReportFilterPropertyAttribute(ReportFilterType filterType)
        {
        }

        public ReportFilterPropertyAttribute(ReportFilterType filterType, string description)
            : this(filterType)
        {
            Description = description;
        }

        public ReportFilterPropertyAttribute(ReportFilterType filterType, string description, object defaultValue)
            : this(filterType, description)
        {
            DefaultValue = defaultValue;
        }

        public string Description { get; set; }

        public object DefaultValue { get; set; }
    }

    /// <summary>Filter properties of a report (serialised with custom reports).</summary>
    public interface IReportFilterProperties
    {
        bool HasFilters { get; }

        void ResetFilters();
    }

    /// <summary>Data view properties of a report.</summary>
    public interface IReportDataViewProperties
    {
    }

    /// <summary>A filter view that can report and reset its filters.</summary>
    public interface IFilterAndReset
    {
        bool HasFilters { get; }

        bool ResetFilters();

        void OnFiltersReset();
    }

    /// <summary>Pre-filter view shown before a report runs.</summary>
    public interface IReportPreFiltersView
    {
    }

    /// <summary>Layout details a filter view gives to the ribbon.</summary>
    public interface IReportFilterViewLayoutDetails
    {
    }

    /// <summary>Additional filters view opened in a window.</summary>
    public interface IReportAdditionalFiltersView
    {
        bool? ShowWindow(IRFApplicationWindow ownerWindow);

        bool ResetFilters();
    }

    /// <summary>Loads report rows in the background.</summary>
    public interface IReportAysncDataProvider : IDisposable
    {
        event EventHandler DataLoadCompleted;

        event DataLoadProgressChangedHandler DataLoadProgressChanged;

        bool HasLoaded { get; }

        int TotalDataRecordCount { get; }

        IEnumerable DesignTimeDataCollection { get; }

        void CancelDataLoad();
    }

    /// <summary>Marks a data view model of a report that is not table based.</summary>
    public interface INonTableReportDataViewModel
    {
    }

    /// <summary>Group of entity filters inside report filter properties.</summary>
    public interface IReportEnityFilterGroup
    {
    }

    /// <summary>A report view model (workspace or data).</summary>
    public interface IReportViewModel
    {
    }

    /// <summary>Data view model of a report.</summary>
    public interface IReportDataViewModel : IRFDataViewModel
    {
        event EventHandler DataFiltersChanged;

        event EventHandler RebindingNeeded;

        event ReportDataViewPropertyChangedEventHandler DataViewPropertyChanged;

        string FilterDisplayString { get; }

        bool HasFilters { get; }

        RFDataParameterCollection DataParameters { get; set; }

        DictionaryEx SFLCache { get; }

        IReportFilterProperties ReportFilterProperties { get; }

        IReportDataViewProperties ReportDataViewProperties { get; }

        IReportAdditionalFiltersView AdditionalFiltersView { get; }

        IReportAysncDataProvider AysncDataProvider { get; }

        void SetReportParameter(string key, object value);

        RFDataParameterCollection GetDataParameters();

        IReportAysncDataProvider CreateAysncDataProvider();

        void RefreshReport();

        void FilterReport();

        void ResetFilters();

        void CleanObjects();
    }

    /// <summary>Extra members of a report data view model used by the ribbon.</summary>
    public interface IReportDataViewModelEx
    {
    }

    /// <summary>Workspace view model of a report.</summary>
    public interface IReportWorkspaceViewModel : IRFWorkspaceViewModel
    {
        bool LoadCancelled { get; }

        object ReportType { get; set; }

        string ExcelTemplateFilename { get; set; }

        string CustomDescription { get; set; }

        bool IsCustom { get; }

        void Save(Stream streamName);
    }

    /// <summary>Builds the paged print preview of a report.</summary>
    public interface IReportPrintPreviewProvider
    {
    }

    /// <summary>A date filter that validates its dates before the report refreshes.</summary>
    public interface IDateRangeFilter
    {
        bool Validate();
    }

    /// <summary>
    /// Base of every report data view model: holds the report parameters and the company details
    /// shown in report headers.
    /// </summary>
    public abstract class RFDataViewModel
    {
        protected RFDataViewModel()
        {
        }

        protected RFDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
        {
            DataParameters = dataParameters ?? new RFDataParameterCollection();
        }

        /// <summary>Raised when the user asks for the report to be sorted.</summary>
        public event EventHandler Sorting;

        public RFDataParameterCollection DataParameters { get; set; }

        /// <summary>True when the report only runs to produce sample output.</summary>
        public bool PresumeReportIsSampling { get; set; }

        public virtual Type DataModelType
        {
            get { return null; }
        }

        /// <summary>
        /// The company's name, shown in report headers. The host gives the open company's name;
        /// the stand-in gives a plain one.
        /// </summary>
        public string CompanyName { get; set; } = "Company";

        public string CompanyAddress { get; set; }

        public string CompanyABN { get; set; }

        public string CompanyEmail { get; set; }

        /// <summary>
        /// Returns the parameter stored under the key, or the default when it is missing or of
        /// another type.
        /// </summary>
        public T GetReportParameter<T>(string key, T defaultValue = default(T))
        {
            object value;
            if (DataParameters != null && key != null && DataParameters.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        /// <summary>Stores the value under the key in the report parameters.</summary>
        public void SetReportParameter(string key, object value)
        {
            if (DataParameters == null)
            {
                DataParameters = new RFDataParameterCollection();
            }
            DataParameters[key] = value;
        }

        /// <summary>Raises the Sorting event.</summary>
        public void RaiseSortingEvent(object sender)
        {
            if (Sorting != null)
            {
                Sorting(sender, EventArgs.Empty);
            }
        }

        public virtual void CleanObjects()
        {
        }
    }
}
