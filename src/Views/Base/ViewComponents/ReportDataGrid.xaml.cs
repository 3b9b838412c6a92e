/*
 * Report grid that stops the user from sorting by header click and marks columns as restricted
 * from ProductRestrictionsAttribute on the bound model property. It also gathers cell content
 * margins from the first realized row, clears the filler header text on first render, and maps
 * Shift or Alt with the wheel to horizontal scrolling. Left clicks on a cell, a group footer or a
 * group header become ReportDrilldown events. The restriction pass runs from Loaded and is marked
 * done only when the DataContext supplies a data view model, so a Loaded without one is retried
 * later.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Utilities;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;
using System.Reflection;
using System.Linq;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

/// <summary>
/// Interaction logic for ReportDataGrid.xaml
/// </summary>
public partial class ReportDataGrid : DataGrid
{
    #region Constants

    //.. [内置]滚动条控件名
    private const string BuiltInScrollViewerName = "DG_ScrollViewer";

    #endregion Constants

    #region Fields

    /// <summary>
    /// This flag is set only after a full restriction pass, so it stays false while the view model
    /// or data view model is missing.
    /// </summary>
    private bool _hasLoaded;

    /// <summary>
    /// Keys are column positions in the first row's cells presenter, and values are margins summed
    /// from the cell content up to and including the cell.
    /// </summary>
    private Dictionary<int, Thickness> _columnsMargin;

    /// <summary>
    /// This flag makes HideUndesiredColumn run once, on the first OnRender.
    /// </summary>
    private bool _isUndesiredColumnHandled;

    #endregion Fields

    #region Constructor

    public ReportDataGrid()
    {
        // In the designer the constructor returns before InitializeComponent and before any
        // handler is wired.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        InitializeComponent();

        RowHeaderWidth = 0;

        Sorting += OnReportColumnSelected;

        ColumnHeaderStyle = StyleHelper.Instance.GetStyle("ColumnHeaderStyle");

        ColumnReordered += ReportDataGrid_ColumnReordered;
        ColumnDisplayIndexChanged += ReportDataGrid_ColumnDisplayIndexChanged;
        Loaded += OnReportDataGridLoaded;
    }

    private void ReportDataGrid_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
    {
        if (ColumnIndexChanged != null)
            ColumnIndexChanged(this, e);
    }

    private void OnReportDataGridLoaded(object sender, RoutedEventArgs e)
    {
        //.. 限制在从模型生成的时候执行，并且执行过一次
        if (_hasLoaded)
        {
            return;
        }

        //.. 当没有ReportViewModel或者没有DataViewModel的时候暂不处理，直接返回并且不设置已加载标记...
        var vm = DataContext as IReportWorkspaceViewModel;
        if (vm == null || vm.DataViewModel == null)
        {
            return;
        }

        //.. 当前DataModel的类型
        Type modelType = vm.DataViewModel.DataModelType;

        //.. 如果要添加一些相关替代列的可见性处理请在这个循环里面添加...
        foreach (ReportColumn column in Columns.OfType<ReportColumn>())
        {
            //.. 只处理有绑定路径的列...
            string bindingPath = column.BindingPathName;
            if (string.IsNullOrEmpty(bindingPath))
            {
                continue;
            }

            //.. 针对路径形式的绑定
            var properties = bindingPath.Split(new char[] { '.' });//.. 路径分段...
            if (properties.Length == 0)
            {
                continue;
            }

            //.. 实体类型对应的属性名
            PropertyInfo pInfo = modelType.GetProperty(properties[0]);
            if (pInfo == null)
            {
                continue;
            }

            //.. Path可能为一个对象路径，则不断深入获得目标属性
            int Length = properties.Count();
            int i = 1;
            // The loop descends only while the property type's direct base is RFDataModel and
            // segments remain. A property carrying ProductRestrictionsAttribute is not descended
            // into, so its attributes decide the column. Trace for "Customer.Name": Customer has
            // no attribute, so pInfo becomes Name and the loop ends with Length 1. If Customer had
            // the attribute, pInfo would stay Customer.
            while (pInfo.PropertyType.BaseType == typeof(RFDataModel) && Length > 1)
            {
                if (pInfo.GetCustomAttributes(typeof(ProductRestrictionsAttribute), true).Length == 0)
                {
                    pInfo = pInfo.PropertyType.GetProperty(properties[i]);
                    if (pInfo == null)
                    {
                        // A missing segment leaves pInfo null, so the column below is skipped.
                        break;
                    }
                }

                i++;
                Length--;
            }

            if (pInfo != null)
            {
                SetProductBasedColumnVisibility(pInfo, column);
            }
        }

        _hasLoaded = true;
    }

    //.. 根据属性上的产品限制特性设置列的受限状态
    private static void SetProductBasedColumnVisibility(PropertyInfo propInfo, ReportColumn column)
    {
        // Passing true includes attributes inherited from overridden properties.
        object[] attributes = propInfo.GetCustomAttributes(typeof(ProductRestrictionsAttribute), true);
        if (attributes.Length == 0)
        {
            return;
        }

        var restrictions = attributes.Cast<ProductRestrictionsAttribute>();

        // A column is restricted if any attribute matches the current product code, else the
        // compliance region, else any attribute marks it multi-currency dependent while
        // multi-currency is off. Columns with no attributes keep their existing IsRestricted
        // value.
        column.IsRestricted = restrictions.Any(p => p.Product == RFResourcesProductInfo.Current.ProductCode);

        if (!column.IsRestricted)
        {
            column.IsRestricted = restrictions.Any(p => p.Region == RFResourcesProductInfo.Current.ComplianceRegion);
        }

        if (!column.IsRestricted && !RFDataViewModelFactory.UseMultiCurrency)
        {
            column.IsRestricted = restrictions.Any(p => p.IsMultiCurrencyDependent);
        }
    }
    #endregion Constructor

    /// <summary>
    /// Drill down component
    /// </summary>
    public event ReportDrilldownEventHandler ReportDrilldown;

    private static void OnReportColumnSelected(object sender, DataGridSortingEventArgs e)
    {   
        // Marking the Sorting event handled cancels the DataGrid's built-in sort on a header
        // click.
        e.Handled = true;
    }

    public Dictionary<int, Thickness> ColumnsMargin
    {
        get
        {
            //.. 延迟加载
            if (_columnsMargin == null || _columnsMargin.Count == 0)
            {
                LoadColumnsMargin();
            }
            return _columnsMargin;
        }
    }

    public void LoadColumnsMargin()
    {
        if (_columnsMargin == null)
        {
            _columnsMargin = new Dictionary<int, Thickness>();
        }

        // Rows not yet generated give null from ContainerFromIndex and are skipped. The method
        // returns after the first realized row even if it gathered nothing.
        for (int i = 0; i < Items.Count; ++i)
        {
            DependencyObject dobj = ItemContainerGenerator.ContainerFromIndex(i);
            if (dobj is DataGridRow)
            {
                DataGridCellsPresenter presenter = dobj.GetChildByType<DataGridCellsPresenter>(true);
                if (presenter != null)
                {
                    for (int j = 0; j < presenter.Items.Count; ++j)
                    {
                        // Existing entries are kept, so a later call only fills columns that are
                        // still missing.
                        if (!_columnsMargin.ContainsKey(j))
                        {
                            DependencyObject dobj2 = presenter.ItemContainerGenerator.ContainerFromIndex(j);
                            if (dobj2 is DataGridCell)
                            {
                                DataGridCell cell = dobj2 as DataGridCell;
                                if (cell.Content != null && cell.Content is FrameworkElement)
                                {
                                    FrameworkElement element = cell.Content as FrameworkElement;
                                    Thickness thk = new Thickness();
                                    // This walks from the cell content up through its visual
                                    // parents, adding each margin, and stops after the
                                    // DataGridCell, at a parent that is not a FrameworkElement, or
                                    // at the root. For example, a TextBlock with margin (2,0,2,0)
                                    // in a Border with (1,1,1,1) in a cell with no margin gives
                                    // (3,1,3,1).
                                    do
                                    {
                                        thk = MergeThickness(thk, element.Margin);
                                        //.. Cell是包裹元素
                                        if (element is DataGridCell)
                                            break;

                                        DependencyObject dparent = VisualTreeHelper.GetParent(element);
                                        if (dparent == null || !(dparent is FrameworkElement))
                                            break;

                                        element = dparent as FrameworkElement;
                                    } while (element != null);

                                    _columnsMargin.Add(j, thk);
                                }
                            }
                        }
                    }
                }
                return;//.. 第一行row必然存在，DG默认有行的高度
            }
        }
    }

    /// <summary>
    /// Each side of thickness2 is added only when GetUIUsableValue returns a nonzero value for it.
    /// Otherwise that side of thickness1 is returned unchanged.
    /// </summary>
    private static Thickness MergeThickness(Thickness thickness1, Thickness thickness2)
    {
        Thickness thk = thickness1;

        //.. 当thickness2.*.GetUIUsableValue!=0的时候意味着有意义的数据，于是叠加之
        double space = thickness2.Left.GetUIUsableValue();
        if (space != 0)
        {
            thk.Left = thk.Left.GetUIUsableValue() + space;
        }
        space = thickness2.Top.GetUIUsableValue();
        if (space != 0)
        {
            thk.Top = thk.Top.GetUIUsableValue() + space;
        }
        space = thickness2.Right.GetUIUsableValue();
        if (space != 0)
        {
            thk.Right = thk.Right.GetUIUsableValue() + space;
        }
        space = thickness2.Bottom.GetUIUsableValue();
        if (space != 0)
        {
            thk.Bottom = thk.Bottom.GetUIUsableValue() + space;
        }

        return thk;
    }

    private static void ReportDataGrid_ColumnReordered(object sender, DataGridColumnEventArgs e)
    {
    }

    protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
    {
        if (!_isUndesiredColumnHandled)
        {
            HideUndesiredColumn();
            // The flag is set even when the filler header was not found, so the lookup is not
            // retried on later renders.
            _isUndesiredColumnHandled = true;
        }

        base.OnRender(drawingContext);
    }

    private ScrollViewer _thisScrollViewer;

    public ScrollViewer ThisScrollViewer
    {
        get
        {
            // A found ScrollViewer is cached, but a null result is not, so later reads search the
            // tree again.
            return _thisScrollViewer ?? (_thisScrollViewer = this.GetSelfAndChildsByTypeAndName<ScrollViewer>(BuiltInScrollViewerName, true));
        }
    }

    protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
    {
        if (ThisScrollViewer != null)
        {
            // Only the left Shift and left Alt keys are checked. Wheel up moves left, by one line
            // with Shift or to the far end with Alt, and wheel down moves right the same way.
            // Handled stops vertical scrolling, but the base method is still called.
            bool isShiftDown = Keyboard.IsKeyDown(Key.LeftShift);
            bool isAltDown = Keyboard.IsKeyDown(Key.LeftAlt);
            if ((isShiftDown || isAltDown) && e.Delta != 0)
            {
                if (e.Delta > 0)
                {                   
                    if (isShiftDown)
                        ThisScrollViewer.LineLeft();
                    else
                        ThisScrollViewer.ScrollToLeftEnd();
                }
                else
                {                 
                    if (isShiftDown)
                        ThisScrollViewer.LineRight();
                    else
                        ThisScrollViewer.ScrollToRightEnd();
                }

                e.Handled = true;
            }
        }
        base.OnPreviewMouseWheel(e);
    }

    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        // The base method runs first, so the grid's own click handling such as selection happens
        // before any drilldown.
        base.OnPreviewMouseLeftButtonDown(e);

        if (ReportDrilldown != null)
        {
            //If this is a data record.
            var cell = GetCell(e.OriginalSource as DependencyObject);
            if (cell != null)
            {
                ReportDrilldown(this, new ReportDataRecordDrilldownEventArgs(cell));
                e.Handled = true;
                return;
            }

            //If this is a group footer.
            Grid footerGrid = GetGroupFooter(e.OriginalSource as DependencyObject);
            if (footerGrid != null)
            {
                var group = footerGrid.DataContext as CollectionViewGroup;

                // OriginalSource has the static type object, so the object overload is chosen and
                // TextBlockExObject stays null.
                ReportDrilldown(this, new ReportGroupFooterDrilldownEventArgs(group, e.OriginalSource));
                e.Handled = true;
                return;
            }

            //If this is a group header.
            Grid headerGrid = GetGroupHeader(e.OriginalSource as DependencyObject);
            if (headerGrid != null)
            {
                var group = headerGrid.DataContext as CollectionViewGroup;

                ReportDrilldown(this, new ReportGroupHeaderDrilldownEventArgs(group, e.OriginalSource));
                e.Handled = true;
                return;
            }
        }
    }

    /// <summary>
    /// This walks visual parents from the clicked element to the root and returns the first Grid
    /// named in the group footer template.
    /// </summary>
    private static Grid GetGroupFooter(DependencyObject source)
    {
        while (source != null)
        {
            if (source is Grid && (source as Grid).Name == "PART_footerGrid")
            {
                return source as Grid;
            }

            source = VisualTreeHelper.GetParent(source);
        }

        return null;
    }

    private static Grid GetGroupHeader(DependencyObject source)
    {
        while (source != null)
        {
            if (source is Grid && (source as Grid).Name == "PART_headerGrid")
            {
                return source as Grid;
            }

            source = VisualTreeHelper.GetParent(source);
        }

        return null;
    }

    private static DataGridCell GetCell(DependencyObject source)
    {
        while ((source != null) && !(source is DataGridCell))
        {
            source = VisualTreeHelper.GetParent(source);
        }

        return source as DataGridCell;
    }

    private void HideUndesiredColumn()
    {
        // The filler header is the header area to the right of the last column, and it is found by
        // its template part name.
        DataGridColumnHeader colHeader = this.GetSelfAndChildsByTypeAndName<DataGridColumnHeader>("PART_FillerColumnHeader", true);
        if (colHeader == null) { return; }

        TextBlock tb = colHeader.GetSelfAndChildsByTypeAndName<TextBlock>("PART_HeaderTextBlock", true);
        if (tb != null && !tb.Text.IsBlank())
        {
            tb.Text = null;
        }
    }

    #region 公开事件

    public event EventHandler<DataGridColumnEventArgs> ColumnIndexChanged;

    #endregion
    /// <summary>
    /// 清除对象引用（实际处理内存问题时候用）
    /// </summary>
    public void CleanObjects()
    {
        // Only ColumnIndexChanged subscribers are dropped; ReportDrilldown handlers stay attached.
        ColumnIndexChanged = null;
    }
}
