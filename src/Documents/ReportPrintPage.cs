/*
 * Represents one printed report page that collects measured data visuals, such as grid rows and
 * column header presenters, while counting down the vertical space left for them, and later
 * redraws them as static drawings. The constructor sets AvailableDataAreaHeight; a paginating
 * caller tests fit with CanAddDataVisual and then calls AddDataVisual, which subtracts each item's
 * height. When the page loads, RenderPrintPage builds BodyVisual from the collected visuals plus
 * any above- or below-grid UI elements, records the P13 flag from each visual's data, and shows or
 * collapses the P13 footnote in FooterVisual. OnRender paints the page background and an optional
 * text or picture watermark.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Helpers;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Views;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPrintPage : RFPrintPage
    {
        public ReportPrintPage(ReportPageSizeInfo pageSizeInfo) : base(pageSizeInfo)
        {
            RptPageSizeInfo = pageSizeInfo;

            // The lists start empty, so RenderPrintPage still works if nothing is added: it takes
            // its no-UI-elements branch and stacks no data.
            DataVisuals = new List<FrameworkElement>();
            BodyUIElementsAboveDataGrid = new List<UIElement>();
            BodyUIElementsBelowDataGrid = new List<UIElement>();

            // Space for data is the page height minus the top margin, header, the fixed gap below
            // column headers, the footer and the bottom margin; for example a page 1100 high with
            // margins 50 and 50, header 100, gap 10 and footer 60 leaves 830. The gap is the
            // static ColumnHeadersMarginBottom, the same value RenderPrintPage adds to each column
            // headers presenter's height.
            AvailableDataAreaHeight = RptPageSizeInfo.PageSize.Height                      
                                            - (
                                                RptPageSizeInfo.PageMargin.Top
                                                + RptPageSizeInfo.HeaderHeight
                                                + ReportPageSizeInfo.ColumnHeadersMarginBottom
                                                + RptPageSizeInfo.FooterHeight
                                                + RptPageSizeInfo.PageMargin.Bottom
                                              );
        }

        /// <summary>
        /// The body is built when the page's loaded handler fires, from whatever DataVisuals and
        /// the body UI element lists hold by then.
        /// </summary>
        protected override void OnPrintPageLoaded(object sender, RoutedEventArgs e)
        {
            RenderPrintPage();
        }

        /// <summary>
        /// Kept under its report-specific type so rendering can reach the DataGrid margins,
        /// ContentArea, BodyHeight, PageBackground and Watermark.
        /// </summary>
        private ReportPageSizeInfo RptPageSizeInfo { get; set; }

        /// <summary>
        /// Adds a visual and charges its full vertical footprint against AvailableDataAreaHeight:
        /// ActualHeight plus top and bottom margins, plus top and bottom border and padding when it
        /// is a Control. It does not test fit itself, so AvailableDataAreaHeight can go below zero
        /// unless the caller checks CanAddDataVisual first. Example: a row 20 high with margins 2
        /// and 2, borders 1 and 1 and no padding costs 26.
        /// </summary>
        public void AddDataVisual(FrameworkElement dataVisual)
        {
            double height = dataVisual.ActualHeight;
            double margin = dataVisual.Margin.Top + dataVisual.Margin.Bottom;

            // for DataGridColumnHeadersPresenter (with a Control type), its ActualHeight does not include the Height of its children object (i.e. header columns)
            double extraSpace = 0.0;
            if (dataVisual is Control)
            {
                Control controlItem = dataVisual as Control;
                double border = controlItem.BorderThickness.Top + controlItem.BorderThickness.Bottom;
                double padding = controlItem.Padding.Top + controlItem.Padding.Bottom;

                extraSpace = border + padding;
            }
            height += margin + extraSpace;

            // A visual whose total is zero, such as a collapsed one with no margin, is neither
            // kept nor counted, so it is never drawn.
            if (height == 0) return;

            DataVisuals.Add(dataVisual);
            AvailableDataAreaHeight -= height;
        }
        /// <summary>
        /// Visuals in the order they were added; RenderPrintPage stacks them top to bottom in this
        /// order.
        /// </summary>
        public List<FrameworkElement> DataVisuals { get; private set; }


        /// <summary>
        /// The comparison is strict, so an item exactly as tall as the remaining space does not
        /// fit: with 100 left, 100 is rejected and 99.5 accepted.
        /// </summary>
        private bool CanAddDataVisual(double itemheight)
        {
            if (itemheight < AvailableDataAreaHeight) return true;

            return false;
        }
        /// <summary>
        /// Counts ActualHeight plus only the top margin, top border and top padding, while
        /// AddDataVisual charges both top and bottom; the same 20-high row with margins 2 and 2 and
        /// borders 1 and 1 is tested as 23 but charged 26.
        /// </summary>
        public bool CanAddDataVisual(Control uiObject)
        {
            double height = uiObject.ActualHeight
                            + uiObject.Margin.Top
                            + uiObject.BorderThickness.Top
                            + uiObject.Padding.Top;

            return CanAddDataVisual(height);
        }

        /// <summary>
        /// Controls are routed to the Control overload here because a Control held in a
        /// FrameworkElement-typed variable binds to this overload at compile time; other elements
        /// count only ActualHeight and the top margin.
        /// </summary>
        public bool CanAddDataVisual(FrameworkElement uiObject)
        {
            if (uiObject is Control)
            {
                return CanAddDataVisual(uiObject as Control);
            }

            double height = uiObject.ActualHeight + uiObject.Margin.Top;
            return CanAddDataVisual(height);
        }


        /// <summary>
        /// Set in the constructor and lowered by each AddDataVisual; the protected setter lets
        /// subclasses adjust it.
        /// </summary>
        public double AvailableDataAreaHeight { get; protected set; }

        /// <summary>
        /// Strict comparison against AvailableAboveUIItemSpace, so an item exactly equal to the
        /// space left does not fit.
        /// </summary>
        public bool CanAddAboveUIBodyItem(double height)
        {
            if (height < this.AvailableAboveUIItemSpace)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Space left above the data is BodyHeight minus the bottom edge of the above-grid element
        /// with the largest top margin, which is treated as the lowest one because RenderPrintPage
        /// places those elements in a Grid by their margins. Example: BodyHeight 900 and elements
        /// at top margins 0 and 40, the second 30 high, leaves 900 - (30 + 40) = 830. An empty list
        /// leaves the full BodyHeight; every entry must be a FrameworkElement or the Cast throws.
        /// </summary>
        public double AvailableAboveUIItemSpace
        {
            get
            {
                double height = RptPageSizeInfo.BodyHeight;
                if (BodyUIElementsAboveDataGrid != null)
                {
                    // On equal top margins the stable sort keeps insertion order, so the first
                    // such element is used; Take(1) before SingleOrDefault keeps it from throwing
                    // when there are several entries.
                    FrameworkElement last= BodyUIElementsAboveDataGrid.Cast<FrameworkElement>().OrderByDescending(v => v.Margin.Top).Take(1).SingleOrDefault();
                    if (last != null)
                    {
                        // This subtracts the element's height and its top margin.
                        height -= last.ActualHeight + last.Margin.Top;
                    }
                }
                return height;
            }
        }


        /// <summary>
        /// Both lists are filled by callers; RenderPrintPage places the above list when it has
        /// items and uses the below list only when the above list is empty.
        /// </summary>
        public List<UIElement> BodyUIElementsAboveDataGrid { get; private set; }

        public List<UIElement> BodyUIElementsBelowDataGrid { get; private set; }

        /// <summary>
        /// Rebuilds BodyVisual as a Grid holding the body UI elements directly, overlapping as
        /// their own margins place them, plus one StackPanel of drawings made from DataVisuals; the
        /// StackPanel's margin depends on which UI element list was used.
        /// </summary>
        public override void RenderPrintPage()
        {
            Grid body = new Grid();
            StackPanel stackPanel = new StackPanel()
            {
                Background = System.Windows.Media.Brushes.Transparent,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch
            };

            if (BodyUIElementsAboveDataGrid != null && BodyUIElementsAboveDataGrid.Count > 0)
            {
                foreach (UIElement ui in BodyUIElementsAboveDataGrid)
                {
                    // A WPF element can sit in only one parent panel, so it is removed from its
                    // current Panel before being added to the body grid, otherwise Add throws;
                    // every entry must be a FrameworkElement because of the casts.
                    if ( ((FrameworkElement)ui).Parent != null && ((FrameworkElement)ui).Parent is Panel)
                    {
                        ((Panel)((FrameworkElement)ui).Parent).Children.Remove(ui);
                    }
                    body.Children.Add(ui);
                }

                // With elements above the data, the stack takes the grid's left, top and right
                // margins and no bottom margin.
                stackPanel.Margin = new Thickness(RptPageSizeInfo.DataGrid.Margin.Left, RptPageSizeInfo.DataGrid.Margin.Top, RptPageSizeInfo.DataGrid.Margin.Right, 0);
            }
            else if (BodyUIElementsBelowDataGrid != null && BodyUIElementsBelowDataGrid.Any())
            {
                foreach (UIElement ui in BodyUIElementsBelowDataGrid)
                {
                    if (((FrameworkElement)ui).Parent != null && ((FrameworkElement)ui).Parent is Panel)
                    {
                        ((Panel)((FrameworkElement)ui).Parent).Children.Remove(ui);
                    }
                    body.Children.Add(ui);
                }

                // With elements below the data, it takes the left, right and bottom margins and no
                // top margin.
                stackPanel.Margin = new Thickness(RptPageSizeInfo.DataGrid.Margin.Left, 0, RptPageSizeInfo.DataGrid.Margin.Right, RptPageSizeInfo.DataGrid.Margin.Bottom);
            }
            else
            {
                // With no body UI elements the stack stretches to fill the body grid.
                stackPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            }

            foreach (FrameworkElement data in DataVisuals)
            {
                // Each visual is replaced by a ReportDataPrintControl that paints a captured
                // drawing of it, so the page shows a static copy of the live element.
                ReportDataPrintControl control = new ReportDataPrintControl()
                {
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                    Background = System.Windows.Media.Brushes.Transparent
                };

                // data area for clipping                
                Rect dataArea = new Rect(0, 0, RptPageSizeInfo.ContentArea.Width, double.IsNaN(data.Height) ? data.ActualHeight : data.Height); 
                // The clip is the content area width by the visual's explicit Height, or its
                // ActualHeight when Height is NaN (unset); a NaN Height with ActualHeight 24 gives
                // a clip 24 high.
                control.Data = new RectangleGeometry(dataArea);

                DrawingGroup itemDrawingGroup = new DrawingGroup();
                FrameworkElement firstChildItem = null;
                // For a row with visual children the walk starts at the row's first child while
                // offsets stay relative to the row, and that child is also given to the P13 check
                // so its DataContext is examined as well.
                if (data is DataGridRow && VisualTreeHelper.GetChildrenCount(data) > 0)
                {
                    DependencyObject firstChild = VisualTreeHelper.GetChild(data, 0);
                    if (firstChild is FrameworkElement)
                    {
                        firstChildItem = firstChild as FrameworkElement;
                    }
                    UIElement element = firstChild as UIElement;
                    GetDrawingGroup(data, element, itemDrawingGroup);
                }
                else
                {
                    // Any other visual is walked from itself, so its own drawing is included.
                    GetDrawingGroup(data, data, itemDrawingGroup);
                }                
                // Runs per visual so the flag is settled before HandleP13Footnote reads it below.
                P13FootnoteDetectionRoutine(data, firstChildItem);
                control.TargetDrawing = itemDrawingGroup;
                control.Width = RptPageSizeInfo.ContentArea.Width;
                // Added 10 for DataGridColumnHeaderPresenter to compensate extra vertical space due to surrounding group header.
                double height = double.IsNaN(data.Height) ? data.ActualHeight : data.Height;
                // A column headers presenter gets the same extra gap that the constructor reserved
                // through ColumnHeadersMarginBottom.
                if (data is DataGridColumnHeadersPresenter)
                {
                    height += ReportPageSizeInfo.ColumnHeadersMarginBottom;
                }
                control.Height = height;
                // Copying the margin keeps the spacing between stacked drawings the same as in the
                // source layout.
                control.Margin = data.Margin;
                stackPanel.Children.Add(control);
            }

            body.Children.Add(stackPanel);

            // The grid takes the full DataGrid margin, in addition to the StackPanel margins set
            // above.
            body.Margin = RptPageSizeInfo.DataGrid.Margin;
            this.BodyVisual = body;

            // Footnote visibility is set after BodyVisual is assigned and before the base render
            // call, which comes last.
            HandleP13Footnote();

            base.RenderPrintPage();
        }
        

        /// <summary>
        /// Recursively collects the drawings of item and its visual descendants into group, each
        /// translated into the coordinates of parent. parent is passed down unchanged, so it is
        /// always the visual the walk started from, and the parent checks below ask whether the
        /// whole walk is for a column headers presenter. In such a walk only TextBlock drawings are
        /// kept; elsewhere GroupHeaderItem, FooterItem and TextBlockEx drawings are kept only when
        /// Visible.
        /// </summary>
        private static void GetDrawingGroup(UIElement parent, UIElement item, DrawingGroup group)
        {
            // Reset on every call, so only the three type checks below can suppress a drawing.
            var isValidFlag = true;
            // If there are custom column headers, we need to customise the render of DataGridColumnHeaderPresenter            
            if(item is DataGridColumnHeadersPresenter)
            {
                // columnHeadersPresenter is the StackPanel that contains the column headers
                var columnHeadersPresenter = item as DataGridColumnHeadersPresenter;

                // We need to get the actual width of the column headers, including custom headers. First set the default width                
                var actualWidth = columnHeadersPresenter.ActualWidth;

                // Now override the width to the custom column width (if any). The idea is to find the Grid contained within the ColumnHeadersPresenter,
                // and get its desired width, which in turn depends on the width of its contained column headers.
                var grid = columnHeadersPresenter.GetChildByType<Grid>(true);
                // Without an inner Grid the presenter's own ActualWidth is kept.
                if (grid != null)
                {
                    actualWidth = grid.DesiredSize.Width;
                }

                // Now create a custom DrawingGroup and generate a drawing, basically a greyed-out rectangle based on the width and height of the columnHeaderPresenter
                var headerDrawingGroup = new DrawingGroup();

                // This grey background is added to group before any header text, and DrawingGroup
                // children draw in order, so the text lands on top of it.
                var dc = headerDrawingGroup.Append();
                var rect = new Rect(0, 0, actualWidth, columnHeadersPresenter.ActualHeight);
                dc.DrawRectangle(new SolidColorBrush(new Color() { A = 0xff, R = 0xf2, G = 0xf2, B = 0xf2 }), new Pen(), rect);
                dc.Close();

                // Finally add this drawin to the DrawingGroup given to us
                group.Children.Add(headerDrawingGroup);
            }

            // GetDrawing returns only this visual's own content, or null when it draws nothing;
            // child content comes from the recursion further down.
            DrawingGroup itemDrawingGroup = VisualTreeHelper.GetDrawing(item);

            if (itemDrawingGroup != null)
            {
                // The offset of item's origin within parent puts every drawing in one shared
                // space; a cell at 120,0 inside a row is shifted by 120,0.
                Point relativePoint = item.TranslatePoint(new Point(0, 0), parent);
                itemDrawingGroup.Transform = new TranslateTransform(relativePoint.X, relativePoint.Y);


                if(item is TextBlock)
                {
                    var tbItem = item as TextBlock;
                    // A single-line TextBlock with no clip yet, laid out wider than it asked for
                    // and whose drawn text is wider than that desired width, is clipped to its
                    // desired width; with desired 80, actual 120 and drawn bounds 95 the clip is
                    // 80 wide.
                    if (itemDrawingGroup.ClipGeometry == null && tbItem.TextWrapping == TextWrapping.NoWrap)
                    {
                        if (!itemDrawingGroup.Bounds.IsEmpty)
                        {
                            if (tbItem.ActualWidth > tbItem.DesiredSize.Width)
                            {
                                if (itemDrawingGroup.Bounds.Width > tbItem.DesiredSize.Width)
                                {
                                    // so far for ItemControl(report), we have only left alignment, applying clip gemetry by default.                                              
                                    // x y for RectangleGeometry is the relative location to its parent, that are left, and top
                                    var x = 0;
                                    var y = 0;
                                    // The clip sits at 0,0 in the text block's own coordinates,
                                    // since a DrawingGroup applies its ClipGeometry before its
                                    // Transform.
                                    var rect = new RectangleGeometry(new Rect(x, y, tbItem.DesiredSize.Width, tbItem.ActualHeight));
                                    // set the clip geometry as rectangle which has the same width as the parent. Otherwise, the text will be overfilled
                                    itemDrawingGroup.ClipGeometry = rect;
                                }
                            }
                        }
                    }
                }

                //When the parent is DataGridColumnHeadersPresenter, its TextBlock children are headers that might have multiple lines.
                //In this case, we need to display all the headers
                if (parent is DataGridColumnHeadersPresenter && item is TextBlock)
                {
                    group.Children.Add(itemDrawingGroup);
                }
                else if (!(parent is DataGridColumnHeadersPresenter))
                {
                    // Outside header walks every drawing is kept, except that these three types
                    // are dropped when not Visible.
                    if (item is GroupHeaderItem)
                    {
                        isValidFlag = (item as GroupHeaderItem).Visibility == Visibility.Visible;
                    }
                    else if (item is FooterItem)
                    {
                        isValidFlag = (item as FooterItem).Visibility == Visibility.Visible;
                    }
                    else if (item is TextBlockEx)
                    {
                        isValidFlag = (item as TextBlockEx).Visibility == Visibility.Visible;
                    }
                    if (isValidFlag)
                    {
                        group.Children.Add(itemDrawingGroup);
                    }
                }
            }

            // Recursion skips Thumb children in header walks and DataGridRowHeader children
            // elsewhere, and with them their whole subtrees.
            int itemChildCount = VisualTreeHelper.GetChildrenCount(item);
            if (itemChildCount > 0)
            {
                for (int i = 0; i < itemChildCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(item, i);

                    //In case of DataGridColumnHeadersPresenter, the headers need to loard recursively.
                    if (parent is DataGridColumnHeadersPresenter)
                    {
                        //When we use Thumb instead of DataGrid Columns, the row's header will jump out of its parent container due to that DataGridRowHeader's 
                        //responding to Thumb's mouse event cause VisualTreeHelper.hit test jumps.
                        //here we just exclude Thumb from hit test list in case there is child header item exist in report.
                        if (child != null && child is UIElement && !(child is Thumb))
                            GetDrawingGroup(parent, child as UIElement, group);
                    }
                    else
                    {
                        //When we use DataGrid Columns, we can not walk up form the nested row because we need to walk up from the row's header
                        //which will jump out of its parent container by default.
                        if (child != null && child is UIElement && !(child is DataGridRowHeader))
                            GetDrawingGroup(parent, child as UIElement, group);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the page background over the base rendering, then the watermark over that.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // background color 
            if (RptPageSizeInfo.PageBackground != null)
            {
                dc.DrawRectangle(RptPageSizeInfo.PageBackground, new Pen(), new Rect(0, 0, ActualWidth, ActualHeight));
            }            

            // watermark
            if (RptPageSizeInfo != null && RptPageSizeInfo.Watermark != null)
            {
                RFWatermark watermark = RptPageSizeInfo.Watermark;
                if (watermark is RFTextWatermark)
                {
                    RFTextWatermark textWatermark = watermark as RFTextWatermark;
                    if (textWatermark.IsDiagonal)
                    {
                        // A diagonal watermark is rotated 45 degrees counter-clockwise about the
                        // page centre; the matching Pop after the text keeps later drawing
                        // unrotated.
                        dc.PushTransform(new RotateTransform(-45, this.ActualWidth / 2, ActualHeight / 2));
                    }
                    // TextColor must be a SolidColorBrush, since its Color is read through an as
                    // cast; the new brush carries the watermark opacity.
                    var brush = new SolidColorBrush((textWatermark.TextColor as SolidColorBrush).Color)
                    {
                        Opacity = textWatermark.Opacity
                    };                                        
                    FormattedText formattedText = new FormattedText(textWatermark.Text, System.Globalization.CultureInfo.CurrentUICulture,
                                                            FlowDirection.LeftToRight, new Typeface(textWatermark.FontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                                                            textWatermark.FontSize, brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                    // Centred on the page: with a page 800 wide and text 200 wide, x is 300.
                    dc.DrawText(formattedText, new Point(ActualWidth / 2 - formattedText.Width / 2, ActualHeight / 2 - formattedText.Height / 2));

                    if (textWatermark.IsDiagonal)
                    {
                        dc.Pop();
                    }
                }
                else if (watermark is RFPictureWatermark)
                {
                    // type conversion for using Image property.
                    RFPictureWatermark picWatermark = watermark as RFPictureWatermark;

                    // Push the opacity.
                    dc.PushOpacity(picWatermark.Opacity);
                    // The image is stretched over the whole page rectangle while the pushed
                    // opacity is active.
                    dc.DrawImage(picWatermark.Image, new Rect(0, 0, ActualWidth, ActualHeight));

                    // Pop the opacity to restore the drawing context background opacity to 100%.
                    dc.Pop();
                }
            }
        }

        /// <summary>
        /// Sets IsP13FlagOn from the data behind a visual and, for rows, its first child: when a
        /// DataContext is a CollectionViewGroup, the flag comes from the group's Name if that is an
        /// RFDataModel, and otherwise it is on if any RFDataModel item of the group has it on. Only
        /// direct items are scanned, so nested subgroups are not. The early return skips all of
        /// this when the footnote is not handled or the flag is already on.
        /// </summary>
        private void P13FootnoteDetectionRoutine(FrameworkElement item, FrameworkElement firstChild)
        {
            if (!ToHandleP13Footnote || IsP13FlagOn)
            {
                return;
            }

            var itemList = new List<FrameworkElement>()
            {
                item
            };
            if (firstChild != null)
            {
                itemList.Add(firstChild);
            }

            foreach (var frameworkElement in itemList)
            {
                if (frameworkElement.DataContext is CollectionViewGroup)
                {
                    var group = frameworkElement.DataContext as CollectionViewGroup;
                    if (group.Name is RFDataModel)
                    {
                        IsP13FlagOn = (group.Name as RFDataModel).IsP13FlagOn;
                    }

                    if (!IsP13FlagOn)
                    {
                        foreach (var data in group.Items.OfType<RFDataModel>())
                        {
                            IsP13FlagOn = data.IsP13FlagOn;
                            if (IsP13FlagOn)
                            {
                                break;
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Shows or collapses the footnote control in the footer according to IsP13FlagOn. It needs
        /// ToHandleP13Footnote and a non-empty RFControlId, then searches FooterVisual and its
        /// descendant Grids; only direct children of each Grid are matched, and only the first
        /// match in the first Grid that has one is changed.
        /// </summary>
        private void HandleP13Footnote()
        {            
            if (!ToHandleP13Footnote)
            {
                return;
            }

            var rfId = P13Footnote.RFControlId;

            if(string.IsNullOrEmpty(rfId))
            {
                return;
            }

            var tbList = FooterVisual.GetSelfAndChildsByType<Grid>(true);

            if (tbList != null && tbList.Count > 0)
            {
                foreach (var t in tbList)
                {
                    // Matching is by RFControlId among IRFControl children; the found control must
                    // be a UIElement for the cast below.
                    var tb = t.Children.OfType<IRFControl>().Where(ctrl => ctrl.RFControlId == rfId);

                    if (tb.Any())
                    {
                        // set visibility property on found textblock
                        ((UIElement)tb.First()).Visibility = IsP13FlagOn?Visibility.Visible:Visibility.Collapsed;

                        // no need any more for datagrids left, break the outer foreach
                        break;
                    }                    
                }
                
            }

            
        }

        

        

        
    }
}
