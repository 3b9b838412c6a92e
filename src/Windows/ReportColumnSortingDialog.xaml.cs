/*
 * Lets the user edit the sort levels of a report's data collection view. On construction it builds
 * the list of sortable columns. These come from the report's grid columns, plus, for data model
 * types implementing IRFSortingEx, the properties carrying SortableFieldAttribute. It then adds
 * one ReportColumnSortItem for each existing SortDescription whose property name is in that list.
 * Adding a level, removing one, changing a column and pressing OK all run ForceValidation, which
 * checks each item against the others and shows or hides the error message inside that item's
 * template. OK replaces the view's SortDescriptions with the listed items in list order, closes
 * the dialog, raises the sorting event and refreshes the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Core.Exceptions;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.Models;
using VALNEVIK.Huxley.RF.API.Reports.Services;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models.Base;
using VALNEVIK.Huxley.RF.Data.Models.ComponentModel;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Windows
{
    /// <summary>
    /// Interaction logic for ReportColumnSortingDialog.xaml
    /// </summary>
    public partial class ReportColumnSortingDialog : RFRibbonDialogWindow
    {
        #region constructors

        /// <summary>
        /// Passing two nulls reaches the else branch of the main constructor, so this constructor
        /// always ends in an RFException.
        /// </summary>
        public ReportColumnSortingDialog() : this(null, null)
        {
        }

        /// <summary>
        /// Both arguments are required; the check runs after the base constructor and
        /// InitializeComponent, and either null throws RFException.
        /// </summary>
        public ReportColumnSortingDialog(IReportWorkspaceViewModel reportWorkspace, IRFCommandService commandService)
            : base(commandService)
        {
            InitializeComponent();

            if (reportWorkspace != null && commandService != null)
            {
                // A View that is not a ReportView becomes null here, and SetReportView then stores
                // null and adds no levels.
                SetReportView(reportWorkspace.View as ReportView);

                // Item containers only exist after layout, so the remove-button check is rerun on
                // every layout pass rather than once after the items are added.
                this.icSortLevels.LayoutUpdated += icSortLevels_LayoutUpdated;
            }
            else
                throw new RFException("Invalid Report View and/or command service");
        }

        private void icSortLevels_LayoutUpdated(object sender, EventArgs e)
        {
            HandlingWhenOnly1Item();
        }

        /// <summary>
        /// Collapses the first item's remove button when it is the only level and shows it
        /// otherwise, e.g. one item gives Collapsed and two give Visible; buttons of later items
        /// are never touched here.
        /// </summary>
        private void HandlingWhenOnly1Item()
        {
            var itemCount = icSortLevels.Items.Count;

            if (itemCount == 0)
                return;

            var contentTemplate = icSortLevels.ItemTemplate;
            // Before layout has generated the container this is null, and the method returns and
            // waits for the next layout pass.
            var presenter = icSortLevels.ItemContainerGenerator.ContainerFromItem(icSortLevels.Items[0]) as ContentPresenter;  //cause the first element of this collection

            if (presenter == null)
                return;

            // FindName on the template, scoped to the presenter, finds the named button inside
            // that generated instance of the template.
            var removeBtn = contentTemplate.FindName("btnRemove", presenter);

            if (removeBtn == null || !(removeBtn is Button))
                return;

            (removeBtn as Button).Visibility = (itemCount == 1) ? Visibility.Collapsed : Visibility.Visible;
        }
        
        #endregion

        #region properties
        /// <summary>
        /// The report whose data collection view is read on open and rewritten on OK; null when the
        /// workspace view was not a ReportView.
        /// </summary>
        private ReportView ReportView
        {
            get; set;
        }

        /// <summary>
        /// Sortable columns offered in every level's column list; the same list instance is handed
        /// to each item through its Columns property.
        /// </summary>
        private List<ColumnEntry> AllColumns
        {
            get; set;
        }


        #endregion

        #region methods

        private void SetReportView(ReportView view)
        {
            ReportView = view;

            if (view == null)
                return;

            // Must run before any item is created, because it fills AllColumns, which
            // CreateSortLevelItem passes to each item.
            var allColumnsByStringList = PopulateAllColumns();

            var dataCollecton = ((IReportDataViewModel)view.DataViewModel).DataCollectionView;

            // Without a sortable collection view the dialog opens with no levels.
            if (dataCollecton == null || !dataCollecton.CanSort)
                return;

            // idx only advances for shown descriptions, so indexes stay contiguous from 0. For
            // example, descriptions A, X, B with X not in the column list give A index 0 and B
            // index 1. On OK the collection is rebuilt from the shown items only.
            int idx = 0;

            foreach (var descriptor in dataCollecton.SortDescriptions)
            {
                if (allColumnsByStringList.Contains(descriptor.PropertyName))
                {
                    var newItem = CreateSortLevelItem(descriptor, idx);
                    icSortLevels.Items.Add(newItem);

                    idx++;
                }
            }
        }

        /// <summary>
        /// Builds a level pre-filled from an existing sort.
        /// </summary>
        private ReportColumnSortItem CreateSortLevelItem(SortDescription sortItem, int index)
        {
            return new ReportColumnSortItem()
            {
                Columns = AllColumns,
                Index = index,
                Order = sortItem.Direction,
                Column = sortItem.PropertyName
            };
        }

        /// <summary>
        /// Builds a blank level: Ascending, with an empty Column that fails validation until a
        /// column is chosen.
        /// </summary>
        private ReportColumnSortItem CreateSortLevelItem(int index)
        {
            return new ReportColumnSortItem()
            {
                Columns = AllColumns,
                Index = index
            };
        }

        /// <summary>
        /// populate allcolumns
        /// and strings
        /// </summary>
        /// <returns></returns>
        private List<string> PopulateAllColumns()
        {
            // Fills AllColumns and returns the matching property names, appending to both in the
            // same order; AllColumns is replaced on every call.
            var strList = new List<string>();

            AllColumns = new List<ColumnEntry>();

            foreach (DataGridColumn column in ReportView.ReportDataListView.Columns)
            {
                #region populate allcolumnns
                // A grid column qualifies only when all of these hold: it is user-sortable; it is
                // a ReportColumn with a Binding and not restricted; it is visible or flagged
                // MustShowUpInSortDialog; and it is enabled or flagged. The flag therefore admits
                // hidden or disabled columns.
                if (column.CanUserSort)
                {
                    var reportColumn = column as Views.Base.ViewComponents.ReportColumn;

                    //evaluate if this column is for data ojects values
                    if (reportColumn != null && reportColumn.Binding != null && !reportColumn.IsRestricted)
                    {
                        //important part, in RF columns as Message is an special object, so as we need show the inner value, we must add the child PROP name
                        //example ColumnName = Message -> PropName = Message.InnerValue. So we add this for the sotring operations.
                        //if there are other special types...

                        if (reportColumn.Visibility == System.Windows.Visibility.Visible || reportColumn.MustShowUpInSortDialog)
                        {
                            // The sort name defaults to the binding path, and a non-blank
                            // UseThisFieldForSorting replaces it.
                            var sortPropertyName = reportColumn.BindingPathName;

                            if (reportColumn.IsEnabled || reportColumn.MustShowUpInSortDialog)
                            {
                                if (!reportColumn.UseThisFieldForSorting.IsBlank())
                                    sortPropertyName = reportColumn.UseThisFieldForSorting;

                                var columnToAdd = new ColumnEntry()
                                {
                                    ColumnText = (column.Header != null) ? column.Header.ToString() : string.Empty,
                                    ColumnPropName = sortPropertyName
                                }; 

                                AllColumns.Add(columnToAdd);
                                strList.Add(sortPropertyName);
                            }
                        }
                    }
                }

                #endregion
            }


            #region only for ex types sorting
            // Data model types implementing IRFSortingEx add one entry per property carrying
            // SortableFieldAttribute, after the grid columns.
            var type = ReportView.DataViewModel.DataModelType;
                
            if (type.GetInterface(typeof(IRFSortingEx).FullName) != null)
            {
                var dictionaryPropToSortAttrib = type.GetPropertiesWithSpecificAttribute<SortableFieldAttribute>();
 
                foreach (var p in dictionaryPropToSortAttrib.Keys)
                {
                    var attr = dictionaryPropToSortAttrib[p];

                    var columnToAdd = new ColumnEntry()
                    {
                        ColumnText = (string.IsNullOrEmpty(attr.Description)) ? p.Name : attr.Description,
                        ColumnPropName = p.Name
                    };

                    AllColumns.Add(columnToAdd);
                    strList.Add(p.Name);
                }
            }
            #endregion

            return strList;
        }

        #region events

        private void btnAddLevel_Click(object sender, RoutedEventArgs e)
        {
            //create a new SortDescription and insert an empty item into the list display
            //call force validation and validate current items lists are valids
            if (ForceValidation())
            {
                // A new level is only added when every current level is valid, so a blank level
                // must be filled in before another can be added.
                int numberOfColumns = AllColumns.Count;
                // The new index is one past the highest existing Index rather than the count, so
                // it stays unique after removals: indexes 0 and 2 give 3, and an empty list gives
                // 0.
                int maxIndex = -1;

                if (icSortLevels.Items.Count > 0)
                    maxIndex = icSortLevels.Items.OfType<ReportColumnSortItem>().Select(s=>s.Index).Max();

                if (icSortLevels.Items.Count <= numberOfColumns)
                {
                    //add a temple new item
                    icSortLevels.Items.Add(CreateSortLevelItem(maxIndex + 1));
                }
            }
        }

        private bool ForceValidation()
        {
            // An empty list counts as valid.
            bool valid = true;

            if (icSortLevels.Items.Count > 0)
            {
                var items = icSortLevels.Items.OfType<ReportColumnSortItem>();

                foreach (var item in items)
                {
                    // Non-short-circuit & keeps validating and updating messages for every item
                    // after the first failure.
                    valid = valid & item.Validate(items);

                    ManageBM(item);
                }
            }

            return valid;
        }

        /// <summary>
        /// Shows the item's error in its bmError message or hides it; items whose container or
        /// template is not yet realized are skipped silently.
        /// </summary>
        private void ManageBM(ReportColumnSortItem item)
        {
            //if invalid show the blinky message
            //else hide

            //find the count
            var presenter = icSortLevels.ItemContainerGenerator.ContainerFromItem(item);

            if (presenter == null || !(presenter is ContentPresenter))
                return;

            var contentPresenter = presenter as ContentPresenter;

            // With no visual children the template has not been applied yet, and FindName would
            // not find its elements.
            if (contentPresenter.ContentTemplate == null || VisualTreeHelper.GetChildrenCount(contentPresenter) == 0)
                return;

            var contentTemplate = contentPresenter.ContentTemplate;
            var messageBox = contentTemplate.FindName("bmError", contentPresenter);

            if (messageBox == null || !(messageBox is RFBlinkyMessage))
                return;

            var message = messageBox as RFBlinkyMessage;

            if (item.HasError)
                message.ShowError(item.Error);
            else
                message.Hide();
        }

        /// <summary>
        /// Indexes are not renumbered after a removal; revalidating clears duplicate errors on
        /// later levels once the earlier duplicate is gone.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            //remove the item from this sortings item
            var button = sender as Button;

            if (button != null && button.DataContext != null)
            {
                var itemToRemove = button.DataContext as ReportColumnSortItem;

                if (itemToRemove != null)
                    icSortLevels.Items.Remove(itemToRemove);
            }

            ForceValidation();
        }

        /// <summary>
        /// The closePopup flag decides whether finally closes the dialog. Invalid input sets it
        /// false, so the dialog stays open showing the errors. A valid list with a null collection
        /// view, or a logged InvalidOperationException, leaves it true, so the dialog closes
        /// anyway. The success path clears it before its own Close so the dialog is not closed
        /// twice.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            //if is valid
            //process the sortings
            //close the popup only if all is ok
            bool closePopup = true;

            try
            {
                if (ForceValidation())
                {
                    var view = ((IReportDataViewModel)ReportView.DataViewModel).DataCollectionView; ;

                    if (view != null)
                    {
                        view.SortDescriptions.Clear();

                        // Sort priority follows the order of Items, not Index; items with an empty
                        // Column are skipped.
                        foreach (ReportColumnSortItem item in icSortLevels.Items.OfType<ReportColumnSortItem>())
                            if (!string.IsNullOrEmpty(item.Column))
                                view.SortDescriptions.Add(new SortDescription(item.Column, item.Order));

                        closePopup = false;

                        this.Close();

                        // The event is raised and the preview shown only after the dialog has
                        // closed.
                        ReportView.DataViewModel.RaiseSortingEvent(this);

                        ReportView.WorkspaceViewModel.ShowPreview(); //because we use a datagrid, no auto called on sorting, we must invoke preview here

                    }
                }
                else
                    closePopup = false;
            }
            catch (InvalidOperationException ex)
            {
                RFLogger.LogError(ex);
            }
            finally
            {
                if (closePopup)
                    this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Revalidating on every selection updates duplicate errors on all levels immediately.
        /// </summary>
        private void cmbColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ForceValidation();
        }
        #endregion


        #endregion

    }

    #region ReportColumnSortItem

    /// <summary>
    /// One sort level: the chosen column's property name, a direction and an Index. Index and
    /// HasError are dependency properties for binding. IDataErrorInfo exposes the errors
    /// dictionary, keyed by property name.
    /// </summary>
    internal class ReportColumnSortItem : DependencyObject, IDataErrorInfo
    {
        #region constructor and fields
        public ReportColumnSortItem()
        {
            Order = ListSortDirection.Ascending;
        }
        private string _column = string.Empty;

        /// <summary>
        /// Only the "Column" key is ever written, and Validate clears the dictionary first and
        /// returns after its first Add, so it holds at most one message.
        /// </summary>
        Dictionary<string, string> errors = new Dictionary<string, string>();

        #endregion

        #region DependencyProperty

        public static DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(ReportColumnSortItem),
                new PropertyMetadata(0));

        /// <summary>
        /// HasError is read-only to bindings; only this class can set it through the key.
        /// </summary>
        public static DependencyPropertyKey HasErrorPropertyKey =
            DependencyProperty.RegisterReadOnly("HasError", typeof(bool), typeof(ReportColumnSortItem),
                new PropertyMetadata(false));

        public static DependencyProperty HasErrorProperty = HasErrorPropertyKey.DependencyProperty;
        #endregion

        #region DependencyProperties Wrappers

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        #endregion

        #region properties

        //can sort level be removed
        public bool IsSecondary
        {
            // Index 0 is the primary level; levels added later always get a higher Index, so they
            // count as secondary.
            get { return (this.Index > 0); }
        }

        /// <summary>
        /// Allowed orders enum as an IEnumerable for combo box ddl display
        /// </summary>
        public IEnumerable<OrderEntry> Orders
        {
            get
            {
                // Builds new OrderEntry objects on each read, one per ListSortDirection value:
                // Ascending and Descending.
                IEnumerable<OrderEntry> enumerableOrders =
                    from direction in Enum.GetValues(typeof(ListSortDirection)).Cast<ListSortDirection>()
                    select new OrderEntry
                    {
                        Direction = direction
                    };

                return enumerableOrders;
            }
        }

        public IEnumerable<ColumnEntry> Columns
        {
            get; set;
        }

        /// <summary>
        /// selected column property name
        /// </summary>
        public string Column
        {
            get { return _column; }
            set
            {               
                _column = value;
            }
        }

        /// <summary>
        /// selected order
        /// </summary>
        public ListSortDirection Order
        {
            get; set;
        }

        /// <summary>
        /// return the remove item string
        /// </summary>
        public string RemoveItem
        {
            get { return "Remove"; }
        }

        /// <summary>
        /// validation methods are heree, on change in order / column
        /// set the descriptors
        /// </summary>
        /// <returns></returns>
        public bool Validate(IEnumerable<ReportColumnSortItem> sortItems)
        {
            // Resets the error state, then fails on an empty Column. The duplicate rule only
            // compares with items of lower Index, so the later level of a pair carries the error.
            // For example, Index 0 and Index 1 both on Name leave 0 valid and mark 1 with "already
            // been used".
            this.HasError = false;

            this.errors.Clear();

            if (string.IsNullOrEmpty(this.Column))
            {
                this.errors.Add("Column", "Column name cannot be empty.");
                this.HasError = true;

                return false; //na, avoid null exceptions
            }

            if (sortItems != null && sortItems.Where(item => item != this && item.Index < this.Index).Any(item => item.Column == this.Column))
            {
                this.HasError = true;

                // The message shows the column's display text, falling back to the raw property
                // name when the name is not in Columns.
                var entry = Columns.SingleOrDefault(c => c.ColumnPropName == this.Column);

                this.errors.Add("Column", string.Format("The column '{0}' has already been used.", (entry == null) ? this.Column : entry.ColumnText));

                return false;
            }

            return true;
        }

        public bool HasError
        {
            get
            {
                // Reads the boxed bool back through its string form.
                return Boolean.Parse(GetValue(HasErrorProperty).ToString());
            }
            private set
            {
                SetValue(HasErrorPropertyKey, value);
            }
        }

        #endregion

        #region IDataErrorInfo members

        public string Error
        {
            get
            {
                // One line per stored message, each ending in a newline; empty when there are no
                // errors.
                var messageBuilder = new System.Text.StringBuilder();

                foreach (var error in this.errors)
                {
                    messageBuilder.AppendLine(error.Value);
                }

                return messageBuilder.ToString();
            }
        }

        /// <summary>
        /// Returns the message for a property name, or an empty string, which WPF treats as no
        /// error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (this.errors.ContainsKey(columnName))
                {
                    return this.errors[columnName];
                }

                return string.Empty;
            }
        }

        #endregion
    }

    #endregion

    #region OrderEntry

    /// <summary>
    /// Wraps a direction so it can be listed in the order choice.
    /// </summary>
    internal class OrderEntry
    {
        public ListSortDirection Direction
        { get; set; }
    }

    #endregion

    #region ColumnEntry

    /// <summary>
    /// ColumnPropName feeds the SortDescription and ColumnText is what the user sees.
    /// </summary>
    internal class ColumnEntry
    {
        public string ColumnPropName { get; set; }
        public string ColumnText { get; set; }

    }
    #endregion    
}
