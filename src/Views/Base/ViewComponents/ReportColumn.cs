/*
 * A DataGridTextColumn for report grids that builds its header and cell styles in code from named
 * base styles supplied by StyleHelper, adding content alignment and a selection highlight. The
 * setters of ShowHeader, ContentAlignment, TextWrapping and IsDrilldownEnable rebuild those
 * styles, while IsSelected layers a background over the current CellStyle. Dependency-property
 * changes to Visibility and Width are turned into the VisibilityChanged and WidthChanged events,
 * and the first DisplayIndex is kept as OriginalIndex. The first Binding assigned infers
 * ColumnType from its converter, and IsRestricted drives IsEnabled, which in turn drives
 * visibility.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Reports.Utils;
using ColumnStylesHelper = VALNEVIK.Huxley.RF.Reports.Utils.StyleHelper;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class ReportColumn : DataGridTextColumn, ISelectableComponent, IRFControl, INotifyPropertyChanged
    {
        public static DependencyProperty ColumnTypeProperty =
            DependencyProperty.Register("ColumnType", typeof(ReportColumnType), typeof(ReportColumn),
                                        new UIPropertyMetadata(ReportColumnType.Text, OnColumnTypeChanged));

        TextAlignment _nonTableHeaderAlignment;
        TextAlignment _nonTableDataAlignment;

        HorizontalAlignment _contentAlignment;

        private bool _isDrilldownEnable;

        /// <summary>
        /// -1 means unset; the OriginalIndex setter stores only the first value written while it is
        /// -1.
        /// </summary>
        private int _orignalIndex = -1;
        private bool _showHeader = true;
        private bool _canUserHide = true;

        /// <summary>
        /// Ensures only the first Binding assigned is used to infer ColumnType.
        /// </summary>
        private bool _binding1StSetMark = false;

        private TextWrapping _textWrapping = TextWrapping.NoWrap;

        private string _strFormat = string.Empty;

        public ReportColumn()
        {
            // In design mode the constructor returns before any style is assigned.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            CanUserSort = true;
            ContentStringFormat = string.Empty;

            ColumnType = ReportColumnType.Text;
            // The header starts from "ColumnHeaderStyle" with no alignment setter;
            // CreateHeaderStyle adds one once ShowHeader or ContentAlignment is set.
            CreateDefaultColumnStyle();
            CreateCellStyle();
        }

        #region DependencyProperty for ColumnType

        private static void OnColumnTypeChanged(DependencyObject dObj, DependencyPropertyChangedEventArgs args)
        {
            
        }
        #endregion

        public TextAlignment NonTableHeaderAlignment
        {
            get
            {
                return _nonTableHeaderAlignment;
            }
            set
            {
                _nonTableHeaderAlignment = value;
            }
        }

        public TextAlignment NonTableDataAlignment
        {
            get
            {
                return _nonTableDataAlignment;
            }
            set
            {
                _nonTableDataAlignment = value;
            }
        }

        public int OriginalIndex
        {
            get
            {
                return _orignalIndex;
            }
            set
            {
                // OnPropertyChanged passes every DisplayIndex change here, so a column first
                // placed at 2 and later moved to 0 keeps OriginalIndex 2.
                if (_orignalIndex == -1)
                {
                    _orignalIndex = value;
                }
            }
        }

        public bool IsVisible
        {
            get { return (Visibility == Visibility.Visible); }
            // False collapses the column; the getter is true only for Visible, so a Hidden column
            // also reads false.
            set { Visibility = (value) ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ShowHeader
        {
            get
            {
                return _showHeader;
            }
            set
            {
                _showHeader = value;
                CreateHeaderStyle();
            }
        }

        public bool CanUserHide
        {
            get
            {
                // A column whose header is null or has empty text is never user-hideable, whatever
                // was assigned.
                if (base.Header == null || string.IsNullOrEmpty(base.Header.ToString()))
                {
                    return false;
                }

                return _canUserHide;
            }
            set
            {
                _canUserHide = value;
            }
        }

        public ReportColumnType ColumnType
        {
            get { return (ReportColumnType)GetValue(ColumnTypeProperty); }
            set { SetValue(ColumnTypeProperty, value); }
        }

        public virtual HorizontalAlignment ContentAlignment
        {
            get { return _contentAlignment; }
            set
            {
                // In design mode the assignment is ignored entirely and the stored value stays.
                if (DesignerProperties.GetIsInDesignMode(this))
                {
                    return;
                }

                _contentAlignment = value;
                // Alignment appears in both styles, so both are rebuilt.
                CreateCellStyle();
                CreateHeaderStyle();
            }
        }

        public virtual TextWrapping TextWrapping
        {
            get { return _textWrapping; }
            set
            {
                _textWrapping = value;
                CreateCellStyle();
            }
        }

        public string ContentStringFormat
        {
            get
            {
                return _strFormat;
            }

            set
            {
                _strFormat = value;
            }
        }

        private void CreateCellStyle()
        {
            SetBaseCellStyle();
        }

        /// <summary>
        /// Creates a style BasedOn the current CellStyle with a Background setter; each toggle adds
        /// another BasedOn layer, and the newest layer's Background wins, with Transparent used
        /// when deselected.
        /// </summary>
        private void SetSelectedCellStyle(bool selected)
        {
            Style cellStyle = CellStyle;
            Style style = new Style(typeof(DataGridCell), cellStyle);
            SolidColorBrush solidBrush = Brushes.Transparent;
            if (selected)
            {
                 // SlateBlue at 50% opacity, so cell content shows through the highlight.
                 solidBrush = new SolidColorBrush(Colors.SlateBlue) { Opacity = 0.5 };
            }
            Setter regColor = new Setter(Control.BackgroundProperty, solidBrush);
            style.Setters.Add(regColor);
            style.Seal();

            CellStyle = style;
        }

        private void CreateDefaultColumnStyle()
        {
            Style defaultColumnStyle = ColumnStylesHelper.Instance.GetStyle("ColumnHeaderStyle");

            HeaderStyle = defaultColumnStyle;
        }

        public void ResetColumnStyles()
        {
            // Clearing first and then rebuilding from the base styles also drops any selection
            // layers stacked by SetSelectedCellStyle.
            HeaderStyle = null;
            CellStyle = null;
            CreateHeaderStyle();
            CreateCellStyle();
        }

        private void CreateHeaderStyle()
        {
            // A column without a header uses "ColumnWithoutHeaderStyle" as its base, and alignment
            // is applied on top in either case.
            var headerStyle = ColumnStylesHelper.Instance.GetStyle((!ShowHeader) ? "ColumnWithoutHeaderStyle" : "ColumnHeaderStyle");
            Style style = new Style(typeof(DataGridColumnHeader), headerStyle);
            Setter horizontalAlignment = new Setter(Control.HorizontalContentAlignmentProperty, ContentAlignment);
            style.Setters.Add(horizontalAlignment);
            style.Seal();

            HeaderStyle = style;
        }

        #region ISelectableComponent Members

        public bool CanSelect
        {
            get { return true; }
        }

        #region DependencyProperty for IsSelected
        /// <summary>
        /// Type-safe wrapper for IsSelectedProperty
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The DependencyProperty for the IsSelected property.
        /// Flags: None
        /// Default Value: false
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
                DependencyProperty.Register("IsSelected", typeof(bool), typeof(ReportColumn),
                new UIPropertyMetadata(false, OnSelectedPropertyChanged));

        private static void OnSelectedPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            ReportColumn rCol = obj as ReportColumn;
            if (rCol == null)
            {
                return;
            }

            // A null or false new value restores the normal background.
            if (arg.NewValue != null && (bool)arg.NewValue)
            {
                rCol.ApplySelectedCellTemplate();
            }
            else
            {
                rCol.ApplyNormalCellTemplate();
            }
        }
        #endregion

        private void ApplySelectedCellTemplate()
        {
            SetSelectedCellStyle(true);
        }

        private void ApplyNormalCellTemplate()
        {
            SetSelectedCellStyle(false);
        }

        public string RFControlId { get; set; }

        #endregion


        #region Property - IsDrilldownEnable

        public bool IsDrilldownEnable
        {
            get
            {
                return _isDrilldownEnable;
            }
            set
            {
                // An unchanged value returns early, so the cell style is not rebuilt needlessly.
                if (_isDrilldownEnable == value)
                {
                    return;
                }

                _isDrilldownEnable = value;
                SetBaseCellStyle();
            }
        }

        protected void SetBaseCellStyle()
        {
            CellStyle = GetCellStyle();
        }

        private Style GetCellStyle()
        {
            return GetCellStyle(IsDrilldownEnable);
        }

        public Style GetCellStyle(bool isDrilldownEnable)
        {
            // Only Wrap selects the wrapping style, and drilldown adds a prefix: Wrap with
            // drilldown gives "DrilldownEnableGridCellStyleWithTextWrap", while NoWrap without
            // drilldown gives "GridCellDefaultStyle".
            var styleKey = (TextWrapping == TextWrapping.Wrap) ? ("GridCellStyleWithTextWrap")
                 : ("GridCellDefaultStyle");

            if (isDrilldownEnable)
            {
                styleKey = "DrilldownEnable" + styleKey;
            }

            var baseCellStyle = ColumnStylesHelper.Instance.GetStyle(styleKey);
            Style cellStyle = new Style(typeof(DataGridCell), baseCellStyle);
            // The cell stretches across the column, and HorizontalContentAlignment positions its
            // content inside that width.
            Setter streach = new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
            Setter alignment = new Setter(Control.HorizontalContentAlignmentProperty, ContentAlignment);
            cellStyle.Setters.Add(alignment);
            cellStyle.Setters.Add(streach);
            cellStyle.Seal();
            return cellStyle;
        }
        #endregion


        public string UseThisFieldForSorting { get; set; }
        #region VisibilityChanged event support

        public event EventHandler<ReportColumnEventArgs> VisibilityChanged;
        protected void RaiseVisibilityChanged()
        {
            // With no subscribers, no event args are created.
            if (VisibilityChanged == null)
            {
                return;
            }

            ReportColumnEventArgs eventArgs = new ReportColumnEventArgs(this);
            VisibilityChanged(this, eventArgs);
        }

        #endregion

        #region WidthChanged event support

        public event EventHandler<ReportColumnEventArgs> WidthChanged;
        protected void RaiseWidthChanged()
        {
            if (WidthChanged == null)
            {
                return;
            }

            ReportColumnEventArgs eventArgs = new ReportColumnEventArgs(this);
            WidthChanged(this, eventArgs);
        }
        #endregion


        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Runs for every dependency-property change on the column; the matching event is
            // raised before the base class processes the change.
            if (e.Property == VisibilityProperty)
            {
                RaiseVisibilityChanged();
            }
            else if (e.Property == WidthProperty)
            {
                RaiseWidthChanged();
            }
            else if (e.Property == DisplayIndexProperty)
            {
                OriginalIndex = this.DisplayIndex;
            }

            base.OnPropertyChanged(e);
        }


        public string BindingPathName
        {
            get
            {
                // Returns null when there is no binding, when the binding is not a plain Binding,
                // or when the Binding has no Path.
                if (Binding == null)
                {
                    return null;
                }

                if (!(Binding is Binding))
                {
                    return null;
                }

                Binding asBinding = (Binding as Binding);
                if (asBinding.Path != null)
                {
                    return asBinding.Path.Path;
                }

                return null;
            }
            set
            {
                // When the current binding is absent or not a plain Binding, a new Binding is
                // created and assigned; an existing Binding has its Path updated in place and is
                // not reassigned.
                Binding asBinding = (Binding as Binding);
                bool createBinding = (asBinding == null);
                if (createBinding)
                {
                    asBinding = new Binding();
                }

                if (asBinding.Path == null)
                {
                    asBinding.Path = new PropertyPath(value, null);
                }
                else
                {
                    // An identical path returns early without touching the binding.
                    if (asBinding.Path.Path == value)
                    {
                        return;
                    }

                    asBinding.Path.Path = value;
                }


                if (createBinding)
                {
                    Binding = asBinding;
                }
            }
        }


        public override BindingBase Binding
        {
            get
            {
                return base.Binding;
            }
            set
            {
                // Only the first assignment counts, even if it is null or has no recognised
                // converter; e.g. a first Binding with a CurrencyConverter sets ColumnType to
                // Currency, and later bindings never change it.
                if (!_binding1StSetMark)
                {
                    _binding1StSetMark = true;
                    var b1 = value as Binding;
                    if (b1 != null)
                    {
                        if (b1.Converter is CurrencyConverter)
                        {
                            ColumnType = ReportColumnType.Currency;
                        }
                        else if (b1.Converter is DateConverter)
                        {
                            ColumnType = ReportColumnType.DateTime;
                        }
                        else if (b1.Converter is PercentageConverter)
                        {
                            ColumnType = ReportColumnType.Percent;
                        }
                    }
                }
                base.Binding = value;
            }
        }

        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                // Disabling collapses the column, and enabling makes it Visible again, overriding
                // any earlier visibility setting.
                IsVisible = value;
            }
        }

        public bool MustShowUpInSortDialog { get; set; }

        public bool IsRestricted
        {
            get { return (bool)GetValue(IsRestrictedProperty); }
            set { SetValue(IsRestrictedProperty, value); }
        }

        public static readonly DependencyProperty IsRestrictedProperty =
                DependencyProperty.Register("IsRestricted", typeof(bool), typeof(ReportColumn),
                new UIPropertyMetadata(false, OnIsRestrictedPropertyChanged));

        private static void OnIsRestrictedPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ReportColumn column = dependencyObject as ReportColumn;
            if (column == null)
            {
                return;
            }

            // Restricting disables and collapses the column and removes it from the sort dialog;
            // lifting the restriction shows it again but leaves MustShowUpInSortDialog false.
            column.IsEnabled = !column.IsRestricted;
            if (!column.IsEnabled)
            {
                column.MustShowUpInSortDialog = false;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
