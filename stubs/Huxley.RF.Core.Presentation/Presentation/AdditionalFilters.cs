// Stand-in for the host's additional-filter hosting (VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters
{
    /// <summary>A filter control property marked with FieldMapperAttribute, bound to its mapping key.</summary>
    public class FilterControlMappedFieldSetting : DataBindingSetting
    {
        public FilterControlMappedFieldSetting(object instance, PropertyInfo dataProperty, object mappingKey)
            : base(instance, dataProperty, mappingKey)
        {
        }
    }

    /// <summary>
    /// Content of the additional filters window: a tab control of filter controls whose
    /// FieldMapper properties are committed to the report filters.
    /// </summary>
    public class CustomControlHostBase : ContentControl
    {
        private List<FilterControlMappedFieldSetting> _mappedFields;

        /// <summary>The report data view model the filters belong to.</summary>
        public IRFDataViewModel DataViewModel { get; set; }

        /// <summary>The tab control that holds the filter controls.</summary>
        public RFAdditionalFiltersTabControl CustomControl
        {
            get { return Content as RFAdditionalFiltersTabControl; }
        }

        /// <summary>Runs once the data view model is set, before the window is shown.</summary>
        public virtual void CustomizableRoutine()
        {
        }

        /// <summary>Validates the filter tab at the index.</summary>
        public virtual bool ValidateView(int viewIndex)
        {
            return true;
        }

        /// <summary>Validates every tab that is shown; false when one of them fails.</summary>
        public bool Validate()
        {
            int count = CustomControl != null ? CustomControl.Items.Count : 0;
            for (int i = 0; i < count; i++)
            {
                var tab = CustomControl.Tab(i);
                if ((tab == null || tab.Visibility == Visibility.Visible) && !ValidateView(i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The properties marked with FieldMapperAttribute of this host and of the filter controls
        /// on its shown tabs (as Validate checks only those), the first one of each key; a
        /// selection list control gives its selected ids under the key of its selection window.
        /// </summary>
        public IList<FilterControlMappedFieldSetting> GetFilterControlMappedFieldList()
        {
            if (_mappedFields == null)
            {
                _mappedFields = new List<FilterControlMappedFieldSetting>();
                AddMappedFields(this);
            }
            return _mappedFields;
        }

        private void AddMappedFields(object element)
        {
            var tab = element as TabItem;
            if (tab != null && tab.Visibility != Visibility.Visible)
            {
                return;
            }
            var selectionControl = element as ISFLControl;
            foreach (PropertyInfo property in (selectionControl != null ? selectionControl.WindowClass : element.GetType()).GetProperties())
            {
                var attribute = property.GetCustomAttribute<FieldMapperAttribute>(true);
                if (attribute != null && !_mappedFields.Any(f => f.MappingKey.Equals(attribute.MappingKey)))
                {
                    var dataProperty = selectionControl != null ? typeof(ISFLControl).GetProperty("PreSelectedIds") : property;
                    _mappedFields.Add(new FilterControlMappedFieldSetting(element, dataProperty, attribute.MappingKey));
                }
            }
            var dependencyObject = element as DependencyObject;
            if (dependencyObject != null)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(dependencyObject))
                {
                    AddMappedFields(child);
                }
            }
        }
    }

    /// <summary>Root element of the additional filter views.</summary>
    public class CustomControlHost : CustomControlHostBase
    {
    }
}
