// Stand-in for the host's additional-filter API (VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters).
using System;
using System.Collections;
using System.Collections.Generic;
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

        /// <summary>
        /// The property's value; a list whose items are of another type than the property's items
        /// (ids as numbers into a list of texts) is converted item by item.
        /// </summary>
        public object Value
        {
            get { return DataProperty.GetValue(Instance, null); }
            set
            {
                var type = DataProperty.PropertyType;
                if (value is IEnumerable && !type.IsInstanceOfType(value) && type.IsGenericType)
                {
                    var itemType = type.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                    foreach (var item in (IEnumerable)value)
                    {
                        list.Add(Convert.ChangeType(item, itemType));
                    }
                    value = list;
                }
                DataProperty.SetValue(Instance, value, null);
            }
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
        /// <summary>The selection window type, whose FieldMapper property gives the control's key.</summary>
        Type WindowClass { get; }

        IEnumerable<int> PreSelectedIds { get; set; }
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
