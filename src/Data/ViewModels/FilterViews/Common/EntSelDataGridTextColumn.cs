/*
 * Text column for the selection grids that keeps one alignment value and turns it into a header
 * style and a cell style. Setting ContentAlignment rebuilds both styles and assigns them to
 * HeaderStyle and CellStyle, so any style assigned to those earlier is replaced.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Data Grid Text Column with alignment, which acts as a decorator over the default Header and DataGrid Styles
    /// </summary>
    public class EntSelDataGridTextColumn : DataGridTextColumn
    {
        public EntSelDataGridTextColumn()
            : base()
        {
        }

        //storage for the alignment
        HorizontalAlignment _ContentAlignment;

        /// <summary>
        /// Alignment of the column content
        /// </summary>
        public virtual HorizontalAlignment ContentAlignment
        {
            get
            {
                return _ContentAlignment;
            }
            set
            {
                _ContentAlignment = value;
                // The cell style is built first, then the header style; both read the field just
                // stored, so they always match the new value.
                CreateCellStyle();
                CreateHeaderStyle();
            }
        }


        void CreateHeaderStyle()
        {
            Style headerStyle = new Style(typeof(DataGridColumnHeader), null);
            Setter headerContentAlignment = new Setter(DataGridColumnHeader.HorizontalContentAlignmentProperty, ContentAlignment);
            headerStyle.Setters.Add(headerContentAlignment);
            // Sealing makes the style read-only, so no setter can be added after the column starts
            // using it.
            headerStyle.Seal();
            HeaderStyle = headerStyle;
        }


        void CreateCellStyle()
        {
            Style cellStyle = new Style(typeof(DataGridCell), null);

            // Stretching the cell across the column width gives HorizontalContentAlignment room to
            // act; without it a right-aligned value would sit in a cell only as wide as its
            // content.
            Setter cellStretch = new Setter(DataGridCell.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
            Setter cellAlign = new Setter(DataGridCell.HorizontalContentAlignmentProperty, ContentAlignment);
            cellStyle.Setters.Add(cellAlign);
            cellStyle.Setters.Add(cellStretch);
            cellStyle.Seal();
            CellStyle = cellStyle;
        }
    }
}
