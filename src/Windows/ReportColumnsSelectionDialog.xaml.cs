namespace VALNEVIK.Huxley.RF.Reports.Windows
{
    using System.Collections;
    using System.Collections.Generic;

    using System.ComponentModel; // ICollectionView
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using VALNEVIK.Huxley.RF.API.Core.Services;
    using VALNEVIK.Huxley.RF.API.Reports.Views;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

    /// <summary>
    /// Interaction logic for ReportColumnsSelectionDialog.xaml
    /// </summary>
    public partial class ReportColumnsSelectionDialog : RFRibbonDialogWindow
    {
        /// <summary>
        /// Set in OnLoaded. While it is null, btnOk_IsEnabled only hides the overlay list and
        /// leaves OK as it is.
        /// </summary>
        private IEnumerable<DataGridColumn> ReportColumns;

        /// <summary>
        /// Initializes a new instance of the ReportColumnsSelectionDialog class.
        /// </summary>
        public ReportColumnsSelectionDialog()
            : this(null)
        {           
        }

        /// <summary>
        /// Initializes a new instance of the ReportColumnsSelectionDialog class.
        /// </summary>
        /// <param name="cmdService">The command service.</param>
        public ReportColumnsSelectionDialog(IRFCommandService cmdService)
            : base(cmdService)
        {
            // The handlers below need the named list boxes, so InitializeComponent has to run
            // before them.
            InitializeComponent();

            // Focusing one list clears the other's selection, so Add and Remove only act on the
            // list the user is in.
            this.lstChooseColumn.GotFocus += this.lstChooseColumn_GotFocus;
            this.lstSelectedColumn.GotFocus += this.lstSelectedColumn_GotFocus;

            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Called when on closing by X
        /// </summary>
        /// <param name="e"> The e. </param>
        protected override void OnClosingByX(CancelEventArgs e)
        {
            // Closing with X reverts visibility the same way Cancel does.
            this.Undo();
            base.OnClosingByX(e);
        }

        /// <summary>
        /// Handles the GotFocus event of the lstSelectedColumn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lstSelectedColumn_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clear selection in other list
            this.lstChooseColumn.UnselectAll();            
        }

        /// <summary>
        /// Handles the GotFocus event of the lstChooseColumn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lstChooseColumn_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clear selection in other list
            this.lstSelectedColumn.UnselectAll();
        }

        /// <summary>
        /// Gets or sets the report view.
        /// </summary>
        /// <value>The report view.</value>
        private ReportView ReportView { get; set; }

        /// <summary>
        /// Each hideable column's visibility when the dialog opened, used by Undo. Add throws on a
        /// column already recorded, so SetReportView must run only once per dialog.
        /// </summary>
        private readonly Dictionary<ReportColumn, Visibility> _originalVisibilities =
          new Dictionary<ReportColumn, Visibility>();

        /// <summary>
        /// Disable the location report columns for any report views
        /// </summary>
        /// <param name="allColumns"></param>
        private void DisableLocationColumns(ReportColumnCollection allColumns)
        {
            // The query is materialised with ToList before IsEnabled changes. A column is disabled
            // only when both its binding path and its header contain "Location".
            foreach (var rc in allColumns.Where(c => c.BindingPathName != null
                   && c.BindingPathName.Contains("Location")
                   && c.Header.ToString().Contains("Location")).ToList())
            {
                // Disabled columns fail the IsEnabled filter below, so they never appear in either
                // list.
                rc.IsEnabled = false;
            }
        }

        /// <summary>
        /// Sets the report view.
        /// </summary>
        /// <param name="view">The view.</param>
        internal void SetReportView(IReportView view)
        {
            // This check comes first, so a non-table view that also derives from ReportView uses
            // ReferenceColumns and not Columns.
            ReportColumnCollection allColumns = null;
            var nonTableBasedReportView = view as INonTableBasedReportView;
            if (nonTableBasedReportView != null)
            {
                var reportView = nonTableBasedReportView as NonTableBasedReportView;
                this.ReportView = reportView;
                if (reportView != null)
                {
                    allColumns = reportView.ReferenceColumns;
                }
            }
            else if (view != null && view is ReportView)
            {
                this.ReportView = view as ReportView;
                allColumns = ((ReportView)view).Columns;
            }

            // With an unknown view type, or no columns, both lists stay empty and nothing is
            // recorded for Undo.
            if (allColumns == null)
            {
                return;
            }

            DisableLocationColumns(allColumns);

            // This is a deferred query. Each ICollectionView.Refresh enumerates it again and
            // re-applies the Visibility filters, which is how a column moves between the two lists
            // after its Visibility changes.
            var activeColumns = allColumns.Where(c => c.IsEnabled && (c.CanUserHide) && !c.IsRestricted);

            foreach (var rc in activeColumns)
            {
                // Only columns the user can toggle are recorded. Restricted and disabled columns
                // are never touched by Undo.
                this._originalVisibilities.Add(rc, rc.Visibility);
            }
         
            // Set the active column collection
            if (nonTableBasedReportView != null)
            {
                // Non-table views have no DisplayIndex order, so columns are ordered by their
                // Grid.Row attached value.
                this.lstChooseColumn.ItemsSource = CollectionViewSource.GetDefaultView(activeColumns.Where(c => c.Visibility != Visibility.Visible).OrderBy(c => c.GetValue(Grid.RowProperty)));
                this.lstSelectedColumn.ItemsSource = CollectionViewSource.GetDefaultView(activeColumns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.GetValue(Grid.RowProperty)));
            }
            else
            {
                this.lstChooseColumn.ItemsSource = CollectionViewSource.GetDefaultView(activeColumns.Where(c => c.Visibility != Visibility.Visible).OrderBy(c => c.DisplayIndex));
                this.lstSelectedColumn.ItemsSource = CollectionViewSource.GetDefaultView(activeColumns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex));
            }

            this.lstChooseColumn.DisplayMemberPath = "Header";
            this.lstSelectedColumn.DisplayMemberPath = "Header";
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Revert before closing so the report view drops every add and remove made here.
            this.Undo();
            base.Close();
        }

        /// <summary>
        /// Undoes All changes
        /// </summary>
        private void Undo()
        {
            // Restores every recorded column, whatever number of moves was made.
            foreach (KeyValuePair<ReportColumn, Visibility> pair in this._originalVisibilities)
            {
                pair.Key.Visibility = pair.Value;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChooseColumn.SelectedItem != null)
            {
                var reportColumn = this.lstChooseColumn.SelectedItem as ReportColumn;

                if (reportColumn != null)
                {
                    reportColumn.Visibility = Visibility.Visible;
                }

                // Refresh rebuilds both views, so the moved column is selected again afterwards in
                // its new list.
                this.RefreshLists();

                if (reportColumn != null)
                {
                    this.lstSelectedColumn.SelectedItem = reportColumn;
                }

                ReportView.OnColumnAdded();
            }

            this.btnOk_IsEnabled();
        }

        /// <summary>
        /// Handles the Click event of the btnRemove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstSelectedColumn.SelectedItem != null)
            {
                var reportColumn = this.lstSelectedColumn.SelectedItem as ReportColumn;

                if (reportColumn != null)
                {
                    reportColumn.Visibility = Visibility.Collapsed;
                }

                this.RefreshLists();

                // Selects the removed column in the left list. A null column just clears that
                // selection.
                this.lstChooseColumn.SelectedItem = reportColumn;

                ReportView.OnColumnRemoved();
            }

            this.btnOk_IsEnabled();
        }

        /// <summary>
        /// Refreshes the lists.
        /// </summary>
        private void RefreshLists()
        {
            if (this.lstSelectedColumn.ItemsSource is ICollectionView)
            {
                (this.lstSelectedColumn.ItemsSource as ICollectionView).Refresh();
            }

            if (this.lstChooseColumn.ItemsSource is ICollectionView)
            {
                (this.lstChooseColumn.ItemsSource as ICollectionView).Refresh();
            }

            this.btnOk_IsEnabled();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Add all reportColumn to the selected list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChooseColumn.Items.Count > 0)
            {
                // Setting Visibility does not move items until RefreshLists runs after the loop,
                // so the loop sees the whole list.
                foreach (var reportColumn in this.lstChooseColumn.Items.Cast<ReportColumn>())
                {
                    reportColumn.Visibility = Visibility.Visible;
                }

                this.RefreshLists();
            }
        }

        /// <summary>
        /// Remove all reportColumn from the selected list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstSelectedColumn.Items.Count > 0)
            {
                foreach (var reportColumn in this.lstSelectedColumn.Items.Cast<ReportColumn>())
                {
                    reportColumn.Visibility = Visibility.Collapsed;
                }

                this.RefreshLists();
            }
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the ListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnListBoxMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the left list adds the clicked column. A double-click on the right
            // list removes it.
            if (sender.Equals(this.lstChooseColumn))
            {
                this.btnAdd_Click(sender, e);
                return;
            }

            if (sender.Equals(this.lstSelectedColumn))
            {
                this.btnRemove_Click(sender, e);
            }
        }

        /// <summary>
        /// OK is enabled only when at least one visible column is a ReportColumn, not a
        /// ReportP13Column, with a Binding. Otherwise OK is disabled and the overlay list is shown
        /// over the selected list.
        /// </summary>
        private void btnOk_IsEnabled()
        {
            // Hidden first, and shown again below only when no such data column is visible.
            this.SetCustomMsg01(false);

            if (this.ReportColumns == null)
            {
                return;
            }

            // Check if mandatory column is missing
            bool hasMandatoryColumn = false;

            // Reads the report's own columns, not the dialog lists, so columns outside the lists
            // also count.
            foreach (DataGridColumn dataColumn in this.ReportColumns.Where(dgc => dgc.Visibility == Visibility.Visible))
            {
                if (dataColumn is ReportColumn && !(dataColumn is ReportP13Column) && ((ReportColumn)dataColumn).Binding != null)
                {
                    hasMandatoryColumn = true;
                    break;
                }
            }

            this.btnOk.IsEnabled = hasMandatoryColumn;

            if (!hasMandatoryColumn)
            {
                this.SetCustomMsg01(true);
            }
        }

        /// <summary>
        /// The overlay is moved one step above or below the real list. For example, with the list
        /// at z-index 0 it goes to 1 when shown and -1 when hidden.
        /// </summary>
        private void SetCustomMsg01(bool toShow)
        {
            int zindex = Panel.GetZIndex(this.lstSelectedColumn);
            if (toShow)
            {
                this.lstSelectedColumnFake.Visibility = Visibility.Visible;
                Panel.SetZIndex(this.lstSelectedColumnFake, zindex + 1);
            }
            else
            {
                this.lstSelectedColumnFake.Visibility = Visibility.Collapsed;
                Panel.SetZIndex(this.lstSelectedColumnFake, zindex - 1);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.ReportView != null && this.ReportView.ReportDataListView != null && this.ReportView != null)
            {
                // Non-table views are checked through ReportView.Columns, table views through the
                // data list view's columns. Either way ReportDataListView must be non-null, or the
                // OK check stays inactive.
                this.ReportColumns = this.ReportView is INonTableBasedReportView ? this.ReportView.Columns.OfType<DataGridColumn>() : this.ReportView.ReportDataListView.Columns;

                // Copies the row, column and margin so the overlay sits exactly over
                // lstSelectedColumn.
                List<DependencyProperty> copyProperties = new List<DependencyProperty>();
                copyProperties.Add(Grid.ColumnProperty);
                copyProperties.Add(Grid.RowProperty);
                copyProperties.Add(MarginProperty);

                foreach (DependencyProperty dp in copyProperties)
                {
                    var value = this.lstSelectedColumn.GetValue(dp);
                    this.lstSelectedColumnFake.SetValue(dp, value);
                }
            }

            // Sets the starting OK state once the dialog has loaded.
            this.btnOk_IsEnabled();
        }

    }
}
