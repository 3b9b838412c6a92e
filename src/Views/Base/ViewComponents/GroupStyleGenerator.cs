/*
 * Builds a WPF GroupStyle whose GroupItem container template is a vertical StackPanel of three
 * RFGrids: header, items and footer. The header and footer each sit in a Border, styled either
 * through StyleHelper's custom border style or with a plain dark-gray border from the group's
 * settings. Inside each Border is either a control hosting the group's ControlTemplate or a header
 * or footer control fed the data grid's columns and the default view of the configured items.
 * GetGroupFooter later finds the footer grid by name inside a realized GroupItem.
 */
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupStyleGenerator
    {
        /// <summary>
        /// The data grid is used only for its Columns, which are handed to the header and footer
        /// controls.
        /// </summary>
        public GroupStyle GetGroupStyle(DataGrid reportDataGrid, ReportGroup rGroup)
        {
            GroupStyle groupStyle = new GroupStyle();

            Style groupItemStyle = new Style(typeof(GroupItem));
            ControlTemplate groupItemContainerTemplate = new ControlTemplate();

            // Factories describe the template tree; WPF builds fresh elements from them for every
            // GroupItem that applies the style.
            FrameworkElementFactory outerPanel =
                new FrameworkElementFactory(typeof(StackPanel), "PART_OuterStackPanel");

            FrameworkElementFactory headerGrid = new FrameworkElementFactory(typeof(RFGrid), "PART_headerGrid");
            headerGrid.SetValue(RFGrid.NameProperty, "PART_headerGrid");
            headerGrid.SetValue(RFGrid.IsSeparatePagesEnabledProperty, rGroup.IsSeparatePagesEnabled);
            // Every handler in the list is attached to each header grid instantiated from this
            // template.
            if (rGroup.PreSeparatePagesRoutedEventHandlerList != null)
            {
                foreach (var preSepPagesRoutedEventHandler in rGroup.PreSeparatePagesRoutedEventHandlerList)
                {
                    headerGrid.AddHandler(RFGrid.PreSeparatePagesEvent, preSepPagesRoutedEventHandler);
                }
            }

            if (rGroup.IsHeaderDrilldownEnabled)
            {
                headerGrid.SetValue(FrameworkElement.CursorProperty, Cursors.Hand);
            }

            FrameworkElementFactory headerBorder = new FrameworkElementFactory(typeof(Border), "PART_HeaderBorder");
            headerBorder.SetValue(Border.VisibilityProperty, rGroup.GroupHeaderVisiblity);
            headerBorder.SetValue(FrameworkElement.NameProperty, "PART_HeaderBorder");

            var groupHeader = rGroup.Header;
            
            if (groupHeader != null)
            {
                if (groupHeader.CustomBorderStyle != CustomBorderStyles.None)
                {
                    StyleHelper.Instance.ApplyCustomBordersStyle(groupHeader, headerBorder);
                    // Visibility is written again after the helper runs, so GroupHeaderVisiblity
                    // is the last value set on the border factory.
                    headerBorder.SetValue(Border.VisibilityProperty, rGroup.GroupHeaderVisiblity);
                }
                else
                {
                    headerBorder.SetValue(Border.BorderThicknessProperty, groupHeader.Border);
                    headerBorder.SetValue(Border.BorderBrushProperty, Brushes.DarkGray);
                    headerBorder.SetValue(Border.VisibilityProperty, rGroup.GroupHeaderVisiblity);
                    headerBorder.SetValue(FrameworkElement.MarginProperty, groupHeader.Margin);
                }

                if (groupHeader.HasControlTemplate)
                {
                    FrameworkElementFactory rfControlTemplate = new FrameworkElementFactory(typeof(GroupHeaderControlTemplate));
                    rfControlTemplate.SetValue(Control.TemplateProperty, groupHeader.GroupHeaderControlTemplate);
                    headerBorder.AppendChild(rfControlTemplate);
                }
                else
                {
                    FrameworkElementFactory headerControl = new FrameworkElementFactory(typeof(GroupHeaderControl));
                    headerControl.SetValue(GroupHeaderControl.RowsProperty, groupHeader.Rows);
                    headerControl.SetValue(GroupHeaderControl.ColumnsDefProperty, reportDataGrid.Columns);
                    // GetDefaultView returns the same view for the same collection, so every group
                    // built from this style shares one view of the header items through Tag.
                    var collectionViewSource = CollectionViewSource.GetDefaultView(groupHeader.Items);
                    headerControl.SetValue(FrameworkElement.TagProperty, collectionViewSource);

                    // Binds to the header settings object as Source, so the control takes
                    // IsStickToDataGridColumns from it rather than from the group's DataContext.
                    headerControl.SetBinding(GroupHeaderControl.IsStickToDataGridColumnsProperty, new Binding("IsStickToDataGridColumns") { Source = groupHeader });
                    headerBorder.AppendChild(headerControl);
                }
            }
            else
            {
                // Without a Header object, the group's HeaderStyle alone defines what the header
                // shows.
                FrameworkElementFactory headerCntrControl = new FrameworkElementFactory(typeof(ContentControl));
                headerCntrControl.SetValue(FrameworkElement.StyleProperty, rGroup.HeaderStyle);
                headerBorder.AppendChild(headerCntrControl);
            }

            FrameworkElementFactory itemsGrid = new FrameworkElementFactory(typeof(RFGrid));
            FrameworkElementFactory itemsBorder = new FrameworkElementFactory(typeof(Border), "PART_ItemsBorder");
            FrameworkElementFactory itemsPresenter = new FrameworkElementFactory(typeof(ItemsPresenter), "PART_ItemsPresenter");
            // A Transparent background, unlike a null one, lets the whole border area receive
            // mouse hits.
            itemsBorder.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            itemsBorder.AppendChild(itemsPresenter);

             
            FrameworkElementFactory footerGrid = new FrameworkElementFactory(typeof(RFGrid), "PART_footerGrid");
            // GetGroupFooter searches for this name, so it must stay equal to
            // PartNames.FooterGrid.
            footerGrid.SetValue(FrameworkElement.NameProperty, PartNames.FooterGrid);

            FrameworkElementFactory footerBorder = new FrameworkElementFactory(typeof(Border), "PART_FooterBorder");
            footerBorder.SetValue(FrameworkElement.NameProperty, "PART_FooterBorder");

            // With no Footer the footer border is still added, but empty and without a visibility
            // setting.
            var groupFooter = rGroup.Footer;
            if (groupFooter != null)
            {
                if (groupFooter.CustomBorderStyle != CustomBorderStyles.None)
                {
                    StyleHelper.Instance.ApplyCustomBordersStyle(groupFooter, footerBorder);
                    footerBorder.SetValue(Border.VisibilityProperty, rGroup.GroupFooterVisiblity);
                }
                else
                {
                    footerBorder.SetValue(Border.BorderThicknessProperty, groupFooter.Border);
                    footerBorder.SetValue(Border.BorderBrushProperty, Brushes.DarkGray);
                    footerBorder.SetValue(Border.VisibilityProperty, rGroup.GroupFooterVisiblity);

                    footerBorder.SetValue(FrameworkElement.MarginProperty, groupFooter.Margin);
                }
                
                if (groupFooter.HasControlTemplate)
                {
                    FrameworkElementFactory rfControlTemplate = new FrameworkElementFactory(typeof(FooterControlTemplate));
                    rfControlTemplate.SetValue(Control.TemplateProperty, groupFooter.FooterControlTemplate);
                    footerBorder.AppendChild(rfControlTemplate);
                }
                else
                {
                    FrameworkElementFactory footerControl = new FrameworkElementFactory(typeof(FooterControl));
                    footerControl.SetValue(FooterControl.RowsProperty, groupFooter.Rows);
                    footerControl.SetValue(FooterControl.ColumnsDefProperty, reportDataGrid.Columns);
                    var collectionViewSource = CollectionViewSource.GetDefaultView(groupFooter.Items);
                    footerControl.SetValue(FrameworkElement.TagProperty, collectionViewSource);

                    footerControl.SetBinding(FooterControl.IsStickToDataGridColumnsProperty, new Binding("IsStickToDataGridColumns") { Source = groupFooter });
                    footerBorder.AppendChild(footerControl);
                }
            }

            // The append order fixes the stacking order of header, items and footer, and keeps the
            // footer grid a direct child of the outer panel, where GetGroupFooter looks for it.
            headerGrid.AppendChild(headerBorder);
            itemsGrid.AppendChild(itemsBorder);
            footerGrid.AppendChild(footerBorder);

            outerPanel.AppendChild(headerGrid);
            outerPanel.AppendChild(itemsGrid);
            outerPanel.AppendChild(footerGrid);

            // Set the VisualTree property of the control template to the tree
            // built above.
            groupItemContainerTemplate.VisualTree = outerPanel;

            // Set the template for container content presenter
            Setter templateSetter = new Setter(Control.TemplateProperty, groupItemContainerTemplate);
            groupItemStyle.Setters.Add(templateSetter);

            // Sealing makes the style immutable, so it must come after the last setter is added.
            groupItemStyle.Seal();

            groupStyle.ContainerStyle = groupItemStyle;
            
            return groupStyle;
        }

        public struct PartNames
        {
            public const string FooterGrid = "PART_footerGrid";
        }

        public static Grid GetGroupFooter(GroupItem gContainer)
        {
            // A GroupItem whose template has not been applied has no visual child, so null is
            // returned.
            if (VisualTreeHelper.GetChildrenCount(gContainer) != 1)
            {
                return null;
            }

            var parent = (Panel)VisualTreeHelper.GetChild(gContainer, 0);
            // Returns the first Grid child carrying the footer part name, or null when none
            // matches.
            foreach (UIElement child in parent.Children)
            {
                if (child is Grid)
                {
                    var g = child as Grid;
                    if (g.Name == GroupStyleGenerator.PartNames.FooterGrid)
                    {
                        return g;
                    }
                }
            }
            return null;
        }
    }
}
