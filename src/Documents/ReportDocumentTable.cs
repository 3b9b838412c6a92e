/*
 * Builds a flow-document table whenever an ICollectionView is assigned as its DataContext. Each
 * assignment clears all rows, adds a header row from the column captions, and then adds either one
 * row group per top-level group or one row group of item rows. Groups recurse with a level counter
 * that picks level-specific style keys for their header and footer rows, which span all columns.
 * Data rows are ReportTableRow instances whose cells are bound through each column's DataBinding.
 * Styles are set both from TryFindResource and as resource references, so the rows follow later
 * changes to those resources.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Collections;
using System.Data;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportDocumentTable : Table
    {
        #region Constructor

        public ReportDocumentTable()
        {
            // Zero spacing lets adjacent cell borders meet without gaps.
            this.CellSpacing = 0;          
            this.DataContextChanged += ReportDocumentTable_DataContextChanged;
        }

        #endregion

        #region Event Handlers

        void ReportDocumentTable_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext value, including null, leaves the existing rows untouched.
            if (e.NewValue != null && e.NewValue is ICollectionView)
            {
                ProcessData(e.NewValue as ICollectionView);
            }
        }

        #endregion

        #region Private Methods

        private void ProcessData(ICollectionView collectionView)
        {
            // Clearing first keeps repeated DataContext changes from stacking several tables'
            // worth of rows.
            this.RowGroups.Clear();

            ColumnHeaderRow = new ReportTableRow();
            var style = this.TryFindResource("TableHeaderStyle");
            ColumnHeaderRow.SetValue(TableRow.StyleProperty, style);
            // The resource reference makes the header style follow the resource dictionary, so it
            // updates if the resource changes.
            ColumnHeaderRow.SetResourceReference(TableRow.StyleProperty, "TableHeaderStyle");
            // Cast throws InvalidCastException if any column is not a ReportTableColumn.
            foreach (ReportTableColumn column in this.Columns.Cast<ReportTableColumn>())
            {
                TableCell cell = new TableCell();
                TextBlock textBlock = new TextBlock();
                textBlock.Text = column.Caption;
                cell.Blocks.Add(new BlockUIContainer(textBlock));                
                ColumnHeaderRow.Cells.Add(cell);
            }

            TableRowGroup tableRowGroup = new TableRowGroup();
            tableRowGroup.Rows.Add(ColumnHeaderRow);
            this.RowGroups.Add(tableRowGroup);

            if (collectionView.Groups != null && collectionView.Groups.Count > 0)
            {
                foreach (CollectionViewGroup group in collectionView.Groups)
                {
                    TableRowGroup groupRowGroup = new TableRowGroup();
                    // Top-level groups start at level 1, which selects the L1 styles.
                    ProcessGroup(group, groupRowGroup, 1);
                    this.RowGroups.Add(groupRowGroup);
                }
            }
            else
            {
                TableRowGroup groupRowGroup = new TableRowGroup();
                ProcessDataItems(collectionView, groupRowGroup);
                this.RowGroups.Add(groupRowGroup);
            }
        }

        private void ProcessGroup(CollectionViewGroup group, TableRowGroup groupRowGroup, int groupLevel)
        {
            ReportTableRow groupHeaderRow = new ReportTableRow();
            TableCellCollection groupHeaderRowCells = groupHeaderRow.Cells;
            TableCell groupHeaderRowCell = new TableCell(new BlockUIContainer(new TextBlock { Text = "Test Group Header" }));
            // The header cell spans every column, so a grouped table still lines up with the
            // column headers.
            groupHeaderRowCell.ColumnSpan = this.Columns.Count;
            groupHeaderRowCells.Add(groupHeaderRowCell);
            groupRowGroup.Rows.Add(groupHeaderRow);
            if (group != null && group.IsBottomLevel)
            {
                // Bottom-level groups contain data items, while higher levels contain subgroups.
                // Subgroups are written into the same row group, so headers, nested content and
                // footers appear in document order.
                ProcessDataItems(group.Items, groupRowGroup);
            }
            else
            {
                foreach (var item in group.Items)
                {
                    ProcessGroup(item as CollectionViewGroup, groupRowGroup, groupLevel + 1);
                }
            }


            ReportTableRow groupFooterRow = new ReportTableRow();
            groupFooterRow.Cells.Add(new TableCell(new Paragraph(new Run("Test Group Footer"))) { ColumnSpan = this.Columns.Count });
            groupRowGroup.Rows.Add(groupFooterRow);
            // Levels 3 and deeper share the L3 styles. For example, groupLevel 4 falls through to
            // the default case.
            switch (groupLevel)
            {
                case 1:
                    groupHeaderRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupHeaderStyle_L1"));
                    groupHeaderRow.SetResourceReference(TableRow.StyleProperty, "GroupHeaderStyle_L1");
                    groupFooterRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupFooerStyle_L1"));
                    groupFooterRow.SetResourceReference(TableRow.StyleProperty, "GroupFooerStyle_L1");
                    break;
                case 2:
                    groupHeaderRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupHeaderStyle_L2"));
                    groupHeaderRow.SetResourceReference(TableRow.StyleProperty, "GroupHeaderStyle_L2");
                    groupFooterRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupFooerStyle_L2"));
                    groupFooterRow.SetResourceReference(TableRow.StyleProperty, "GroupFooerStyle_L2");
                    break;
                default:
                    groupHeaderRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupHeaderStyle_L3"));
                    groupHeaderRow.SetResourceReference(TableRow.StyleProperty, "GroupHeaderStyle_L3");
                    groupFooterRow.SetValue(TableRow.StyleProperty, this.TryFindResource("GroupFooerStyle_L3"));
                    groupFooterRow.SetResourceReference(TableRow.StyleProperty, "GroupFooerStyle_L3");
                    break;

            }
        }

        private void ProcessDataItems(IEnumerable dataItemCollection, TableRowGroup groupRowGroup)
        {
            foreach (object dataItem in dataItemCollection)
            {
                // Each row receives the table's columns so CreateCells can build one cell per
                // column.
                ReportTableRow itemRow = new ReportTableRow(this.Columns.Cast<ReportTableColumn>());
                // Setting the item as DataContext lets the column bindings created in CreateCells
                // resolve against that item.
                itemRow.DataContext = dataItem;
                itemRow.SetValue(TableRow.StyleProperty, this.TryFindResource("TableDataRowStyle"));
                itemRow.SetResourceReference(TableRow.StyleProperty, "TableDataRowStyle");
                itemRow.CreateCells();
                groupRowGroup.Rows.Add(itemRow);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Replaced on every rebuild, and null until an ICollectionView has first been assigned.
        /// </summary>
        public ReportTableRow ColumnHeaderRow { get; private set; }

        #endregion       
    }

}
