/*
 * Builds printable group header and footer elements from a GroupStyle's container template, laid
 * out to match the report columns' current order, widths and visibility. The constructor keeps the
 * columns and takes the ControlTemplate from the container style's Template setter. Each read of
 * Header or Footer then loads that template afresh and finds the named PART_ panel among the
 * root's children. It clones the items held in the Tag of the control inside that panel's first
 * Border and places the clones in a new Grid that has one column per report column, in display
 * order. Items are moved to their column's current display index by matching original column
 * indexes, and left-most captions are stacked into the free columns to the left of the first
 * placed item. The new grid replaces the Border's child, and the panel is detached from the
 * template root before it is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class GroupStyleHelper
    {
        /// <summary>
        /// Both names are looked up only among the direct children of the template's root panel. A
        /// template without them yields a null Header or Footer.
        /// </summary>
        private const string PART_HEADER_GRID_NAME = "PART_headerGrid";
        private const string PART_FOOTER_GRID_NAME = "PART_footerGrid";

        /// <summary>
        /// The columns sequence is stored by reference and enumerated again on every Header or
        /// Footer read, so column order or width changes made after construction are picked up.
        /// </summary>
        public GroupStyleHelper(GroupStyle groupContainerStyle, IEnumerable<ReportColumn> columns)
        {
            Columns = columns;
            ProcessGroupStyle(groupContainerStyle);
        }

        private IEnumerable<ReportColumn> Columns { get; set; }

        private void ProcessGroupStyle(GroupStyle groupContainerStyle)
        {
            // Only this style's own Setters are searched, not those of a BasedOn style.
            // SingleOrDefault throws if the style declares more than one Template setter, and the
            // cast throws if the collection holds any SetterBase that is not a Setter.
            var ct = groupContainerStyle.ContainerStyle.Setters
                .SingleOrDefault(s => ((Setter)s).Property == Control.TemplateProperty);

            if (ct != null)
            {
                // A Template setter whose value is not a ControlTemplate leaves ContainerTemplate
                // null, and both Header and Footer then return null.
                ContainerTemplate = ((Setter)ct).Value as ControlTemplate;
            }
        }

        private FrameworkTemplate ContainerTemplate { get; set; }

        /// <summary>
        /// Every get loads a new template instance and builds new grid children, so two reads
        /// return two distinct elements.
        /// </summary>
        public FrameworkElement Header
        {
            get
            {
                if(ContainerTemplate != null)
                {
                    // LoadContent creates a new element tree from the template. The root must be a
                    // Panel, or the getter returns null.
                    var panel = ContainerTemplate.LoadContent() as Panel;
                    if(panel != null)
                    {
                        var headerGrid = new Grid {SnapsToDevicePixels = true};
            

                        // One grid column is added per report column, sorted by DisplayIndex, so
                        // grid column i belongs to the column with the i-th smallest display
                        // index. This equals DisplayIndex only when display indexes run 0..n-1
                        // without gaps.
                        foreach(var c in Columns.OrderBy(c => c.DisplayIndex))
                        {
                            if (c.Visibility == Visibility.Visible)
                            {
                                // A NaN DesiredValue makes the column star-sized with Width.Value
                                // as its weight, so a weight of 2 takes twice the leftover space
                                // of a weight of 1. Otherwise the column gets DesiredValue as a
                                // fixed pixel width.
                                if (double.IsNaN(c.Width.DesiredValue))
                                {
                                    headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(c.Width.Value, GridUnitType.Star) });
                                }
                                else
                                {
                                    headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(c.Width.DesiredValue + (0)) });
                                }
                            }
                            else
                            {
                                // Hidden columns are kept as zero-width columns instead of being
                                // skipped, so the positions of later columns still line up with
                                // their display indexes.
                                headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0) });
                            }
                        }

                        // Cast throws if the root holds a child that is not a FrameworkElement,
                        // and SingleOrDefault throws if two children carry the name. A named
                        // element that is not a Panel gives null.
                        var headerGridHelper = panel.Children.Cast<FrameworkElement>()
                            .SingleOrDefault(e => e.Name == PART_HEADER_GRID_NAME) as Panel;

                        if (headerGridHelper != null)
                        {
                            // The expected shape is a PART panel whose first child is a Border
                            // wrapping a GroupHeaderControl, with the header items in that
                            // control's Tag. Indexing throws if the panel has no children.
                            var headerGridHelperBorder = headerGridHelper.Children[0] as Border;

                            if (headerGridHelperBorder != null)
                            {
                                var headerItemsHelperControl = headerGridHelperBorder.Child as GroupHeaderControl;

                                if (headerItemsHelperControl != null)
                                {
                                    // Every entry of the Tag sequence must be a GroupHeaderItem,
                                    // because the casts in the loop throw on any other type.
                                    var headerItems = headerItemsHelperControl.Tag as IEnumerable;
                                    if (headerItems != null)
                                    {
                                        foreach (var ghItem in headerItems)
                                        {
                                            // Left-most captions are skipped here and positioned
                                            // separately below, after the leftmost occupied column
                                            // is known.
                                            if (!((GroupHeaderItem)ghItem).IsLeftMostCaption)
                                            {
                                                var itemCopy = ((GroupHeaderItem)ghItem).Clone();
                                                // Items with a negative OriginalColumnIndex are not
                                                // tied to a column and keep the grid placement
                                                // copied from the template.
                                                if(((GroupHeaderItem) ghItem).OriginalColumnIndex >= 0)
                                                {
                                                    // the header item used by the header helper is bound to the original
                                                    // column. once the original column is moved,
                                                    // the binding doesn't update. as shown if the UI below,
                                                    // the header item for column 3 got displaced because column 3 moved to another
                                                    // cell.
                                                    //
                                                    //    Column 1    |     Column 2    |     Column 3   |    Column 4
                                                    //    Header 1    |     Header 2    |     -- no header for column 3
                                                    // ----------------------------Grid-----------------------------------


                                                    var reportColumn = Columns.SingleOrDefault(c => c.OriginalIndex == ((GroupHeaderItem) ghItem).OriginalColumnIndex);
                                                    // SingleOrDefault throws if two columns share an
                                                    // OriginalIndex, and with no match the copy keeps
                                                    // its cloned column. For example, an item for
                                                    // original column 2 that is now displayed first gets
                                                    // ColumnIndex 0, and it is hidden whenever that
                                                    // column is hidden.
                                                    if(reportColumn != null)
                                                    {
                                                        itemCopy.ColumnIndex = reportColumn.DisplayIndex;
                                                        itemCopy.Visibility = reportColumn.Visibility;
                                                    }
                                                }
                                                // The copy, not the template item, goes into the new
                                                // grid, so the template's own control is never
                                                // reparented.
                                                headerGrid.Children.Add(itemCopy);
                                            }
                                        }

                                        // This lazy query over the original items is re-run by
                                        // each Count and foreach below. The descending order puts
                                        // the caption with the highest original index nearest the
                                        // first placed item.
                                        var leftCaptions = headerItems.OfType<GroupHeaderItem>()
                                            .Where(f => f.IsLeftMostCaption)
                                            .OrderByDescending(f => f.OriginalColumnIndex);

                                        // Also lazy. At this point the grid holds only the
                                        // non-caption copies, so this is the set of placed items.
                                        var others = headerGrid.Children.OfType<GroupHeaderItem>()
                                            .Where(f => !f.IsLeftMostCaption);

                                        if(others.Any())
                                        {
                                            // The leftmost grid column occupied by a placed item,
                                            // read from the Grid.Column attached property.
                                            var minColumn = others.Min(f => (int)f.GetValue(Grid.ColumnProperty));
                                            // Captions are placed only when there is one free
                                            // column per caption to the left. For example,
                                            // minColumn 3 with 2 captions puts them in columns 2
                                            // and 1, while minColumn 1 with 2 captions places
                                            // none. With no captions, the count is 0 and the loop
                                            // below does nothing.
                                            if(minColumn >= leftCaptions.Count())
                                            {
                                                // since we've already assigned which  column the caption will start at
                                                // we need to take that index and start going left (i.e minColumn-1)

                                                int currCol = minColumn - 1;
                                                foreach(var cap in leftCaptions)
                                                {
                                                    if(currCol >= 0)
                                                    {
                                                        var captionCopy = cap.Clone();
                                                        // After the caption is loaded and measured, this
                                                        // handler widens it by one column toward the left if
                                                        // its rendered width exceeds the width of the
                                                        // columns it covers. For star-sized columns,
                                                        // Width.Value is the star weight, not a pixel count.
                                                        captionCopy.Loaded += (fs, fe) =>
                                                        {
                                                            var fixedItem = fs as GroupHeaderItem;

                                                            if (fixedItem == null)
                                                            {
                                                                return;
                                                            }

                                                            var iColumnIndex = fixedItem.ColumnIndex;
                                                            var iColSpan = fixedItem.ColumnSpan;

                                                            double totalWidth = 0;

                                                            // The loop walks left from ColumnIndex for
                                                            // ColumnSpan columns and skips negative indexes. For
                                                            // example, index 3 with span 2 sums the widths of
                                                            // columns 3 and 2.
                                                            for (int colIndex = iColumnIndex; colIndex > iColumnIndex - iColSpan; colIndex--)
                                                            {
                                                                if (colIndex >= 0)
                                                                {
                                                                    totalWidth += headerGrid.ColumnDefinitions[colIndex].Width.Value;
                                                                }
                                                            }

                                                            // At most one column is added per Loaded event. A
                                                            // caption already at column 0 is never moved further
                                                            // left.
                                                            if (totalWidth < fixedItem.ActualWidth && iColumnIndex > 0)
                                                            {
                                                                fixedItem.ColumnSpan++;
                                                                fixedItem.ColumnIndex = iColumnIndex - 1;
                                                            }
                                                        };

                                                        // Each caption starts one column wide. The first is
                                                        // placed at minColumn - 1 and each later one a
                                                        // column further left.
                                                        captionCopy.ColumnSpan = 1;
                                                        captionCopy.ColumnIndex = currCol;

                                                        headerGrid.Children.Add(captionCopy);
                                                        currCol--;
                                                    }
                                                }
                                            }
                                        }
                                        // The PART panel is detached from the template root so
                                        // that it can be added elsewhere by the caller.
                                        var parent = VisualTreeHelper.GetParent(headerGridHelper) as Panel;
                                        if (parent != null)
                                        {
                                            parent.Children.Remove(headerGridHelper);
                                        }
                                        ((Border)headerGridHelper.Children[0]).Child = headerGrid;
                                    }
                                }
                            }

                            // Runs whether or not the items were rebuilt. When the block above
                            // already detached the panel, there is no parent and nothing happens.
                            var parentPanel = VisualTreeHelper.GetParent(headerGridHelper) as Panel;
                            if (parentPanel != null)
                            {
                                parentPanel.Children.Remove(headerGridHelper);
                            }
                        }

                        // Returns the PART panel, now holding the new grid when items were found,
                        // or null when the template has no panel with that name.
                        return headerGridHelper;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Follows the same steps as Header, with these differences: columns get fixed widths from
        /// ActualWidth, the grid has five rows, copies keep their cloned visibility, caption
        /// widening runs on DataContextChanged, and a single caption spans every free column to the
        /// left.
        /// </summary>
        public FrameworkElement Footer
        {
            get
            {
                if(ContainerTemplate != null)
                {
                    var panel = ContainerTemplate.LoadContent() as Panel;

                    if(panel != null)
                    {
                        var footerGrid = new Grid {SnapsToDevicePixels = true};

                        foreach(var c in Columns.OrderBy(c => c.DisplayIndex))
                        {
                            if(c.Visibility == Visibility.Visible)
                            {
                                // ActualWidth is the laid-out pixel width, so a column that has
                                // not been measured yet contributes 0.
                                footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(c.ActualWidth + (0)) });
                            }
                            else
                            {
                                footerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0) });
                            }
                            
                        }

                        // Five default RowDefinitions share the height equally as star rows. Each
                        // copied item's cloned Grid.Row chooses its row.
                        for(int i = 0; i < 5; i++)
                        {
                            footerGrid.RowDefinitions.Add(new RowDefinition());
                        }

                        var footerGridHelper = panel.Children.Cast<FrameworkElement>()
                            .SingleOrDefault(e => e.Name == PART_FOOTER_GRID_NAME) as Panel;

                        if (footerGridHelper != null)
                        {
                            var footerGridHelperBorder = footerGridHelper.Children[0] as Border;

                            if (footerGridHelperBorder != null)
                            {
                                // Here the Border must wrap a FooterControl whose Tag holds
                                // FooterItem entries, and any other entry type makes the casts
                                // below throw.
                                var footerItemsHelperControl = footerGridHelperBorder.Child as FooterControl;

                                if (footerItemsHelperControl != null)
                                {
                                    var footerItems = footerItemsHelperControl.Tag as IEnumerable;
                                    if (footerItems != null)
                                    {
                                        foreach (var ghItem in footerItems)
                                        {
                                            if (!((FooterItem)ghItem).IsLeftMostCaption)
                                            {
                                                var itemCopy = ((FooterItem)ghItem).Clone();
                                                if(((FooterItem)ghItem).OriginalColumnIndex >= 0)
                                                {
                                                    //the header item used by the header helper is bound to the original
                                                    //column. once the original column is moved orders are changed,
                                                    //the binding doesn't update. as shown if the UI below,
                                                    //the header item for column 3 got displaced because column 3 moved to another 
                                                    //cell.
                                                    //
                                                    //    Column 1    |     Column 2    |     Column 3   |    Column 4
                                                    //    Footer 1    |     Footer 2    |     -- no Header for column 3
                                                    // ----------------------------Grid-----------------------------------

                                                    var reportColumn = Columns.SingleOrDefault(c => c.OriginalIndex == ((FooterItem)ghItem).OriginalColumnIndex);
                                                    if(reportColumn != null)
                                                    {
                                                        // Only the column index follows the report column.
                                                        // Unlike the header items, the copy keeps the
                                                        // visibility cloned from the template.
                                                        itemCopy.ColumnIndex = reportColumn.DisplayIndex;
                                                    }
                                                }
                                                footerGrid.Children.Add(itemCopy);
                                            }
                                        }


                                        var leftCaptions = footerItems.OfType<FooterItem>()
                                            .Where(f => f.IsLeftMostCaption)
                                            .OrderByDescending(f => f.OriginalColumnIndex);

                                        var others = footerGrid.Children.OfType<FooterItem>().Where(f => !f.IsLeftMostCaption);

                                        if(others.Any())
                                        {
                                            // As in Header, this is the leftmost grid column among
                                            // the placed items, and captions are placed only if at
                                            // least one free column per caption lies to its left.
                                            var minColumn = others.Min(f => (int)f.GetValue(Grid.ColumnProperty));

                                            if(minColumn >= leftCaptions.Count())
                                            {
                                                //since we've already assigned which  column the caption will start at 
                                                //we need to take that index and start going left (i.e minColumn-1)

                                                var currCol = minColumn - (1);
                                                foreach(var cap in leftCaptions)
                                                {
                                                    if(currCol >= 0)
                                                    {
                                                        var captionCopy = cap.Clone();

                                                        // The width check runs when the DataContext changes
                                                        // rather than on Loaded. An item whose ActualWidth
                                                        // is still 0 at that moment is not widened.
                                                        captionCopy.DataContextChanged += (fs, fe) =>
                                                        {
                                                            var fixedItem = fs as FooterItem;

                                                            if (fixedItem == null)
                                                            {
                                                                return;
                                                            }

                                                            var iColumnIndex = fixedItem.ColumnIndex;
                                                            var iColSpan = fixedItem.ColumnSpan;

                                                            double totalWidth = 0;

                                                            for (int colIndex = iColumnIndex; colIndex > iColumnIndex - iColSpan; colIndex--)
                                                            {
                                                                if (colIndex >= 0)
                                                                {
                                                                    totalWidth += footerGrid.ColumnDefinitions[colIndex].Width.Value;
                                                                }
                                                            }

                                                            if (totalWidth < fixedItem.ActualWidth && iColumnIndex > 0)
                                                            {
                                                                fixedItem.ColumnSpan++;
                                                                fixedItem.ColumnIndex = iColumnIndex - 1;
                                                            }
                                                        };

                                                        // A lone caption spans every column left of the
                                                        // first item. For example, minColumn 3 gives span 3
                                                        // starting at column 0. Several captions get one
                                                        // column each, moving left from minColumn - 1.
                                                        if (leftCaptions != null && leftCaptions.Count() == 1)
                                                        {
                                                            captionCopy.ColumnSpan = currCol + 1;
                                                            captionCopy.ColumnIndex = 0;
                                                        }
                                                        else
                                                        {
                                                            captionCopy.ColumnSpan = 1;
                                                            captionCopy.ColumnIndex = currCol;
                                                        }

                                                        footerGrid.Children.Add(captionCopy);

                                                        currCol--;
                                                    }
                                                }
                                            }
                                        }
                                        var parent = VisualTreeHelper.GetParent(footerGridHelper) as Panel;
                                        if (parent != null)
                                        {
                                            parent.Children.Remove(footerGridHelper);
                                        }
                                        ((Border)footerGridHelper.Children[0]).Child = footerGrid;
                                    }
                                }
                            }

                            // The panel is detached from its logical parent here, in the same way
                            // Header detaches its panel from the visual parent.
                            var parentPanel = footerGridHelper.Parent as Panel;
                            if (parentPanel != null)
                            {
                                parentPanel.Children.Remove(footerGridHelper);
                            }
                        }
                        
                        return footerGridHelper;
                    }
                }

                return null;
            }
        }

    }
}
