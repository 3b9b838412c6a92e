/*
 * Describes a group header in markup: its caption fields and items, border, margin, row count,
 * border style and an optional control template held in a dependency property. Fields and Items
 * are created on first access, and the content-serialization attributes let their contents be
 * filled in place.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.Views;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupHeader : DependencyObject
    {
        public static DependencyProperty GroupHeaderControlTemplateProperty =
            DependencyProperty.Register("GroupHeaderControlTemplate", typeof (ControlTemplate), typeof (GroupHeader));

        private GroupHeaderFieldCollection _fields;
        private ObservableCollection<GroupHeaderItem> _items;

        /// <summary>
        /// A new header has one row and a zero border.
        /// </summary>
        public GroupHeader()
        {
            Rows = 1;
            Border = new Thickness(0, 0, 0, 0);
        }

        public Thickness Border { get; set; }
        public Thickness Margin { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupHeaderFieldCollection Fields { get { return _fields ?? (_fields = new GroupHeaderFieldCollection()); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<GroupHeaderItem> Items { get { return _items ?? (_items = new ObservableCollection<GroupHeaderItem>()); } }
        public bool IsStickToDataGridColumns { get; set; }

        public ControlTemplate GroupHeaderControlTemplate
        {
            get { return (ControlTemplate)(GetValue(GroupHeaderControlTemplateProperty)); }
            set { SetValue(GroupHeaderControlTemplateProperty, value); }
        }

        /// <summary>
        /// True only when a template is set and that template has content.
        /// </summary>
        public bool HasControlTemplate
        {
            get { return GroupHeaderControlTemplate != null && GroupHeaderControlTemplate.HasContent; }
        }

        public CustomBorderStyles CustomBorderStyle { get; set; }
        public int Rows { get; set; }
    }
}
