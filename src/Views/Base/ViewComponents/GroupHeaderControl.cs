/*
 * An items control that builds group header captions from the GroupHeaderItem templates in its
 * Tag, which must be an ICollectionView. On first load it installs an items panel that creates a
 * GroupHeaderGrid bound to this control's IsStickToDataGridColumns and Rows, then copies each
 * template into a new item. Each copy takes the template's text or text binding, its grid
 * placement, size, font and style. It shows and hides with the ColumnsDef text column bound to the
 * same property path. RenderPrint can be called with printMode set so that bound captions get
 * fixed text.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupHeaderControl : ItemsControl
    {
        /// <summary>
        /// The default collection in the metadata is one instance, shared by every control that
        /// does not set its own ColumnsDef. The change callback does nothing and the coerce
        /// callback passes the value through unchanged.
        /// </summary>
        public static DependencyProperty ColumnsDefProperty =
            DependencyProperty.RegisterAttached("ColumnsDef", typeof(ObservableCollection<DataGridColumn>), typeof(GroupHeaderControl),
            new FrameworkPropertyMetadata(
                new ObservableCollection<DataGridColumn>(),
                OnColumnsDefChanged,
                OnColumnsDefCoearceValue));

        public static DependencyProperty IsStickToDataGridColumnsProperty = DependencyProperty.Register("IsStickToDataGridColumns", typeof(bool), typeof(GroupHeaderControl), new PropertyMetadata(false));
        /// <summary>
        /// Makes the load work run at most once, even when Loaded fires again after the control
        /// re-enters the tree.
        /// </summary>
        bool _isLoaded;
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(int), typeof(GroupHeaderControl), new UIPropertyMetadata(1));

        public GroupHeaderControl()
        {
            Loaded += GroupHeaderControl_Loaded;
        }

        void GroupHeaderControl_Loaded(object sender, RoutedEventArgs e)
        {
            // With no Tag the flag stays unset, so a later Loaded after a Tag is assigned still
            // builds the panel and items.
            if (_isLoaded || Tag == null)
            {
                return;
            }

            CreateItemsPanelTemplate();
            RenderPrint(false);

            _isLoaded = true;
        }

        /// <summary>
        /// Appends a copy of every GroupHeaderItem in the Tag view to Items and skips other
        /// objects. Items is not cleared first, so each call adds another full set of copies.
        /// </summary>
        public void RenderPrint(bool printMode)
        {
            if (Tag == null)
            {
                return;
            }

            // Tag must be an ICollectionView here; any other non-null value makes this cast throw.
            foreach (object fo in (ICollectionView) Tag)
            {
                var original = fo as GroupHeaderItem;
                if (original != null)
                {
                    var fi = new GroupHeaderItem();

                    // A non-blank template name is carried over in the copy's Tag.
                    if (!((FrameworkElement) original).Name.IsBlank())
                    {
                        ((FrameworkElement) fi).Tag = ((FrameworkElement) original).Name;
                    }

                    fi.Type = original.Type;
                    fi.DataProperty = original.DataProperty;
                    fi.IsDrillDownEnabled = original.IsDrillDownEnabled;

                    // A bound text is copied as the same Binding, so the copy resolves it against
                    // its own DataContext; otherwise the template's current literal text is
                    // copied.
                    if (((FrameworkElement) original).GetBindingExpression(TextBlock.TextProperty) != null)
                    {
                        ((FrameworkElement) fi).SetBinding(TextBlock.TextProperty,
                                                           ((FrameworkElement) original).GetBindingExpression(TextBlock.TextProperty).ParentBinding);
                    }
                    else
                    {
                        ((DependencyObject) fi).SetValue(TextBlock.TextProperty, ((DependencyObject) original).GetValue(TextBlock.TextProperty));
                    }

                    // Matches the caption to the text column bound to the same path, so it shows
                    // and hides with that column. SingleOrDefault throws if two columns share the
                    // path; columns that are not text columns, or have no Binding with a path,
                    // are skipped.
                    var column = ColumnsDef.OfType<DataGridTextColumn>().SingleOrDefault(c => c.Binding is Binding && ((Binding) c.Binding).Path != null && string.Compare(((Binding) c.Binding).Path.Path, original.DataProperty) == 0);
                    // With no matching column, the template's visibility is copied once and does
                    // not follow later changes.
                    if (column != null)
                    {
                        ((FrameworkElement) fi).SetBinding(UIElement.VisibilityProperty, new Binding("Visibility") {Source = column});
                    }
                    else
                    {
                        ((UIElement) fi).Visibility = ((UIElement) original).Visibility;
                    }

                    ((DependencyObject) fi).SetValue(Grid.ColumnProperty, ((DependencyObject) original).GetValue(Grid.ColumnProperty));
                    // The grid row, column, span, width and margin are copied so the
                    // GroupHeaderGrid places the copy in the same cell and span as its template.
                    fi.OriginalColumnIndex = original.OriginalColumnIndex;
                    ((DependencyObject) fi).SetValue(Grid.RowProperty, ((DependencyObject) original).GetValue(Grid.RowProperty));
                    ((DependencyObject) fi).SetValue(Grid.ColumnSpanProperty, ((DependencyObject) original).GetValue(Grid.ColumnSpanProperty));
                    ((DependencyObject) fi).SetValue(WidthProperty, ((DependencyObject) original).GetValue(WidthProperty));
                    ((DependencyObject) fi).SetValue(MarginProperty, ((FrameworkElement) original).Margin);

                    ((FrameworkElement) fi).Width = ((FrameworkElement) original).Width;
                    ((FrameworkElement) fi).Height = ((FrameworkElement) original).Height;
                    ((FrameworkElement) fi).HorizontalAlignment = ((FrameworkElement) original).HorizontalAlignment;
                    ((FrameworkElement) fi).VerticalAlignment = ((FrameworkElement) original).VerticalAlignment;
                    fi.TextAlignment = original.TextAlignment;
                    fi.FontFamily = original.FontFamily;
                    fi.FontSize = original.FontSize;
                    fi.FontStretch = original.FontStretch;
                    fi.FontStyle = original.FontStyle;
                    fi.FontWeight = original.FontWeight;
                    fi.Foreground = original.Foreground;
                    fi.TextWrapping = original.TextWrapping;
                    ((FrameworkElement) fi).Style = ((FrameworkElement) original).Style;

                    Items.Add(fi);

                    // In print mode a bound caption gets the Name value evaluated from its
                    // DataContext. Setting Text as a local value replaces the binding, and a null
                    // Name leaves the binding in place.
                    if (printMode && ((FrameworkElement) fi).GetBindingExpression(TextBlock.TextProperty) != null)
                    {
                        var value = DataBinder.Eval(((FrameworkElement) fi).DataContext, "Name");
                        if (value != null)
                        {
                            fi.Text = value.ToString();
                        }
                    }

                    // Right-aligned text also right-aligns the element itself, overriding the
                    // alignment copied above.
                    if (original.TextAlignment == TextAlignment.Right)
                    {
                        ((FrameworkElement) fi).HorizontalAlignment = HorizontalAlignment.Right;
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates a binding path against an object by binding a throwaway DependencyObject to it
        /// and reading the result back. Example: EvalBinding(TextBlock.TextProperty, item, "Name")
        /// returns item's Name as the Text property would receive it.
        /// </summary>
        public static object EvalBinding(DependencyProperty prop, object container, string expression)
        {
            var b = new Binding(expression) {Source = container};

            var target = new DependencyObject();

            BindingOperations.SetBinding(target, prop, b);

            return target.GetValue(prop);
        }

        /// <summary>
        /// Each GroupHeaderGrid the template creates binds its IsStickToDataGridColumns and
        /// RowCount to this control, so Rows here sets the grid's row count.
        /// </summary>
        private void CreateItemsPanelTemplate()
        {
            GroupHeaderGridFactory = new FrameworkElementFactory(typeof(GroupHeaderGrid));

            GroupHeaderGridFactory.SetBinding(GroupHeaderGrid.IsStickToDataGridColumnsProperty, new Binding("IsStickToDataGridColumns") { Source = this });
            GroupHeaderGridFactory.SetBinding(GroupHeaderGrid.RowCountProperty, new Binding("Rows") { Source = this });

            ItemsPanel = new ItemsPanelTemplate(GroupHeaderGridFactory);

            ItemsPanel.Seal();
        }

        private FrameworkElementFactory GroupHeaderGridFactory { get; set; }

        public ObservableCollection<DataGridColumn> ColumnsDef
        {
            get { return (ObservableCollection<DataGridColumn>)GetValue(ColumnsDefProperty); }
            set { SetValue(ColumnsDefProperty, value); }
        }

        private static void OnColumnsDefChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

        }

        private static object OnColumnsDefCoearceValue(DependencyObject obj, object o)
        {
            return o;
        }

        public bool IsStickToDataGridColumns
        {
            get { return (bool)GetValue(IsStickToDataGridColumnsProperty); }
            set { SetValue(IsStickToDataGridColumnsProperty, value); }
        }

        /// <summary>
        /// Defaults to 1; it is passed on to the panel grid's RowCount.
        /// </summary>
        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }
    }
}
