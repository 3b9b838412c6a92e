/*
 * Extension methods that map an element alignment to a text alignment and build new, parentless
 * copies of GroupHeaderItem and FooterItem elements, so that the copies can be added to another
 * panel. Each clone copies the typed item settings, the text, the grid placement, the layout, the
 * font, the foreground and the style. The text is copied as the same binding when it is bound, and
 * otherwise as its current value. The footer clone also attaches every handler listed in the
 * source's CalcHandlers to the copy's Calc event.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public static class Extensions
    {
        /// <summary>
        /// Center and Right map one to one. Left, Stretch and any other value fall through to Left,
        /// so Stretch becomes TextAlignment.Left.
        /// </summary>
        public static TextAlignment ToTextAlignment(this HorizontalAlignment hAlign)
        {
            switch (hAlign)
            {
                case HorizontalAlignment.Center: return TextAlignment.Center;
                case HorizontalAlignment.Right: return TextAlignment.Right;
                default: return TextAlignment.Left;
            }
        }

        /// <summary>
        /// Returns null for a null source. Otherwise it returns a new element that has no parent.
        /// Only the properties assigned below are carried over, and every other dependency property
        /// keeps its default.
        /// </summary>
        public static GroupHeaderItem Clone(this GroupHeaderItem headerItem)
        {
            if(headerItem == null)
            {
                return null;
            }

            var item = new GroupHeaderItem
                           {
                               Type = headerItem.Type,
                               DataProperty = headerItem.DataProperty,
                               IsDrillDownEnabled = headerItem.IsDrillDownEnabled
                           };

            // When the text is bound, the parent Binding is reapplied, so the copy resolves it
            // against its own DataContext instead of keeping the text shown at clone time. An
            // unbound source has its current text value copied as a local value.
            var bindingExp = headerItem.GetBindingExpression(TextBlock.TextProperty);
            if(bindingExp != null)
            {
                item.SetBinding(TextBlock.TextProperty, bindingExp.ParentBinding);
            }
            else
            {
                item.SetValue(TextBlock.TextProperty, headerItem.GetValue(TextBlock.TextProperty));
            }

            item.Visibility = headerItem.Visibility;

            // Copying the Grid attached properties makes the copy land in the same row, column and
            // span as the source once it is added to a Grid.
            item.SetValue(Grid.ColumnProperty, headerItem.GetValue(Grid.ColumnProperty));
            item.SetValue(Grid.RowProperty, headerItem.GetValue(Grid.RowProperty));
            item.SetValue(Grid.ColumnSpanProperty, headerItem.GetValue(Grid.ColumnSpanProperty));
            item.SetValue(FrameworkElement.WidthProperty, headerItem.GetValue(FrameworkElement.WidthProperty));
            item.SetValue(FrameworkElement.MarginProperty, headerItem.Margin);

            item.Width = headerItem.Width;
            item.Height = headerItem.Height;
            item.HorizontalAlignment = headerItem.HorizontalAlignment;
            item.VerticalAlignment = headerItem.VerticalAlignment;
            item.TextAlignment = headerItem.TextAlignment;

            item.FontFamily = headerItem.FontFamily;
            item.FontSize = headerItem.FontSize;
            item.FontStretch = headerItem.FontStretch;
            item.FontStyle = headerItem.FontStyle;
            item.FontWeight = headerItem.FontWeight;

            item.Foreground = headerItem.Foreground;

            item.TextWrapping = headerItem.TextWrapping;
            item.Margin = headerItem.Margin;

            // Style is assigned after the local values, but WPF gives local values precedence over
            // style setters, so the properties copied above win over the style either way.
            item.Style = headerItem.Style;

            return item;
        }

        /// <summary>
        /// Works the same way as the header clone. It also carries CalcStringFormat and CalcType,
        /// and it does not copy TextWrapping.
        /// </summary>
        public static FooterItem Clone(this FooterItem footerItem)
        {
            if(footerItem == null)
            {
                return null;
            }

            var item = new FooterItem
                           {
                               CalcStringFormat = footerItem.CalcStringFormat,
                               Type = footerItem.Type,
                               CalcType = footerItem.CalcType,
                               DataProperty = footerItem.DataProperty,
                               IsDrillDownEnabled = footerItem.IsDrillDownEnabled
                           };


            var bindingExp = footerItem.GetBindingExpression(TextBlock.TextProperty);
            if(bindingExp != null)
            {
                item.SetBinding(TextBlock.TextProperty, bindingExp.ParentBinding);
            }
            else
            {
                item.SetValue(TextBlock.TextProperty, footerItem.GetValue(TextBlock.TextProperty));
            }

            item.Visibility = footerItem.Visibility;

            item.SetValue(Grid.ColumnProperty, footerItem.GetValue(Grid.ColumnProperty));
            item.SetValue(Grid.RowProperty, footerItem.GetValue(Grid.RowProperty));
            item.SetValue(Grid.ColumnSpanProperty, footerItem.GetValue(Grid.ColumnSpanProperty));
            item.SetValue(FrameworkElement.WidthProperty, footerItem.GetValue(FrameworkElement.WidthProperty));
            item.SetValue(FrameworkElement.MarginProperty, footerItem.Margin);

            item.Width = footerItem.Width;
            item.Height = footerItem.Height;
            item.HorizontalAlignment = footerItem.HorizontalAlignment;
            item.VerticalAlignment = footerItem.VerticalAlignment;
            item.TextAlignment = footerItem.TextAlignment;

            item.FontFamily = footerItem.FontFamily;
            item.FontSize = footerItem.FontSize;
            item.FontStretch = footerItem.FontStretch;
            item.FontStyle = footerItem.FontStyle;
            item.FontWeight = footerItem.FontWeight;

            item.Foreground = footerItem.Foreground;

            item.Style = footerItem.Style;

            item.Margin = footerItem.Margin;


            // Each handler in the source's CalcHandlers is added to the copy's Calc event. A
            // handler that appears twice in the list is therefore attached twice.
            foreach(var calcHandler in footerItem.CalcHandlers)
            {
                item.Calc += calcHandler;
            }

            return item;
        }
    }
}
