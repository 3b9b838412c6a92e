/*
 * Holds the settings for one group's footer: border thickness and margin, a custom border style, a
 * row count, either a ControlTemplate or a list of FooterItems, and whether the items stick to the
 * grid's columns. GroupStyleGenerator reads these values when it builds the footer part of each
 * group container.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupFooter : DependencyObject
    {
        public static DependencyProperty FooterControlTemplateProperty =
            DependencyProperty.Register("FooterControlTemplate", typeof(ControlTemplate), typeof(GroupFooter));

        FooterFieldCollection _fields;
        ObservableCollection<FooterItem> _items;

        public GroupFooter()
        {
            // Defaults to one footer row framed by 1-unit lines at the top and bottom only.
            Rows = 1;
            Border = new Thickness(0, 1, 0, 1);
        }

        public Thickness Border { get; set; }

        public Thickness Margin { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FooterFieldCollection Fields
        {
            get
            {
                // Created on first access so that callers and markup always receive a collection
                // to add to; Content serialization writes the collection's contents rather than
                // replacing the collection.
                if (_fields == null)
                {
                    _fields = new FooterFieldCollection();
                }
                return _fields;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<FooterItem> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new ObservableCollection<FooterItem>();
                }
                return _items;
            }
        }

        public bool IsStickToDataGridColumns
        {
            set;
            get;
        }

        public ControlTemplate FooterControlTemplate
        {
            get { return (ControlTemplate) GetValue(FooterControlTemplateProperty); }
            set { SetValue(FooterControlTemplateProperty, value); }
        }

        public bool HasControlTemplate
        {
            get
            {
                // A template with no content counts as absent, so the generator falls back to
                // FooterControl fed by Items.
                return (FooterControlTemplate != null && FooterControlTemplate.HasContent);
            }
        }

        public CustomBorderStyles CustomBorderStyle { get; set; }

        public int Rows { get; set; }
    }
}
