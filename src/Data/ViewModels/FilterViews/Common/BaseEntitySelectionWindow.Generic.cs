/*
 * Shows a modal WPF window that lists entities of type T in a sortable grid with a checkbox per
 * row, and returns the user's choice as a SelectedEntities result. Entities come from the abstract
 * EntityList and are wrapped in SelectableEntityWrapper<T> objects. A lazily built, filtered and
 * sorted collection view holds the wrappers, and every selection query reads from it. Template
 * parts are found when the template is applied and on Loaded, and the columns, search box,
 * inactive-items checkbox and select-all checkbox are wired to that view there. The search text
 * and the show-inactive state feed one filter predicate. ShowEntitySelectionDialog picks an owner,
 * shows the dialog, and on OK turns the visible selection into an All, Single, Multiple or None
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Enum;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Models;
using VALNEVIK.Huxley.RF.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Utils;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// T must be a data model with an integer Id, because selection is tracked and returned as a
    /// set of ids.
    /// </summary>
    public abstract class BaseEntitySelectionWindow<T> : BaseEntitySelectionWindow, ISFLWindow, IFilterSetControl
        where T : class, IRFDataModel
    {
        /// <summary>
        /// When the constructor gets no helper, this stays null until SelectionWindowHelper first
        /// builds a default one from Columns.
        /// </summary>
        private ISelectionWindowHelper<T> _selectionWindowHelper;
        /// <summary>
        /// Set to true only by the OK button. Cancel, or closing the window any other way, leaves
        /// it false, so ShowEntitySelectionDialog returns null.
        /// </summary>
        private bool _closeFlag;
        /// <summary>
        /// Cached collection view over the wrapped entities. RefreshWindow resets it to null so the
        /// next EntityCollectionView read rebuilds it from a fresh EntityList.
        /// </summary>
        private ICollectionView _collView;
        /// <summary>
        /// Re-entrancy guard. While it is true, select-all checkbox events and per-row selection
        /// changes are ignored, so changes made by code do not trigger each other.
        /// </summary>
        private bool _selectionFeedBack;
        /// <summary>
        /// Number of rows visible through the filter, captured on load and on refresh.
        /// IsAllSelected compares against this stored number, not a live count.
        /// </summary>
        private int _TotalEntityCollectionViewCount;
        /// <summary>
        /// Name of the nested type that GetMappingKeysType looks for on the concrete window class
        /// and its base classes.
        /// </summary>
        private const string NameMappingKeys = "MappingKeys";

        public abstract IEnumerable<T> EntityList { get; }

        public abstract IEnumerable<ColumnInfo> Columns { get; }

        /// <summary>
        /// Loads the window template's resource dictionary from this assembly and applies the named
        /// style if the dictionary has one. Sets fixed window chrome, a title built from
        /// EntityName, and the Loaded hook. The pre-selected ids are kept only until WrapEntityList
        /// marks the matching wrappers.
        /// </summary>
        protected BaseEntitySelectionWindow(IEnumerable<int> preSelectedItemIds, ISelectionWindowHelper<T> selectionWindowHelper = null)
        {
            ResDir = new ResourceDictionary { Source = BuildUri("Data/ViewModels/FilterViews/Common/BaseEntitySelectionWindowTemplate.xaml") };
            if (ResDir.Contains("baseEntitySelectionWindowStyle"))
            {
                Style = ResDir["baseEntitySelectionWindowStyle"] as Style;
            }
            Background = Brushes.White;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Title = EntityName + " Select From List";
            PreSelectedEntityIds = preSelectedItemIds;
            Loaded += BaseEntitySelectionWindow_Loaded;
            _selectionWindowHelper = selectionWindowHelper;
        }

        /// <summary>
        /// Returns the helper passed to the constructor, or builds a SelectionWindowHelper&lt;T&gt;
        /// from Columns on first use and keeps it.
        /// </summary>
        protected ISelectionWindowHelper<T> SelectionWindowHelper
        {
            get
            {
                return _selectionWindowHelper ?? (_selectionWindowHelper = new SelectionWindowHelper<T>(Columns));
            }
        }

        /// <summary>
        /// OnLoaded must run first, because the sorting restore writes to EntityListView, which
        /// OnLoaded looks up from the template.
        /// </summary>
        private void BaseEntitySelectionWindow_Loaded(object sender, RoutedEventArgs e)
        {
            OnLoaded();
            HandleSortingColumnLoading();
        }

        /// <summary>
        /// Chains to the main constructor with no helper, so the default helper is created lazily
        /// from Columns.
        /// </summary>
        protected BaseEntitySelectionWindow(IEnumerable<int> preSelectedItemIds, RFDataParameterCollection filterParameters)
            : this(preSelectedItemIds, (ISelectionWindowHelper<T>)null)
        {
        }

        /// <summary>
        /// Only the first constructor accepts a single argument, so this opens the window with no
        /// pre-selected ids and a default helper.
        /// </summary>
        protected BaseEntitySelectionWindow()
            : this(null)
        {
        }

        private ResourceDictionary ResDir { get; set; }
        private CustomListView EntityListView { get; set; }
        private TextBox EntitySearchTextBox { get; set; }
        protected virtual IEnumerable<int> PreSelectedEntityIds { get; set; }
        private VisualBrush SerachTextWatermark { get; set; }
        private Image ImgClearSearch { get; set; }
        private CheckBox ChkSelectAll { get; set; }
        private CheckBox ChkShowInactiveItems { get; set; }
        private Button ButtonRefresh { get; set; }
        /// <summary>
        /// Subclasses return a lookup set type to make the refresh button visible and to say which
        /// cache RefreshCache clears.
        /// </summary>
        protected virtual SetType? LookupEntityType
        {
            get { return null; }
        }
        /// <summary>
        /// Called after a cache refresh. Overrides are expected to drop any stored list so that the
        /// next EntityList read returns reloaded data.
        /// </summary>
        protected virtual void ResetEntityList()
        {
        }

        private bool HasCacheRefreshOption
        {
            get
            {
                return LookupEntityType != null;
            }
        }

        /// <summary>
        /// Runs the list loader between Start and Stop of a performance logger tagged with the
        /// filter type. If the loader throws, the exception propagates and Stop is not reached.
        /// </summary>
        protected static IEnumerable<T> GetEntityList(ReportFilterTypes filterType, Func<IEnumerable<T>> getList)
        {
            var performanceLogger = new ReportFilterPerformanceLogger(filterType);
            performanceLogger.Start();
            IEnumerable<T> result = getList.Invoke();
            performanceLogger.Stop();
            return result;
        }

        /// <summary>
        /// Default sort order for a freshly built view. Property names are relative to the entity
        /// and get the "Entity." prefix when applied, because rows are wrappers.
        /// </summary>
        public virtual IEnumerable<SortDescription> Sorting
        {
            get { return null; }
        }

        /// <summary>
        /// Looks for an interface named IHasStateDataModel on T by name, ignoring case. When it is
        /// found, entities are later cast to that interface to read IsActiveState.
        /// </summary>
        private bool HasStateDataModel
        {
            get
            {
                return (typeof(T)).GetInterface("IHasStateDataModel", true) != null;
            }
        }
        /// <summary>
        /// Built on first read while EntityList is non-null: the entities are wrapped, the view is
        /// taken from the wrapper collection, the default sorts are added, and the filter is
        /// attached. Returns null while EntityList is null, and callers check for that.
        /// </summary>
        private ICollectionView EntityCollectionView
        {
            get
            {
                if (_collView == null && EntityList != null)
                {
                    var entityList = WrapEntityList();
                    _collView = CollectionViewSource.GetDefaultView(entityList);
                    if (Sorting != null)
                    {
                        foreach (var entitySorting in Sorting)
                        {
                            _collView.SortDescriptions.Add(new SortDescription("Entity." + entitySorting.PropertyName, entitySorting.Direction));
                        }
                    }
                    Filter();
                }
                return _collView;
            }
        }

        /// <summary>
        /// Wires the OK and Cancel buttons when the template contains those named parts. A missing
        /// part is skipped, which leaves that button with no handler.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (Template == null)
            {
                return;
            }

            var btnOk = Template.FindName("PART_btnOk", this) as Button;
            if (btnOk != null)
            {
                btnOk.Click += OnOkClicked;
            }

            var btnCancel = Template.FindName("PART_btnCancel", this) as Button;
            if (btnCancel != null)
            {
                btnCancel.Click += OnCancelClicked;
            }
        }

        /// <summary>
        /// Sets up all remaining template parts and binds the list view. It runs on every Loaded
        /// event, but columns are generated only while EntityListView is still unset, so a second
        /// load does not add duplicate columns.
        /// </summary>
        private void OnLoaded()
        {
            var hasInactiveField = HasStateDataModel;

            if (EntityListView == null)
            {
                EntityListView = Template.FindName("PART_lstEntities", this) as CustomListView;
                if (EntityListView != null && Columns != null)
                {
                    var gv = EntityListView.View as GridView;
                    foreach (var rc in Columns)
                    {
                        // Rows are SelectableEntityWrapper objects, so every column binds and
                        // sorts through the Entity property.
                        var sortPropertyName = "Entity." + rc.DataProperty;
                        var customGVCol = new CustomGridViewColumn()
                        {
                            Header = rc.HeaderText,
                            SortPropertyName = sortPropertyName
                        };
                        // OneTime mode reads each cell value once. A change to an entity property
                        // after the row is shown is not reflected in the cell.
                        var db = new Binding(sortPropertyName)
                        {
                            StringFormat = rc.StringFormat,
                            Converter = rc.ValueConvertor,
                            Mode = BindingMode.OneTime
                        };

                        var textAlignment = TextAlignment.Left;
                        if (rc.Alignment == HorizontalAlignment.Right)
                        {
                            textAlignment = TextAlignment.Right;
                        }
                        else if (rc.Alignment == HorizontalAlignment.Center)
                        {
                            textAlignment = TextAlignment.Center;
                        }
                        customGVCol.CellTemplate = GetCellTemplate(db, textAlignment);
                        customGVCol.HeaderTemplate = GetHeaderTemplate(customGVCol, rc.Alignment);
                        gv.Columns.Add(customGVCol);
                    }

                    // Entities that expose an active state get an extra Status column. Its value
                    // is converted from IsActiveState for display.
                    if (hasInactiveField)
                    {
                        var sortPropertyName = "Entity.IsActiveState";
                        var customGVCol = new CustomGridViewColumn()
                        {
                            Header = "Status",
                            Width = 100,
                            SortPropertyName = sortPropertyName
                        };

                        var db = new Binding(sortPropertyName)
                        {
                            Converter = new StatusColumnValueConverter()
                        };
                        customGVCol.CellTemplate = GetCellTemplate(db, TextAlignment.Left);
                        customGVCol.HeaderTemplate = GetHeaderTemplate(customGVCol, HorizontalAlignment.Left);
                        gv.Columns.Add(customGVCol);
                    }
                }
            }

            ChkSelectAll = Template.FindName("PART_chkSelectAll", this) as CheckBox;
            if (ChkSelectAll != null)
            {
                ChkSelectAll.Checked += chkSelectAllChecked;
                ChkSelectAll.Unchecked += chkSelectAllUnchecked;
            }

            // True when a value is required and nothing was pre-selected. In the branches below,
            // that case and any non-nullable case with no stored preference both check the
            // show-inactive box.
            var disableInActiveItemsByDefault = !IsSelectedValueNullable && PreSelectedEntityIdsCount == 0;
            ChkShowInactiveItems = Template.FindName("PART_chkShowInactive", this) as CheckBox;
            if (ChkShowInactiveItems != null)
            {
                if (hasInactiveField)
                {
                    ChkShowInactiveItems.Content = new AccessText {Text = string.Format("Show Inacti_ve {0}", EntityName)};
                    ChkShowInactiveItems.ClickMode = ClickMode.Release;
                    ChkShowInactiveItems.Click += ChkShowInactiveItems_Click;

                    // Without an SFL cache the show-inactive box always starts checked, so
                    // inactive rows are shown.
                    if (!HasSFLCache)
                    {
                        ShowInactiveItemsCheckedState = true;
                    }
                    else
                    {
                        // With a cache, a non-nullable selection that has no stored
                        // IsShowInactiveItems starts checked. A stored value is used as is. A
                        // nullable selection with no stored value keeps the checkbox's template
                        // default.
                        if (disableInActiveItemsByDefault && IsShowInactiveItems == null)
                        {
                            ShowInactiveItemsCheckedState = true;
                        }
                        else if (!IsSelectedValueNullable && IsShowInactiveItems == null)
                        {
                            ShowInactiveItemsCheckedState = true;
                        }
                        else if (IsShowInactiveItems != null)
                        {
                            ShowInactiveItemsCheckedState = IsShowInactiveItems.Value;
                        }
                        // The resolved state is handed to the delegate, with an indeterminate
                        // checkbox passed as false.
                        if (StoreInactiveItemsDefaultChecked != null)
                        {
                            StoreInactiveItemsDefaultChecked(ShowInactiveItemsCheckedState.GetValueOrDefault(false));
                        }
                    }
                }
                else ChkShowInactiveItems.Visibility = Visibility.Collapsed;
            }

            EntitySearchTextBox = Template.FindName("PART_txtSearch", this) as TextBox;
            if (EntitySearchTextBox != null)
            {
                // The watermark is a VisualBrush that paints gray "Search List" text as the box
                // background. The focus handlers swap it for a transparent brush while the user is
                // typing or when text is present.
                SerachTextWatermark = new VisualBrush();
                SerachTextWatermark.AlignmentX = AlignmentX.Left;
                SerachTextWatermark.AlignmentY = AlignmentY.Center;
                SerachTextWatermark.Stretch = Stretch.None;
                SerachTextWatermark.Visual = new TextBlock
                {
                    Margin = new Thickness(2, 0, 0, 0),
                    Text = "Search List",
                    Foreground = Brushes.LightGray,
                    FontWeight = FontWeights.SemiBold,
                };
                EntitySearchTextBox.Background = SerachTextWatermark;
                EntitySearchTextBox.TextChanged += EntitySearchTextBox_TextChanged;
                EntitySearchTextBox.GotFocus += EntitySearchTextBox_GotFocus;
                EntitySearchTextBox.LostFocus += EntitySearchTextBox_LostFocus;
                EntitySearchTextBox.Focus();
            }

            ImgClearSearch = Template.FindName("PART_imgClearSearch", this) as Image;
            if (ImgClearSearch != null)
            {
                ImgClearSearch.MouseDown += ImgClearSearch_MouseDown;
            }

            ButtonRefresh = Template.FindName("PART_btnRefreshList", this) as Button;
            if (ButtonRefresh != null)
            {
                ButtonRefresh.Click += ButtonRefreshClick;
                ButtonRefresh.Visibility = HasCacheRefreshOption ? Visibility.Visible : Visibility.Collapsed;
            }

            // Reading EntityCollectionView here builds and filters the view if that has not
            // happened yet. The stored total therefore counts only rows that pass the current
            // filter.
            EntityListView.ItemsSource = EntityCollectionView;
            if (EntityCollectionView != null)
            {
                _TotalEntityCollectionViewCount = EntityCollectionView.OfType<SelectableEntityWrapper<T>>().Count();
            }
            // Re-runs the filter when show-inactive is checked, so the view reflects the state
            // resolved above.
            if (ShowInactiveItemsCheckedState.GetValueOrDefault(false))
            {
                ChkShowInactiveItems_Click(this, null);
            }
            SetCheckAllState();
        }

        /// <summary>
        /// Clears the cache for LookupEntityType, lets the subclass drop its list, and then
        /// rebuilds the view while keeping the selection.
        /// </summary>
        private void ButtonRefreshClick(object sender, RoutedEventArgs e)
        {
            if (HasCacheRefreshOption)
            {
                RFDataViewModelFactory.RefreshCache(LookupEntityType.GetValueOrDefault());
                ResetEntityList();
                RefreshWindow();
            }
        }

        /// <summary>
        /// The selected ids are read before the view is discarded. They are then reapplied to the
        /// rebuilt view, where only ids still present in the reloaded list become selected again.
        /// Example: ids 3 and 7 were selected and 7 no longer exists, so only 3 stays selected.
        /// </summary>
        private void RefreshWindow()
        {
            var selectedValues = SelectedValues;
            _collView = null;
            EntityListView.ItemsSource = EntityCollectionView;
            if (EntityCollectionView != null)
            {
                _TotalEntityCollectionViewCount = EntityCollectionView.OfType<SelectableEntityWrapper<T>>().Count();
            }
            SelectedValues = selectedValues;
            SetCheckAllState();
        }

        /// <summary>
        /// Set by ShowEntitySelectionDialog before the dialog is shown when an SFL cache exists. It
        /// is consumed once on Loaded to restore the cached sorting column.
        /// </summary>
        private bool _needToLoadSortingColumn = false;
        private void HandleSortingColumnLoading()
        {
            if (!_needToLoadSortingColumn) return;
            SortingColumnInfo sortingColumnInfo = null;
            if (
                SFLCache.GetValue(SFLCacheKey_SortingColumnInfo,
                                  out sortingColumnInfo))
            {
                EntityListView.SortingColumn = sortingColumnInfo;
            }
            _needToLoadSortingColumn = false;
        }

        /// <summary>
        /// Subclasses can return a condition that adds a data trigger to every cell template, used
        /// for per-row formatting.
        /// </summary>
        protected virtual FormatCondition GetFormatCondition
        {
            get { return null; }
        }
        /// <summary>
        /// Header is a single TextBlock showing the column's header text, aligned like the column's
        /// cells. The template is sealed so it cannot be changed after creation.
        /// </summary>
        private DataTemplate GetHeaderTemplate(GridViewColumn column, HorizontalAlignment hAlign)
        {
            var dataTemplate = new DataTemplate();
            var factoryText = new FrameworkElementFactory(typeof(TextBlock));
            factoryText.SetValue(FrameworkElement.HorizontalAlignmentProperty, hAlign);
            factoryText.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 0, 2));
            factoryText.SetValue(TextBlock.TextProperty, column.Header);

            dataTemplate.VisualTree = factoryText;
            dataTemplate.Seal();
            return dataTemplate;
        }

        /// <summary>
        /// Each cell is a named TextBlock bound through the given binding. When a valid format
        /// condition exists, a DataTrigger bound on the row wrapper applies its setter when the
        /// bound value equals ConditionValue.
        /// </summary>
        private DataTemplate GetCellTemplate(Binding dataBinding, TextAlignment tAlign)
        {
            var dataTemplate = new DataTemplate();
            var textFactory = new FrameworkElementFactory(typeof(TextBlock), "PART_cellTextBlock");
            textFactory.SetValue(FrameworkElement.NameProperty, "PART_cellTextBlock");
            textFactory.SetValue(TextBlock.TextAlignmentProperty, tAlign);
            textFactory.SetBinding(TextBlock.TextProperty, dataBinding);

            var formatCondition = GetFormatCondition;
            if (formatCondition != null && formatCondition.IsValid)
            {
                var trigger = new DataTrigger()
                {
                    Binding = new Binding(formatCondition.ConditionDataPropertyWrapper),
                    Value = formatCondition.ConditionValue
                };
                trigger.Setters.Add(new Setter(formatCondition.SetterProperty, formatCondition.SetterValue));
                dataTemplate.Triggers.Add(trigger);
            }

            dataTemplate.VisualTree = textFactory;
            dataTemplate.Seal();
            return dataTemplate;
        }

        /// <summary>
        /// An indeterminate checkbox does not refilter. Any checked or unchecked state reapplies
        /// the filter predicate.
        /// </summary>
        private void ChkShowInactiveItems_Click(object sender, RoutedEventArgs e)
        {
            if (ChkShowInactiveItems.IsChecked != null)
            {
                Filter();
            }
        }

        private void ImgClearSearch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            EntitySearchTextBox.Clear();
        }

        private void EntitySearchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(EntitySearchTextBox.Text))
            {
                EntitySearchTextBox.Background = SerachTextWatermark;
                return;
            }

            EntitySearchTextBox.Background = Brushes.Transparent;
        }

        private void EntitySearchTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            EntitySearchTextBox.Background = Brushes.Transparent;
        }

        /// <summary>
        /// Shows the clear-search image only while there is text, and refilters on every text
        /// change, so the list narrows as the user types.
        /// </summary>
        private void EntitySearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(EntitySearchTextBox.Text))
            {
                ImgClearSearch.Visibility = Visibility.Visible;
            }
            else
            {
                ImgClearSearch.Visibility = Visibility.Hidden;
            }
            Filter();
        }

        /// <summary>
        /// Assigning the predicate makes the view re-evaluate every item, even when the same
        /// predicate is already set.
        /// </summary>
        private void Filter()
        {
            EntityCollectionView.Filter = FilterPredicate;
        }

        /// <summary>
        /// Besides deciding visibility, this clears the selection of any row the filter hides.
        /// Hidden rows therefore never appear in GetSelectedItems or in the selection counts.
        /// </summary>
        private bool FilterPredicate(object obj)
        {
            var entitySelectableWrapper = obj as SelectableEntityWrapper<T>;
            var bIncludeInUIPredicate = MatchesSearchAndInactiveFilter(entitySelectableWrapper);
            if (!bIncludeInUIPredicate && entitySelectableWrapper.EntityIsSelected)
            {
                entitySelectableWrapper.EntityIsSelected = false;
            }
            return bIncludeInUIPredicate;
        }

        /// <summary>
        /// Field-name-to-formatter map passed to the search helper, so a subclass can search
        /// displayed text instead of raw values. The default is empty.
        /// </summary>
        protected virtual IDictionary<string, Func<string, string>> FormatFields()
        {
            return new Dictionary<string,Func<string,string>>();
        }

        /// <summary>
        /// A null wrapper or entity is always shown. Otherwise the row must match the search text
        /// through the helper. For state-aware models, the row must also be active unless
        /// show-inactive is checked or indeterminate. Example: show-inactive unchecked and
        /// IsActiveState false means the row is hidden.
        /// </summary>
        private bool MatchesSearchAndInactiveFilter(SelectableEntityWrapper<T> objSt)
        {
            if (objSt == null || objSt.Entity == null)
            {
                return true;
            }
            var result = true;

            string filterText = null;
            if (EntitySearchTextBox != null)
            {
                filterText = EntitySearchTextBox.Text;
            }
            if (!string.IsNullOrEmpty(filterText))
            {
                if (!SelectionWindowHelper.FindInReadOnlyDataRow(objSt.Entity, filterText, FormatFields()))
                    return false;
            }

            if (HasStateDataModel)
            {
                if (ShowInactiveItemsCheckedState != null)
                {
                    if (!ShowInactiveItemsCheckedState.Value)
                    {
                        result = (objSt.Entity as IHasStateDataModel).IsActiveState;
                        if (!result)
                            return false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Leaves _closeFlag false before closing, so the dialog result is null.
        /// </summary>
        protected virtual void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            _closeFlag = false;
            Close();
        }

        /// <summary>
        /// Marks the close as confirmed. ShowEntitySelectionDialog reads the flag after ShowDialog
        /// returns to decide whether to build a result.
        /// </summary>
        protected virtual void OnOkClicked(object sender, RoutedEventArgs e)
        {
            _closeFlag = true;
            Close();
        }

        /// <summary>
        /// Produces a relative pack-style URI of the form "/name;component/path", with the name
        /// taken from the assembly that contains this class.
        /// </summary>
        private Uri BuildUri(string path)
        {
            try
            {
                var assemblyName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().FullName);
                return new Uri("/" + assemblyName + ";component/" + path, UriKind.Relative);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wraps each entity, marking it selected when its Id is among the pre-selected ids. Each
        /// wrapper's PropertyChanged is subscribed so that selection changes can update the
        /// select-all checkbox.
        /// </summary>
        private ObservableCollection<SelectableEntityWrapper<T>> WrapEntityList()
        {
            var list = new ObservableCollection<SelectableEntityWrapper<T>>();
            foreach (var entity in EntityList)
            {
                var entitySelected = false;
                if ((PreSelectedEntityIds != null) && (PreSelectedEntityIds.Contains(entity.Id)))
                {
                    entitySelected = true;
                }
                var entityWrapper = new SelectableEntityWrapper<T>(){Entity = entity, EntityIsSelected = entitySelected};
                entityWrapper.PropertyChanged += OnWrapperEntityPropertyChanged;
                list.Add(entityWrapper);
            }
            return list;
        }

        private void chkSelectAllChecked(object sender, RoutedEventArgs e)
        {
            if (_selectionFeedBack)
            {
                return;
            }
            selectAllItems();
        }

        /// <summary>
        /// Selects only the rows visible through the filter. The guard stops each row change from
        /// recomputing the select-all state.
        /// </summary>
        private void selectAllItems()
        {
            _selectionFeedBack = true;
            var entityCollectionView = EntityCollectionView.OfType<SelectableEntityWrapper<T>>();
            foreach (var selectableEntityWrapper in entityCollectionView)
            {
                selectableEntityWrapper.EntityIsSelected = true;
            }
            _selectionFeedBack = false;
        }

        private void chkSelectAllUnchecked(object sender, RoutedEventArgs e)
        {
            if (_selectionFeedBack)
            {
                return;
            }
            deselectAllItems();
        }

        /// <summary>
        /// Deselects only the rows visible through the filter, under the same guard as
        /// selectAllItems.
        /// </summary>
        private void deselectAllItems()
        {
            _selectionFeedBack = true;
            var entityCollectionView = EntityCollectionView.OfType<SelectableEntityWrapper<T>>();
            foreach (var selectableEntityWrapper in entityCollectionView)
            {
                selectableEntityWrapper.EntityIsSelected = false;
            }
            _selectionFeedBack = false;
        }

        /// <summary>
        /// Counts only rows that pass the current filter, because enumerating an ICollectionView
        /// yields its filtered items.
        /// </summary>
        private int SelectedEntityCount
        {
            get
            {
                if (EntityCollectionView != null)
                {
                    return EntityCollectionView.OfType<SelectableEntityWrapper<T>>().Count(e => e.EntityIsSelected);
                }
                return 0;
            }
        }

        private int TotalEntityCount
        {
            get
            {
                if (EntityCollectionView != null)
                {
                    return EntityCollectionView.OfType<SelectableEntityWrapper<T>>().Count();
                }
                return 0;
            }
        }

        /// <summary>
        /// Ignores changes made while the guard is set and any property other than
        /// EntityIsSelected, so bulk selection and unrelated updates do not rescan the list.
        /// </summary>
        private void OnWrapperEntityPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (_selectionFeedBack)
            {
                return;
            }

            if (!args.PropertyName.Equals("EntityIsSelected")) return;

            SetCheckAllState();
        }

        /// <summary>
        /// Three-state mapping: no selection means unchecked, all visible rows selected means
        /// checked, anything else means indeterminate. Example: 3 of 5 selected gives null. The
        /// guard stops the resulting Checked or Unchecked event from selecting or deselecting
        /// everything.
        /// </summary>
        private void SetCheckAllState()
        {
            _selectionFeedBack = true;
            if (ChkSelectAll != null)
            {
                var c = SelectedEntityCount;
                ChkSelectAll.IsChecked = c == 0 ? (bool?)false : (c == TotalEntityCount ? (bool?)true : null);
            }
            _selectionFeedBack = false;
        }

        private int PreSelectedEntityIdsCount
        {
            get
            {
                if (PreSelectedEntityIds != null)
                {
                    return PreSelectedEntityIds.Count();
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns a materialized list of the ids of selected visible rows, in the view's current
        /// sort order.
        /// </summary>
        protected IEnumerable<int> GetSelectedItems()
        {
            return
                EntityCollectionView.OfType<SelectableEntityWrapper<T>>()
                                    .Where(i => i.EntityIsSelected)
                                    .Select(item => item.Entity.Id)
                                    .ToList();
        }

        /// <summary>
        /// The setter does nothing before the view exists. A null value deselects everything, and
        /// any other value selects exactly the visible rows whose ids it contains.
        /// </summary>
        public virtual IEnumerable<int> SelectedValues
        {
            get
            {
                return GetSelectedItems();
            }
            set
            {
                if (EntityCollectionView == null) return;

                if (value == null)
                {
                    deselectAllItems();
                    return;
                }

                var entityCollectionView = EntityCollectionView.OfType<SelectableEntityWrapper<T>>();
                foreach (var selectableEntityWrapper in entityCollectionView)
                {
                    selectableEntityWrapper.EntityIsSelected = value.Contains(selectableEntityWrapper.Entity.Id);
                }
            }
        }

        /// <summary>
        /// Call this instead of ShowDialog directly. It resolves the owner first and arms the
        /// one-time sorting restore. Because the All check comes before the count checks, a
        /// selection that equals the stored visible count returns All, even when only one row is
        /// visible. All carries null ids when a value is required, and the id list when the value
        /// is nullable.
        /// </summary>
        public override SelectedEntities ShowEntitySelectionDialog()
        {
            // Load owner application window to gain some stuff
            LoadOwnerWindowStuffs();
            _needToLoadSortingColumn = HasSFLCache;
            ShowDialog();
            if (_closeFlag)
            {
                if (HasSFLCache && EntityListView != null)
                {
                    // Saves the user's sorting choice only on OK, so that the next dialog using
                    // the same cache restores it on Loaded.
                    SFLCache[SFLCacheKey_SortingColumnInfo] = EntityListView.SortingColumn;
                }
                var selectedEntityList = GetSelectedItems();
                var selectedItemsCount = selectedEntityList.Count();
                if (IsAllSelected)
                {
                    if (!IsSelectedValueNullable)
                    {
                        return new SelectedEntities(EntitySelectionType.All, null, ShowInactiveItemsCheckedState);
                    }
                    else
                    {
                        return new SelectedEntities(EntitySelectionType.All, selectedEntityList, ShowInactiveItemsCheckedState);
                    }
                }
                if (selectedItemsCount == 1)
                {
                    int id;
                    if (int.TryParse(selectedEntityList.FirstOrDefault().ToString(), out id))
                    {
                        return new SelectedEntities(EntitySelectionType.Single, selectedEntityList, ShowInactiveItemsCheckedState)
                        {
                            SingleSelectedText = GetSingleSelectionText(id)
                        };
                    }
                    return new SelectedEntities(EntitySelectionType.Multiple, selectedEntityList, ShowInactiveItemsCheckedState)
                    {
                        SingleSelectedText = GetSingleSelectionText(null)
                    };
                }
                if (selectedItemsCount > 1)
                {
                    return new SelectedEntities(EntitySelectionType.Multiple, selectedEntityList, ShowInactiveItemsCheckedState);
                }
                if (selectedItemsCount == 0)
                {
                    return new SelectedEntities(EntitySelectionType.None, null, ShowInactiveItemsCheckedState);
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the current owner if it is an application window. Otherwise it tries the active
        /// application window, and then scans open windows from the last one for an active window
        /// owned by an application window. The owner is assigned before ShowDialog so that
        /// CenterOwner has a window to center on.
        /// </summary>
        private void LoadOwnerWindowStuffs()
        {
            var isOwnerFound = false;
            IRFApplicationWindow appWindow =null;
            if (Owner is IRFApplicationWindow)
            {
                appWindow = Owner as IRFApplicationWindow;
                isOwnerFound = true;
            }
            else
            {
                appWindow = RFApplicationService.ActiveAppWindow;
            }

            if (appWindow == null && Application.Current != null)
            {
                /* Insted of just looking the Application.Current.MainWindow, I 
                 * go through all windows and find one of them is the active window */
                var appWindows = Application.Current.Windows;
                for (int w = appWindows.Count - 1; w >= 0; w--)
                {
                    var wn = appWindows[w];
                    if (wn != null && wn.IsActive && wn.Owner is IRFApplicationWindow)
                    {
                        appWindow = wn.Owner as IRFApplicationWindow;
                        break;
                    }
                }
            }

            if (appWindow != null && !isOwnerFound)
            {
                Owner = appWindow as Window;
            }
        }

        /// <summary>
        /// Compares the live selected count with the visible count stored at load or refresh. A
        /// filter change afterwards can make these two numbers refer to different row sets.
        /// </summary>
        private bool IsAllSelected
        {
            get { return SelectedEntityCount == _TotalEntityCollectionViewCount; }
        }

        #region IFilterSetControl Implementation region
        public bool Validate()
        {
            return true;
        }

        /// <summary>
        /// True when any row is selected, and also when both counts are zero, because with an empty
        /// list 0 equals 0.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                var c = SelectedEntityCount;
                return c > 0 || c == TotalEntityCount;
            }
        }

        /// <summary>
        /// Detaches each visual child from this window and returns the detached children. A visual
        /// can have only one visual parent, so they must be detached before another parent can host
        /// them.
        /// </summary>
        public List<Visual> HijackVisualChilds()
        {
            var res = new List<Visual>();
            for (int i = 0; i < VisualChildrenCount; i++)
            {
                var v = GetVisualChild(i);
                RemoveVisualChild(v);
                res.Add(v);
            }

            return res;
        }
        #endregion

        #region ISFLWindow Implementation region
        /// <summary>
        /// Proxies the show-inactive checkbox. Reads null and ignores writes when the template has
        /// no such checkbox.
        /// </summary>
        public bool? ShowInactiveItemsCheckedState
        {
            get { return ChkShowInactiveItems != null ? ChkShowInactiveItems.IsChecked : null; }
            set { if (ChkShowInactiveItems != null) ChkShowInactiveItems.IsChecked = value; }
        }

        public void ReflectInactiveItemsList()
        {
            ChkShowInactiveItems_Click(null, null);
        }

        public void ResetSearchText()
        {
            if (EntitySearchTextBox != null && !string.IsNullOrEmpty(EntitySearchTextBox.Text))
                EntitySearchTextBox.Clear();
        }

        /// <summary>
        /// Clears the search text, removes any sorting the user applied, and reapplies the default
        /// Sorting to the list view's items using the Entity-prefixed property names.
        /// </summary>
        public void Reset()
        {
            ResetSearchText();
            if (EntityListView == null)
                return;
            EntityListView.ClearSorting();
            if (Sorting == null)
                return;

            foreach (var entitySorting in Sorting)
            {
                EntityListView.Items.SortDescriptions
                    .Add(new SortDescription("Entity." + entitySorting.PropertyName, entitySorting.Direction));
            }
        }

        /// <summary>
        /// Null when there is no show-inactive checkbox, false when nothing counts as filtered, and
        /// otherwise whether any selected visible row is inactive.
        /// </summary>
        public bool? IsSelectedValuesContainsInactiveItem
        {
            get
            {
                if (ChkShowInactiveItems == null) return null;
                if (!HasFilters) return false;
                return EntityCollectionView.OfType<SelectableEntityWrapper<T>>().Any(item => item.EntityIsSelected && item.IsInactive);
            }
        }

        public SortingColumnInfo SortingColumn
        {
            get { return EntityListView != null ? EntityListView.SortingColumn : null; }
            set { if (EntityListView != null) EntityListView.SortingColumn = value; }
        }

        public bool HasInactiveField { get { return HasStateDataModel; } }

        #endregion

        #region Mapping Values Related
        /// <summary>
        /// Throws MissingFieldException when no MappingKeys type is found. Returns the enum's value
        /// only when MappingKeys is an enum with exactly one member, and null in every other case.
        /// </summary>
        public object GetMappingKey()
        {
            var mapType = GetMappingKeysType();
            if (mapType==null)
            {
                throw new MissingFieldException(NameMappingKeys);
            }

            if (mapType.IsEnum)
            {
                var val = Enum.GetValues(mapType);
                if (val.Length == 1)
                {
                    return val.GetValue(0);
                }
            }
            return null;
        }

        /// <summary>
        /// GetNestedType with only a name finds public nested types only. The search checks the
        /// runtime type and then walks up at most 100 base types, stopping at the first match or
        /// when the chain ends.
        /// </summary>
        private Type GetMappingKeysType()
        {
            var curCount = 1;
            var type = GetType();
            var mapType = type.GetNestedType(NameMappingKeys);
            while (mapType == null && curCount < 101)
            {
                if (type != null)
                {
                    type = type.BaseType;
                }
                if (type != null)
                {
                    mapType = type.GetNestedType(NameMappingKeys);
                }
                curCount = curCount + 1;
            }
            return mapType;
        }

        public void ReflectChanges() { }
        #endregion

        private bool HasSFLCache { get { return SFLCache != null; } }

        protected string SingleSelectedResultColumnName { get; set; }
        /// <summary>
        /// Shows the property named by SingleSelectedResultColumnName, which must match exactly one
        /// column that has a header text or Single throws. Without that name, the first column with
        /// a header text is used. A null id uses the list's current SelectedItem instead of an id
        /// lookup. The property is read by reflection directly on the entity, so a dotted
        /// DataProperty path finds no property and the result is null.
        /// </summary>
        public override string GetSingleSelectionText(int? selectedId)
        {
            string singleSelectionText = null;
            var columnsContainsHeaderText = Columns.Where(column => !string.IsNullOrEmpty(column.HeaderText));
            if (columnsContainsHeaderText.Count() > 0)
            {
                var singleSelectedResultColumnName =
                    SingleSelectedResultColumnName == null
                        ? columnsContainsHeaderText.First().DataProperty
                        : columnsContainsHeaderText.Single(i => i.DataProperty == SingleSelectedResultColumnName).DataProperty;
                
                var selectedEntity = selectedId == null ? EntityListView.SelectedItem as SelectableEntityWrapper<T> : 
                    EntityCollectionView.OfType<SelectableEntityWrapper<T>>().SingleOrDefault(i => i.Entity.Id == selectedId.Value);

                if (selectedEntity != null)
                {
                    var entity = selectedEntity.Entity;
                    var propertyInfo = entity.GetType().GetProperty(singleSelectedResultColumnName);
                    if (propertyInfo != null)
                    {
                        var propValue = propertyInfo.GetValue(entity, null);
                        if (propValue != null)
                        {
                            singleSelectionText = propValue.ToString();
                        }
                    }
                }
            }
            return singleSelectionText;
        }
    }
}
