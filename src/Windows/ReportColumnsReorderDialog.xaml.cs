/*
 * Lets the user reorder a report's visible columns by moving them up or down in a list. Each move
 * writes the ReportColumn's DisplayIndex directly, so the grid reorders live. SetReportView must
 * be called before use: it records each listed column's DisplayIndex and binds the list to a
 * collection view sorted by DisplayIndex. OK keeps the changes; Cancel and closing with X replay
 * the recorded indexes to undo them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Windows
{
    /// <summary>
    /// Interaction logic for ReportColumnsReorderDialog.xaml
    /// </summary>
    public partial class ReportColumnsReorderDialog : RFRibbonDialogWindow
    {
        public ReportColumnsReorderDialog() : this(null) { }
        /// <summary>
        /// Snapshot of each listed column's starting DisplayIndex, taken in SetReportView and
        /// replayed by Undo; because Add is used, a second SetReportView call on the same dialog
        /// throws on the repeated keys.
        /// </summary>
        private readonly Dictionary<ReportColumn, int> OriginalIndexes = new Dictionary<ReportColumn, int>();

        #region constructor
        public ReportColumnsReorderDialog(IRFCommandService cmdService) : base(cmdService)
        {
            this.InitializeComponent();

            this.lstChooseColumn.SelectionChanged += lstChooseColumn_SelectionChanged;
        }

        /// <summary>
        /// Closing with X undoes the moves, just like Cancel.
        /// </summary>
        protected override void OnClosingByX(CancelEventArgs e)
        {
            Undo();
            base.OnClosingByX(e);
        }

        /// <summary>
        /// Up is disabled on the first row and Down on the last; with no selection (-1) Up is off
        /// and Down is on whenever the list has items.
        /// </summary>
        void lstChooseColumn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.btnUp.IsEnabled = this.lstChooseColumn.SelectedIndex > 0;
            this.btnDown.IsEnabled = this.lstChooseColumn.SelectedIndex < this.lstChooseColumn.Items.Count - 1;
        }
        #endregion

        #region properties

        private IEnumerable<ReportColumn> VisibleColumns { get; set; }
        private IEnumerable<ReportColumn> AllColumns { get; set; }

        private ReportView ReportView { get; set; }

        #endregion

        #region methods
        internal void SetReportView(IReportView view)
        {
            if (view != null && view is ReportView)
            {
                this.ReportView = view as ReportView;

                ReportColumnCollection collection = (view as ReportView).Columns;
                this.AllColumns = collection;

                // A deferred query, so it is re-evaluated on each enumeration; only enabled,
                // visible, reorderable columns with a non-empty header are listed.
                this.VisibleColumns = from ReportColumn c in collection
                                      where c.IsEnabled && c.Visibility == Visibility.Visible && c.Header != null && !string.IsNullOrEmpty(c.Header.ToString()) && c.CanUserReorder
                                      select c;

                foreach (var item in this.VisibleColumns)
                {
                    this.OriginalIndexes.Add(item, item.DisplayIndex);
                }

                // Sorting the view by DisplayIndex makes the list order match the grid, and each
                // Refresh after a move re-sorts it.
                var view2 = CollectionViewSource.GetDefaultView(this.VisibleColumns);

                view2.SortDescriptions.Add(new SortDescription("DisplayIndex", ListSortDirection.Ascending));

                this.lstChooseColumn.ItemsSource = view2;
                lstChooseColumn.DisplayMemberPath = "Header";
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Undo();
            this.Close();
        }

        private void Undo()
        {
            // Restores the lowest saved positions first. The grid shifts other columns whenever
            // one DisplayIndex changes, so going upward leaves each restored column where it was
            // placed.
            foreach (KeyValuePair<ReportColumn, int> item in from o in this.OriginalIndexes orderby o.Value select o)
            {
                item.Key.DisplayIndex = item.Value;
            }
        }

        /// <summary>
        /// The selected column takes its upper neighbour's DisplayIndex; the grid shifts the
        /// columns in between, so the neighbour ends up after it. The list is then re-sorted and
        /// the selection restored.
        /// </summary>
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            object selected = lstChooseColumn.SelectedItem;

            if (selected != null)
            {
                int idx = lstChooseColumn.Items.IndexOf(selected);

                //if is no the 1st element
                if (idx > 0)
                {
                    var colToMove = selected as ReportColumn;
                    var replacementCol = this.lstChooseColumn.Items[idx - 1] as ReportColumn;

                    //assign the new index to the collection in the datagrid directly 
                    colToMove.DisplayIndex = replacementCol.DisplayIndex;

                    var view = this.lstChooseColumn.ItemsSource as ICollectionView;
                    view.Refresh();

                    this.lstChooseColumn.SelectedItem = colToMove;
                }
            }
        }

        /// <summary>
        /// Mirror of the up move: the lower neighbour takes the selected column's DisplayIndex,
        /// which pushes the selected column after it.
        /// </summary>
        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            object selected = lstChooseColumn.SelectedItem;

            if (selected != null)
            {
                int idx = lstChooseColumn.Items.IndexOf(selected);

                //if is not the last element
                if (idx < this.lstChooseColumn.Items.Count - 1)
                {
                    var colToMove = selected as ReportColumn;
                    var replacementCol = this.lstChooseColumn.Items[idx + 1] as ReportColumn;

                    //assign the new index to the collection in the datagrid directly 
                    replacementCol.DisplayIndex = colToMove.DisplayIndex;

                    var view = this.lstChooseColumn.ItemsSource as ICollectionView;
                    view.Refresh();

                    this.lstChooseColumn.SelectedItem = colToMove;
                }
            }
        }

        /// <summary>
        /// The moves are already applied to the grid, so OK only closes the dialog and keeps them.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

    }
}
