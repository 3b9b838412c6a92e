/*
 * Builds a footer row from a set of template FooterItem elements. On Loaded, the control checks
 * that Tag holds an ICollectionView of templates. It then installs a FooterGrid panel and adds one
 * copied FooterItem per template to Items. Each copy takes the template's text, layout, font and
 * Calc handlers. Its visibility follows the DataGridTextColumn in ColumnsDef whose binding path
 * equals the template's DataProperty. In print mode each copy also runs its Calc handlers right
 * away and may take fixed text from its DataContext's Name member.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{    
    public class FooterControl : ItemsControl
    {
        public FooterControl()
        {
            Loaded += new RoutedEventHandler(FooterControl_Loaded);
        }

        /// <summary>
        /// Becomes true only after a render with a non-null Tag. A Loaded event that arrives while
        /// Tag is null leaves it false, so a later Loaded can still build the footer.
        /// </summary>
        private bool _isLoaded;
        void FooterControl_Loaded(object sender, RoutedEventArgs e)
        {
            if ((!_isLoaded) && (this.Tag != null))
            {
                // The panel template is installed first, so the copies added by RenderPrint are
                // laid out by a FooterGrid rather than the default panel.
                CreateItemsPanelTemplate();
                RenderPrint(false);
                _isLoaded = true;
            }
        }

        public void RenderPrint(bool printMode)
        {            
            // Tag must be an ICollectionView whose elements are FooterItem. Items is not cleared
            // here, so each call appends another full set of copies.
            foreach (var item in this.Tag as ICollectionView)
            {                                
                FooterItem footerItem = item as FooterItem;
                FooterItem newFooterItem = new FooterItem();
                if (!(footerItem.Name.IsBlank()))
                    newFooterItem.Tag = footerItem.Name;
                newFooterItem.CalcStringFormat = footerItem.CalcStringFormat;
                newFooterItem.Type = footerItem.Type;
                newFooterItem.CalcType = footerItem.CalcType;
                newFooterItem.DataProperty = footerItem.DataProperty;
                newFooterItem.IsDrillDownEnabled = footerItem.IsDrillDownEnabled;
                // The template's ParentBinding is reused, so the copy's text uses the same path
                // but resolves it against the copy's own data context. Unbound templates pass on
                // their current text value instead.
                if (footerItem.GetBindingExpression(TextBlock.TextProperty) != null)
                {
                    newFooterItem.SetBinding(TextBlock.TextProperty, (footerItem.GetBindingExpression(TextBlock.TextProperty).ParentBinding));
                }
                else
                {
                    newFooterItem.SetValue(TextBlock.TextProperty, footerItem.GetValue(TextBlock.TextProperty));
                }                                              
               
                // SingleOrDefault throws if two text columns bind the same path. Columns that are
                // not text columns, or have no Binding with a path, are skipped.
                DataGridTextColumn column = ColumnsDef.OfType<DataGridTextColumn>().SingleOrDefault(c => c.Binding is Binding && ((Binding)c.Binding).Path != null && String.Compare(((Binding)c.Binding).Path.Path, footerItem.DataProperty) == 0);
                if (column != null)
                {
                    // The binding's source is the column itself, so hiding or showing that grid
                    // column hides or shows this footer cell with it.
                    newFooterItem.SetBinding(FooterItem.VisibilityProperty, new Binding("Visibility") { Source = column });
                }
                else
                {
                    newFooterItem.Visibility = footerItem.Visibility;
                }
                                                
                // The Grid attached values are copied so the FooterGrid panel puts the copy in the
                // same row, column and span as its template.
                newFooterItem.SetValue(Grid.ColumnProperty, footerItem.GetValue(Grid.ColumnProperty));
                newFooterItem.OriginalColumnIndex = footerItem.OriginalColumnIndex;
                newFooterItem.SetValue(Grid.RowProperty, footerItem.GetValue(Grid.RowProperty));
                newFooterItem.SetValue(Grid.ColumnSpanProperty, footerItem.GetValue(Grid.ColumnSpanProperty));                
                newFooterItem.SetValue(FooterItem.WidthProperty, footerItem.GetValue(FooterItem.WidthProperty));
                newFooterItem.SetValue(FooterItem.MarginProperty, footerItem.Margin);
                newFooterItem.Width = footerItem.Width;
                newFooterItem.Height = footerItem.Height;
                newFooterItem.HorizontalAlignment = footerItem.HorizontalAlignment;
                newFooterItem.VerticalAlignment = footerItem.VerticalAlignment;
                newFooterItem.TextAlignment = footerItem.TextAlignment;
                newFooterItem.FontFamily = footerItem.FontFamily;
                newFooterItem.FontSize = footerItem.FontSize;
                newFooterItem.FontStretch = footerItem.FontStretch;
                newFooterItem.FontStyle = footerItem.FontStyle;
                newFooterItem.FontWeight = footerItem.FontWeight;
                newFooterItem.Foreground = footerItem.Foreground;
                newFooterItem.Style = footerItem.Style;

                // Each Calc handler of the template is attached to the copy, so RaiseCalcEvent on
                // the copy runs the same calculations.
                foreach (GroupFooterTextCalcEventHandler handler in footerItem.CalcHandlers)
                {
                    newFooterItem.Calc += handler;
                }

                Items.Add(newFooterItem);
                if (printMode)
                {
                    newFooterItem.RaiseCalcEvent();

                    if (newFooterItem.GetBindingExpression(TextBlock.TextProperty) != null)
                    {
                        // Only bound copies are looked up. A non-null Name value from the
                        // DataContext is written as the literal Text of the copy. A null value
                        // leaves the bound text as it was.
                        Object text = DataBinder.Eval(newFooterItem.DataContext, "Name");
                        if (text != null)
                            newFooterItem.Text = text.ToString();
                    }                    
                }

                // Right-aligned text also pushes the whole element to the right edge of its grid
                // cell.
                if (footerItem.TextAlignment == TextAlignment.Right)
                {
                    newFooterItem.HorizontalAlignment = HorizontalAlignment.Right;
                }
                
                // A fixed 4-pixel left and right margin replaces the margin copied from the
                // template earlier in the loop.
                newFooterItem.Margin = new Thickness(4, 0, 4, 0);
            }
        }

        /// <summary>
        /// Evaluates a binding path against any object by binding a temporary DependencyObject to
        /// it and reading the value back. For example, EvalBinding(TextBlock.TextProperty, order,
        /// "Customer.Name") gives order.Customer.Name. A path that cannot be resolved leaves the
        /// property's default value.
        /// </summary>
        public static Object EvalBinding(DependencyProperty prop, Object container, string expression)
        {
            Binding binding = new Binding(expression);
            binding.Source = container;

            var dependencyObject = new DependencyObject();
            BindingOperations.SetBinding(dependencyObject, prop, binding);
            return dependencyObject.GetValue(prop);
        }

        private void CreateItemsPanelTemplate()
        {            
            // Each FooterGrid created from this factory binds IsStickToDataGridColumns, and
            // RowCount from Rows, to this control. Later changes to either property therefore
            // reach the live panel.
            FooterGridFactory = new FrameworkElementFactory(typeof(FooterGrid));
            Binding bindingIsStickToDataGridColumns = new Binding("IsStickToDataGridColumns") { Source = this };
            FooterGridFactory.SetBinding(FooterGrid.IsStickToDataGridColumnsProperty, bindingIsStickToDataGridColumns);

            Binding bindingRow = new Binding("Rows") { Source = this };
            FooterGridFactory.SetBinding(FooterGrid.RowCountProperty, bindingRow);

            // Seal makes the template read-only once it is assigned as the panel.
            ItemsPanel = new ItemsPanelTemplate(FooterGridFactory);
            ItemsPanel.Seal();               
        }

        private FrameworkElementFactory FooterGridFactory
        {
            get;
            set;
        }

        #region DependencyPropert Collection
        /// <summary>
        /// Holds the grid columns searched by RenderPrint to tie each footer copy's visibility to a
        /// column.
        /// </summary>
        public static DependencyProperty ColumnsDefProperty = DependencyProperty.RegisterAttached("ColumnsDef", typeof(ObservableCollection<DataGridColumn>), typeof(FooterControl), new FrameworkPropertyMetadata(new ObservableCollection<DataGridColumn>(), new PropertyChangedCallback(OnColumnsDefChanged), new CoerceValueCallback(OnColumnsDefCoearceValue)));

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
        #endregion

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);            
        }

        /// <summary>
        /// Passed to the FooterGrid panel through the binding set up in CreateItemsPanelTemplate.
        /// </summary>
        public static DependencyProperty IsStickToDataGridColumnsProperty = DependencyProperty.Register(
            "IsStickToDataGridColumns",
            typeof(bool), typeof(FooterControl), new PropertyMetadata(false)
            );

        public bool IsStickToDataGridColumns
        {
            get { return (bool)GetValue(IsStickToDataGridColumnsProperty); }
            set { SetValue(IsStickToDataGridColumnsProperty, value); }
        }

        /// <summary>
        /// Becomes the panel's RowCount, which is the number of row definitions it creates. The
        /// default is one row.
        /// </summary>
        public static readonly DependencyProperty RowsProperty =
            DependencyProperty.Register("Rows", typeof(int), typeof(FooterControl),
            new UIPropertyMetadata(1)
            );
                        
        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

    }
}
