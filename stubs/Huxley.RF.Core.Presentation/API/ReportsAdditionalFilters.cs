// Stand-in for the host's additional-filter API (VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters).
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters
{
    /// <summary>Marks a filter control property and gives the key it is committed under.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldMapperAttribute : Attribute
    {
        public FieldMapperAttribute(object mappingKey)
        {
            MappingKey = mappingKey;
        }

        public object MappingKey { get; private set; }
    }

    /// <summary>A property of an object, read and written by reflection, under a mapping key.</summary>
    public class DataBindingSetting
    {
        public DataBindingSetting(object instance, PropertyInfo dataProperty, object mappingKey)
        {
            Instance = instance;
            DataProperty = dataProperty;
            MappingKey = mappingKey;
        }

        public object Instance { get; private set; }

        public PropertyInfo DataProperty { get; private set; }

        public object MappingKey { get; private set; }

        public object Value
        {
            get { return DataProperty.GetValue(Instance, null); }
            set { DataProperty.SetValue(Instance, value, null); }
        }
    }

    /// <summary>List of data binding settings.</summary>
    public class DataBindingSettingList<T> : Collection<T>
        where T : DataBindingSetting
    {
    }

    /// <summary>A control placed on a tab of the additional filters window.</summary>
    public interface IFilterSetControl
    {
    }

    /// <summary>A selection list window placed on a filter tab.</summary>
    public interface ISFLWindow
    {
        object GetMappingKey();

        void ReflectInactiveItemsList();
    }

    /// <summary>A selection list control that keeps its state in the report cache.</summary>
    public interface ISFLControl
    {
    }

    /// <summary>The additional filters window of a report.</summary>
    public interface IAdditionalFiltersWindowViewModel
    {
        bool HasFilters { get; }

        bool ResetFilters();
    }

    /// <summary>The column a selection list is sorted by.</summary>
    [Serializable]
    public class SortingColumnInfo
    {
    }
}
