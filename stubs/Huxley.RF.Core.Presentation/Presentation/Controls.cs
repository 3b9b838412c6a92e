// Stand-in for the host's report controls (VALNEVIK.Huxley.RF.Core.Presentation.Controls).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls
{
    /// <summary>Raised when the date of a date control changes.</summary>
    public delegate void DateChangedRoutedEventHandler(object sender, DateChangedRoutedEventArgs e);

    /// <summary>Raised when another tab of the additional filters window is shown.</summary>
    public delegate void AdditionalFilterViewChangedRoutedEventHandler(object sender, AdditionalFilterViewChangedRoutedEventArgs e);

    /// <summary>Old and new date of a date control.</summary>
    public class DateChangedRoutedEventArgs : RoutedEventArgs
    {
        public DateChangedRoutedEventArgs(RoutedEvent routedEvent, object source, DateTime? date)
            : base(routedEvent, source)
        {
            Date = date;
        }

        public DateChangedRoutedEventArgs(RoutedEvent routedEvent, object source, DateTime? oldDate, DateTime? date)
            : this(routedEvent, source, date)
        {
            OldDate = oldDate;
        }

        public DateTime? Date { get; private set; }

        public DateTime? OldDate { get; private set; }
    }

    /// <summary>Tab change in the additional filters window.</summary>
    public class AdditionalFilterViewChangedRoutedEventArgs : RoutedEventArgs
    {
        public int SelectedIndex { get; set; }

        /// <summary>True the first time the tab is shown.</summary>
        public bool IsNewlyLoaded { get; set; }

        /// <summary>True when the tab holds a selection list window.</summary>
        public bool IsSFL { get; set; }
    }

    /// <summary>Combo box of the report ribbons and filter views.</summary>
    public class RFRibbonComboBox : ComboBox
    {
        private bool _suppressSelectionChanged;

        /// <summary>The items of the given type, in list order.</summary>
        public IEnumerable<T> GetItems<T>()
        {
            return Items.OfType<T>().ToList();
        }

        /// <summary>
        /// The selected item when it is of the given type, else the value of that type a selected
        /// ComboBoxItem carries in its Tag, else the type's default.
        /// </summary>
        public T GetSelectedItem<T>()
        {
            if (SelectedItem is T)
            {
                return (T)SelectedItem;
            }
            var comboBoxItem = SelectedItem as ComboBoxItem;
            return comboBoxItem != null && comboBoxItem.Tag is T ? (T)comboBoxItem.Tag : default(T);
        }

        /// <summary>
        /// Selects the item, or the ComboBoxItem that carries it in its Tag, without raising
        /// SelectionChanged.
        /// </summary>
        public void ChangeSelectionWithEventSupression(object item)
        {
            _suppressSelectionChanged = true;
            try
            {
                SelectedItem = Items.OfType<ComboBoxItem>().FirstOrDefault(i => item != null && item.Equals(i.Tag)) ?? item;
            }
            finally
            {
                _suppressSelectionChanged = false;
            }
        }

        /// <summary>Selects the whole text of an editable combo box.</summary>
        public void SelectText()
        {
            var textBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (_suppressSelectionChanged)
            {
                return;
            }
            base.OnSelectionChanged(e);
        }
    }

    /// <summary>Text block placed on report headers and footers.</summary>
    public class RFTextBlock : TextBlock, IRFControl
    {
        /// <summary>How the font size follows the available height.</summary>
        public enum ScalingModes
        {
            WrapHeightIncreaseDecrease,
        }

        /// <summary>Identifies the control in saved report layouts.</summary>
        public string RFControlId { get; set; }

        /// <summary>False when the user may not delete the control in design mode.</summary>
        public bool CanDelete { get; set; }

        public bool IsDrillDownEnabled { get; set; }

        /// <summary>Excel column the text goes to on export.</summary>
        public int ExcelColumnIndex { get; set; }

        /// <summary>Adjusts the font size so the text fits the height; the stand-in keeps the size.</summary>
        public void ScaleFontSizeToFitHeight(ScalingModes scalingMode)
        {
        }
    }

    /// <summary>Text block that shows the page number of a printed page, in its format; the text follows every change.</summary>
    public class RFPageNumber : RFTextBlock
    {
        public static readonly DependencyProperty TotalPagesProperty =
            DependencyProperty.Register("TotalPages", typeof(int), typeof(RFPageNumber), new PropertyMetadata(0, (d, e) => ((RFPageNumber)d).ShowPageNumber()));

        private int _currentPage;
        private PageNumberFormat _pageNumberFormat;

        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; ShowPageNumber(); }
        }

        public int TotalPages
        {
            get { return (int)GetValue(TotalPagesProperty); }
            set { SetValue(TotalPagesProperty, value); }
        }

        public PageNumberFormat PageNumberFormat
        {
            get { return _pageNumberFormat; }
            set { _pageNumberFormat = value; ShowPageNumber(); }
        }

        private void ShowPageNumber()
        {
            Text = PageNumberFormat == PageNumberFormat.PageNumberOfTotal ? CurrentPage + " of " + TotalPages : CurrentPage.ToString();
        }
    }

    /// <summary>Text block that shows a date, with an optional prefix; the text follows every change.</summary>
    public class RFDateTextBlock : RFTextBlock
    {
        private DateTime _value;
        private string _prefixText;
        private bool _addPrefixText;

        public DateTime Value
        {
            get { return _value; }
            set { _value = value; ShowDate(); }
        }

        public string PrefixText
        {
            get { return _prefixText; }
            set { _prefixText = value; ShowDate(); }
        }

        public bool AddPrefixText
        {
            get { return _addPrefixText; }
            set { _addPrefixText = value; ShowDate(); }
        }

        private void ShowDate()
        {
            Text = AddPrefixText ? PrefixText + " " + Value.ToShortDateString() : Value.ToShortDateString();
        }
    }

    /// <summary>Image placed on a report in design mode.</summary>
    public class RFImage : Image
    {
    }

    /// <summary>Date picker of the report filters.</summary>
    public class RFDatePicker : DatePicker
    {
        public static readonly RoutedEvent DateChangedEvent =
            EventManager.RegisterRoutedEvent("DateChanged", RoutingStrategy.Bubble, typeof(DateChangedRoutedEventHandler), typeof(RFDatePicker));

        private bool _suppressDateChanged;

        /// <summary>Raised when the selected date changes, with the old and new date.</summary>
        public event DateChangedRoutedEventHandler DateChanged
        {
            add { AddHandler(DateChangedEvent, value); }
            remove { RemoveHandler(DateChangedEvent, value); }
        }

        /// <summary>Asked when the picker loses the keyboard focus; returns false when the date is invalid.</summary>
        public event Func<bool> ValidateOnLostFocus;

        /// <summary>Sets the date without raising DateChanged.</summary>
        public void ChangeDateWithEventSuppressed(DateTime? date)
        {
            _suppressDateChanged = true;
            try
            {
                SelectedDate = date;
            }
            finally
            {
                _suppressDateChanged = false;
            }
        }

        /// <summary>Parses the typed text into the selected date.</summary>
        public void ValidateText()
        {
            DateTime date;
            if (DateTime.TryParse(Text, out date))
            {
                SelectedDate = date;
            }
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (ValidateOnLostFocus != null)
            {
                ValidateOnLostFocus();
            }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (_suppressDateChanged)
            {
                return;
            }

            DateTime? oldDate = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as DateTime? : null;
            RaiseEvent(new DateChangedRoutedEventArgs(DateChangedEvent, this, oldDate, SelectedDate));
        }
    }

    /// <summary>Small message area that shows validation errors and warnings.</summary>
    public class RFBlinkyMessage : Control
    {
        public void ShowMessage(Severity severity, string message)
        {
            Visibility = Visibility.Visible;
        }

        public void ShowError(string message)
        {
            ShowMessage(Severity.Error, message);
        }

        public void ShowPopup(bool show)
        {
        }

        public void ClosePopup()
        {
        }

        public void Hide()
        {
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>A filter tab of the additional filters window and its selection list state.</summary>
    public class FilterSetControlInfo
    {
        public bool IsSFL { get; set; }

        public ISFLWindow SFLWindow { get; set; }

        public object SFLInactiveItemsSavedState { get; set; }

        public object SFLInactiveItemsDefaultState { get; set; }

        public object SFLSortingColumn { get; set; }

        public void SFLSave()
        {
        }

        public void SFLCancel()
        {
        }

        /// <summary>Returns true when resetting changed the list.</summary>
        public bool SFLReset()
        {
            return false;
        }
    }

    /// <summary>Tab control of the additional filters window.</summary>
    public class RFAdditionalFiltersTabControl : TabControl
    {
        public static readonly RoutedEvent AdditionalFilterViewChangedEvent =
            EventManager.RegisterRoutedEvent("AdditionalFilterViewChanged", RoutingStrategy.Bubble,
                typeof(AdditionalFilterViewChangedRoutedEventHandler), typeof(RFAdditionalFiltersTabControl));

        private readonly Dictionary<int, FilterSetControlInfo> _filterSetControlList = new Dictionary<int, FilterSetControlInfo>();

        public event AdditionalFilterViewChangedRoutedEventHandler AdditionalFilterViewChanged
        {
            add { AddHandler(AdditionalFilterViewChangedEvent, value); }
            remove { RemoveHandler(AdditionalFilterViewChangedEvent, value); }
        }

        /// <summary>Filter tabs by tab index.</summary>
        public Dictionary<int, FilterSetControlInfo> FilterSetControlList
        {
            get { return _filterSetControlList; }
        }

        public TabItem SelectedTab
        {
            get { return SelectedItem as TabItem; }
        }

        /// <summary>The tab item at the index, or null.</summary>
        public TabItem Tab(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] as TabItem : null;
        }

        /// <summary>
        /// A tab is listed the first time it is shown (holding its selection list window, if that
        /// is its content), and each tab shown raises AdditionalFilterViewChanged.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedIndex < 0)
            {
                return;
            }
            var isNewlyLoaded = !_filterSetControlList.ContainsKey(SelectedIndex);
            if (isNewlyLoaded)
            {
                var sflWindow = SelectedTab.Content as ISFLWindow;
                _filterSetControlList[SelectedIndex] = new FilterSetControlInfo { IsSFL = sflWindow != null, SFLWindow = sflWindow };
            }
            RaiseEvent(new AdditionalFilterViewChangedRoutedEventArgs
            {
                RoutedEvent = AdditionalFilterViewChangedEvent,
                SelectedIndex = SelectedIndex,
                IsNewlyLoaded = isNewlyLoaded,
                IsSFL = _filterSetControlList[SelectedIndex].IsSFL
            });
        }
    }

    /// <summary>The window that shows the additional filters of a report.</summary>
    public class RFAdditionalFiltersWindow : VALNEVIK.Huxley.RF.API.Core.Presentation.Windows.CustomWindowBase
    {
    }

    /// <summary>Grid used for group headers and footers of report tables.</summary>
    public class RFGrid : Grid
    {
        public static readonly DependencyProperty IsSeparatePagesEnabledProperty =
            DependencyProperty.Register("IsSeparatePagesEnabled", typeof(bool), typeof(RFGrid), new PropertyMetadata(false));

        /// <summary>
        /// Raised before a group starts a new page; its handlers are the module's own
        /// PreSeparatePagesRoutedEventHandler, which a template's handler must match exactly.
        /// </summary>
        public static readonly RoutedEvent PreSeparatePagesEvent =
            EventManager.RegisterRoutedEvent("PreSeparatePages", RoutingStrategy.Bubble,
                Type.GetType("VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.PreSeparatePagesRoutedEventHandler, Huxley.RF.Reports") ?? typeof(RoutedEventHandler), typeof(RFGrid));

        public bool IsSeparatePagesEnabled
        {
            get { return (bool)GetValue(IsSeparatePagesEnabledProperty); }
            set { SetValue(IsSeparatePagesEnabledProperty, value); }
        }

        /// <summary>
        /// Asks the handlers of PreSeparatePagesEvent whether the page break before this group
        /// should be cancelled; the stand-in never cancels.
        /// </summary>
        public bool ToCancelSeparatePages(object pageGenerator)
        {
            return false;
        }
    }
}
