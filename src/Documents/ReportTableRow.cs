/*
 * A table row that creates one bound TextBlock cell per ReportTableColumn and pushes its own
 * border settings onto its cells. CreateCells needs the columns passed to the second constructor.
 * A BorderThickness change copies the top and bottom values to each existing cell while keeping
 * that cell's left and right. A BorderBrush change copies the brush to each existing cell. Cells
 * added after a change do not receive the value, because only the change callbacks apply it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportTableRow : TableRow
    {
        #region Declarations

        /// <summary>
        /// Defaults are a zero thickness and a black brush. Both coerce callbacks return the value
        /// unchanged.
        /// </summary>
        public static DependencyProperty BorderThicknessProperty = DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(ReportTableRow), new FrameworkPropertyMetadata(new Thickness(0), OnBorderThicknessChanged, OnCoerceBorderThickness));
        public static DependencyProperty BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(ReportTableRow), new FrameworkPropertyMetadata(Brushes.Black, OnBorderBrushChanged, OnCoerceBorderBrush));

        #endregion

        #region Constructor

        public ReportTableRow()
        {

        }

        /// <summary>
        /// Stores the columns for a later CreateCells call.
        /// </summary>
        public ReportTableRow(IEnumerable<ReportTableColumn> columns)
        {
            this.Columns = columns;
        }

        #endregion

        #region Private Methods

        private IEnumerable<ReportTableColumn> Columns { get; set; }

        public void CreateCells()
        {
            foreach (var column in this.Columns)
            {
                ReportTableCell tableCell = new ReportTableCell();
                TextBlock textBlock = new TextBlock();
                // The binding has no source of its own, so it resolves against the DataContext the
                // row passes down to the cell.
                textBlock.SetBinding(TextBlock.TextProperty, column.DataBinding);
                tableCell.Blocks.Add(new BlockUIContainer(textBlock));
                this.Cells.Add(tableCell);
            }

        }

        #endregion

        #region DependencyProperty Bindings 

        public Thickness BorderThickness
        {
            get { return (Thickness)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }


        /// <summary>
        /// Gets or sets the BorderBrush property.  This dependency property 
        /// indicates the border brush for the control.
        /// </summary>
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        /// <summary>
        /// Example: row thickness (1,2,3,4) on a cell with (NaN,0,NaN,0) gives the cell (0,2,0,4).
        /// NaN sides become 0, and only top and bottom come from the row.
        /// </summary>
        private static void OnBorderThicknessChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj != null && obj is ReportTableRow && args.NewValue != null)
            {
                Thickness thickness = (Thickness)args.NewValue;
                foreach (TableCell borderTableCell in (obj as ReportTableRow).Cells)
                {
                    Thickness currentThickness = borderTableCell.BorderThickness;
                    if (Double.IsNaN(currentThickness.Left))
                    {
                        currentThickness.Left = 0;
                    }
                    if (Double.IsNaN(currentThickness.Right))
                    {
                        currentThickness.Right = 0;
                    }
                    borderTableCell.BorderThickness = new Thickness(currentThickness.Left, thickness.Top, currentThickness.Right, thickness.Bottom);                    
                }
            }
        }
        private static object OnCoerceBorderThickness(DependencyObject obj, object o)
        {
            return o;
        }

        /// <summary>
        /// A null new value is ignored, so the cells keep their previous brush.
        /// </summary>
        private static void OnBorderBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj != null && obj is ReportTableRow && args.NewValue != null && args.NewValue is Brush)
            {
                Brush borderBrush = args.NewValue as Brush;
                foreach (TableCell borderTableCell in (obj as ReportTableRow).Cells)
                {
                    borderTableCell.BorderBrush = borderBrush;
                }
            }
        }
        private static object OnCoerceBorderBrush(DependencyObject obj, object o)
        {
            return o;
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Only forwards to the base, so property changes behave exactly as on TableRow.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        #endregion

    }
}
