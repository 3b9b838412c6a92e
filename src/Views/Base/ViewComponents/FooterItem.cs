/*
 * A TextBlock placed in a group footer that shows either bound text or a value computed for the
 * CollectionViewGroup it receives as its DataContext. On Loaded and on every DataContext change it
 * calls RaiseCalcEvent. For Sum, that call totals DataProperty over the group through
 * Helper.CalcSum and formats the result. For Custom, it raises a bubbling routed Calc event and
 * shows whatever CalculationOutput a handler supplies. Grid attached properties are exposed as
 * plain properties, and the first column value is kept as OriginalColumnIndex, which on load
 * locates the ReportColumn with that DisplayIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class FooterItem : TextBlock
    {
        /// <summary>
        /// Registered with Bubble routing, so when raised on this item it reaches this element's
        /// own handlers first and then each ancestor in turn.
        /// </summary>
        public static readonly RoutedEvent CalcEvent = EventManager.RegisterRoutedEvent("Calc", RoutingStrategy.Bubble, typeof (GroupFooterTextCalcEventHandler), typeof (FooterItem));
        /// <summary>
        /// Mirrors every handler added through the Calc event so that CalcHandlers can enumerate
        /// them; the add and remove accessors keep this list and the routed handler table in step.
        /// </summary>
        private readonly List<GroupFooterTextCalcEventHandler> _calcHandlers = new List<GroupFooterTextCalcEventHandler>();

        public static readonly DependencyProperty CalcStringFormatProperty =
            DependencyProperty.Register("CalcStringFormat", typeof (string), typeof (FooterItem),
                                        new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Cache behind OwnerDataGrid.
        /// </summary>
        private ReportDataGrid _rptDataGrid;

        private FooterItem.Types _type = FooterItem.Types.Default;

        /// <summary>
        /// -1 means no column has been assigned yet; the OriginalColumnIndex setter accepts only
        /// the first value written while it is -1.
        /// </summary>
        private int _originalColIndex = -1;

        public FooterItem()
        {
            Loaded += OnFooterItemLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
            FontSize = 11;
            FontFamily = new FontFamily("Segoe UI");
            DataContextChanged += FooterItem_DataContextChanged;
        }

        private ReportDataGrid OwnerDataGrid
        {
            get
            {
                if (_rptDataGrid != null)
                {
                    return _rptDataGrid;
                }

                // Found by walking from this element up through its parents and cached once found;
                // a null result is not cached, so later calls search again.
                return _rptDataGrid = this.GetSelfAndParentByType<ReportDataGrid>();
            }
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The margin is set each time the item becomes visible; becoming hidden leaves the
            // margin unchanged.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                Margin = new Thickness(4, 0, 4, 0);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // This runs after markup properties are applied, so ColumnIndex already holds its
            // markup value; when no sticky index exists yet, it defaults to that column.
            if (Type == Types.StickToDataGridColumn)
            {
                if (!StickToDataGridColumnIndex.HasValue)
                {
                    StickToDataGridColumnIndex = ColumnIndex;
                }
            }
        }

        private void OnFooterItemLoaded(object sender, RoutedEventArgs e)
        {
            if (OwnerDataGrid != null && OwnerColumn == null)
            {
                // The match uses the first DisplayIndex captured, not the current Grid.Column, and
                // SingleOrDefault yields null when no column matches.
                OwnerColumn = OwnerDataGrid.Columns.OfType<ReportColumn>().SingleOrDefault(c => c.DisplayIndex == _originalColIndex);
            }


            // Recalculating on load covers items whose DataContext was set before they entered the
            // tree.
            RaiseCalcEvent();
            if (IsDrillDownEnabled)
            {
                // The hand cursor is only applied at load time; later changes to
                // IsDrillDownEnabled do not update it.
                SetValue(CursorProperty, Cursors.Hand);
            }
        }

        private void FooterItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RaiseCalcEvent();
        }

        public event GroupFooterTextCalcEventHandler Calc
        {
            add
            {
                _calcHandlers.Add(value);
                this.AddHandler(CalcEvent, value);
            }
            remove
            {
                _calcHandlers.Remove(value);
                this.RemoveHandler(CalcEvent, value);
            }
        }

        internal IEnumerable<GroupFooterTextCalcEventHandler> CalcHandlers
        {
            get { return _calcHandlers; }
        }

        public string DataProperty { get; set; }

        public void RaiseCalcEvent()
        {
            // A binding on Text supplies the text itself, so no calculation runs; any CalcType
            // other than Custom or Sum also leaves Text unchanged.
            if (GetBindingExpression(TextBlock.TextProperty) != null)
            {              
            }
            else if (CalcType == FooterCalcType.Custom)
            {
                RaiseCalcTextEvent();
            }
            else if (CalcType == FooterCalcType.Sum)
            {
               CalcSum();
            }
        }

        private void CalcSum()
        {
            var grpCol = GetGroupData();
            // Both a DataProperty and a group DataContext are required; otherwise the previous
            // Text stays.
            if (!string.IsNullOrEmpty(DataProperty) && grpCol != null)
            {
                var calcresult = GetSum(grpCol, DataProperty);
                // With no format set, "C2" renders the sum as currency with two decimals in the
                // current culture, e.g. 1234.5 shows as a two-decimal currency amount.
                Text = calcresult.ToString(string.IsNullOrEmpty(CalcStringFormat) ? "C2" : CalcStringFormat);
            }
        }

        public string CalcStringFormat
        {
            get { return (string)GetValue(CalcStringFormatProperty); }
            set { SetValue(CalcStringFormatProperty, value); }
        }

        private static double GetSum(CollectionViewGroup grp, string calcprop)
        {
            return Helper.CalcSum(grp, calcprop);
        }

        /// <summary>
        /// Returns null for a null DataContext and for any DataContext that is not a group.
        /// </summary>
        private CollectionViewGroup GetGroupData()
        {
            if (DataContext is CollectionViewGroup)
            {
                return DataContext as CollectionViewGroup;
            }
            return null;
        }

        private void RaiseCalcTextEvent()
        {
            var grpCol = DataContext as CollectionViewGroup;
            if (grpCol == null)
            {
                return;
            }

            var args = new GroupFooterTextCalcEventArgs(grpCol, CalcType, null, CalcEvent);
            // The event bubbles from this item, so a handler can fill CalculationOutput before
            // control returns here.
            RaiseEvent(args);
            // A null output leaves the previous Text in place.
            if (args.CalculationOutput != null)
            {
                Text = args.CalculationOutput.ToString();
            }
        }

        public bool IsDrillDownEnabled { get; set; }

        public FooterCalcType CalcType { get; set; }

        public int ColumnIndex     // This is ReportColumn.DisplayIndex
        {
            get { return (int)GetValue(Grid.ColumnProperty); }
            set
            {
                // Stored as the Grid.Column attached value on this element, so a parent Grid
                // places it in that column.
                SetValue(Grid.ColumnProperty, value);
                OriginalColumnIndex = value;   // 1st set to the Original DisplayIndex
            }
        }

        /// <summary>
        /// always get the displayindex 1st
        /// </summary>
        public int OriginalColumnIndex
        {
            get { return _originalColIndex; }
            internal set
            {
                // Write-once: setting ColumnIndex to 3 and then 5 gives Grid.Column 5 but
                // OriginalColumnIndex 3.
                if (_originalColIndex == -1)
                {
                    _originalColIndex = value;
                }
            }
        }

        public ReportColumn OwnerColumn { get; private set; }

        public int RowIndex
        {
            get { return (int)GetValue(Grid.RowProperty); }
            set { SetValue(Grid.RowProperty, value); }
        }

        public int ColumnSpan
        {
            get { return (int)GetValue(Grid.ColumnSpanProperty); }
            set { SetValue(Grid.ColumnSpanProperty, value); }
        }

        public int RowSpan
        {
            get { return (int)GetValue(Grid.RowSpanProperty); }
            set { SetValue(Grid.RowSpanProperty, value); }
        }

        public int? StickToDataGridColumnIndex { get; private set; }

        public Panel GetVisualParent()
        {
            // Returns the nearest RFGrid found starting from this element, as found by
            // GetSelfAndParentByType.
            return this.GetSelfAndParentByType<VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFGrid>();
        }

        public bool IsLeftMostCaption
        {
            // Assigning false resets to Default even when another mode was active, e.g.
            // IsStickToDataGridColumn = true followed by IsLeftMostCaption = false leaves Type as
            // Default.
            set { Type = value ? Types.LeftMostCaption : Types.Default; }
            get { return Type == Types.LeftMostCaption; }
        }

        public bool IsStickToDataGridColumn
        {
            set { Type = value ? Types.StickToDataGridColumn : Types.Default; }
            get { return Type == Types.StickToDataGridColumn; }
        }

        public Types Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public enum Types
        {
            Default,
            StickToDataGridColumn,
            LeftMostCaption
        }
    }
}
