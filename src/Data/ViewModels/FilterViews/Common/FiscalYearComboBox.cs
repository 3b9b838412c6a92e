/*
 * Read-only combo box of financial years. Each item's YearModifier is its offset from the current
 * financial year, running from +1 (next year) down to -5, or down to a chosen start year. Every
 * flag or start-year setter rebuilds the list through PopulateCombo. PopulateCombo snapshots the
 * current selection and then reselects the same calendar year with events suppressed. Selection by
 * enum casts FinancialYearTypes to and from that offset. Initialization sets a minimum width,
 * builds the list and selects this year. The control keeps keyboard focus while nothing is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class FiscalYearComboBox : RFRibbonComboBox
    {
        private bool _isSevenFinacialYearEnabled;
        /// <summary>
        /// The offset-0 item from the latest rebuild; it is reset to null before each rebuild and
        /// stays null when This Year is disabled.
        /// </summary>
        private FinancialYearFilterItem _thisYear;
        /// <summary>
        /// Selection captured at the start of PopulateCombo, before Items.Clear removes it.
        /// </summary>
        private FinancialYearFilterItem _lastSelected;

        private bool _isThisYearEnabled = true;
        private bool _isLastYearEnabled = true;
        private bool _isNextYearEnabled = true;

        /// <summary>
        /// When set, every year from this one up to next year is listed and the per-year flags are
        /// ignored. If it is later than next year, the loop never runs and the list is empty.
        /// </summary>
        private int? _startFinancialYear;
        public int? StartFinancialYear
        {
            get { return _startFinancialYear; }
            set
            {
                _startFinancialYear = value;
                PopulateCombo();
            }
        }
        
        public bool IsThisYearEnabled
        {
            get { return _isThisYearEnabled; }
            set
            {
                _isThisYearEnabled = value;
                PopulateCombo();
                // Re-enabling This Year also moves the selection to it; disabling it leaves the
                // reselection done by PopulateCombo.
                if (_isThisYearEnabled)
                    ChangeSelectionWithEventSupression(_thisYear);
            }
        }

        public bool IsLastYearEnabled
        {
            get { return _isLastYearEnabled; }
            set
            {
                _isLastYearEnabled = value;
                PopulateCombo();
            }
        }

        public bool IsNextYearEnabled
        {
            get { return _isNextYearEnabled; }
            set
            {
                _isNextYearEnabled = value;
                PopulateCombo();
            }
        }

        public bool IsSevenFinacialYearEnabled
        {
            get { return _isSevenFinacialYearEnabled; }
            set
            {
                _isSevenFinacialYearEnabled = value;
                PopulateCombo();
            }
        }

        public int? SelectedYear
        {
            get
            {
                var item = GetSelectedItem<FinancialYearFilterItem>();
                return item == null ? default(int?) : item.Year;
            }
            set
            {
                object item = null;
                // A null or unlisted year selects nothing, which clears the current selection.
                if(value.HasValue) item = GetItems<FinancialYearFilterItem>().FirstOrDefault(i => i.Year == value.Value);
                SelectedItem=item;
            }
        }

        public void ChangeYearWithEventSuppressed(int? year)
        {
            if (!year.HasValue)
            {
                ChangeSelectionWithEventSupression(null);
                return;
            }

            var newFiscalYear = GetItems<FinancialYearFilterItem>().FirstOrDefault(item => item.Year == year.Value);
            ChangeSelectionWithEventSupression(newFiscalYear);
        }

        public void ChangeYearWithEventSuppressed(FinancialYearTypes fiscalYearType)
        {
            // && binds tighter than ||, so the selection is cleared for Unknown, or for LastYear
            // only while Last Year is disabled. Other values look up the item whose offset equals
            // the enum's numeric value and clear the selection when none exists.
            if (fiscalYearType == FinancialYearTypes.Unknown || fiscalYearType == FinancialYearTypes.LastYear && !IsLastYearEnabled)
            {
                ChangeSelectionWithEventSupression(null);
                return;
            }

            var newFiscalYear = GetItems<FinancialYearFilterItem>().FirstOrDefault(item => item.YearModifier == (int)fiscalYearType);
            ChangeSelectionWithEventSupression(newFiscalYear);
        }

        public FinancialYearTypes SelectedFinancialYearType
        {
            get
            {
                var item = GetSelectedItem<FinancialYearFilterItem>();
                // The stored offset is cast straight back to the enum, so offsets and enum values
                // must share numbers.
                return item == null ? FinancialYearTypes.Unknown : (FinancialYearTypes) item.YearModifier;
            }
            set
            {
                SelectedItem = GetItems<FinancialYearFilterItem>().FirstOrDefault(item => item.YearModifier == (int) value);
            }
        }

        /// <summary>
        /// Keyed by offset; offsets below -5, which occur only with a StartFinancialYear, are
        /// clamped to -5 when looked up.
        /// </summary>
        private static readonly IDictionary<int, string> FinancialYearTextMap = new Dictionary<int, string>
        {
            {1, "Next Year (FY {0})"},
            {0, "This Year (FY {0})"},
            {-1, "Last Year (FY {0})"},
            {-2, "FY {0}"},
            {-3, "FY {0}"},
            {-4, "FY {0}"},
            {-5, "FY {0}"},
        };

        private const double DefaultWidth = 100;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Width.Equals is used because NaN == NaN is false, while double.Equals reports NaN as
            // equal; WPF leaves Width as NaN when none is set.
            if (Width.Equals(double.NaN) || Width < DefaultWidth)
                Width = DefaultWidth;

            // The list must exist before _thisYear is available to select; after the first build
            // _thisYear is null if This Year is disabled.
            PopulateCombo();
            IsReadOnly = true;
            SelectedItem = _thisYear;
        }

        private void PopulateCombo()
        {
            _thisYear = null;
            _lastSelected = GetSelectedItem<FinancialYearFilterItem>();
            Items.Clear();
            // The lowest offset to list, for example start 2018 against current 2024 gives -6,
            // listing 2025 down to 2018.
            var firstYearToDisplay = StartFinancialYear.HasValue
                ? StartFinancialYear.Value - CurrentFinancialYear
                : -5;
            
            // Walks offsets from next year downward, so items appear newest first.
            for (int i = 1; i >= firstYearToDisplay; i--)
            {
                bool addYearToList = true;
                int year = CurrentFinancialYear + i;
                if (i == 1) addYearToList = _isNextYearEnabled;
                if (i == 0) addYearToList = _isThisYearEnabled;
                if (i == -1) addYearToList = _isLastYearEnabled;

                //By default compare only two years last and this year
                // if combo box support the extended year count .If yes allow  more years 
                if (i < -1 && !IsSevenFinacialYearEnabled)
                {
                    addYearToList = false;
                }

                // A start year overrides every flag, so all years in its range are added.
                if (StartFinancialYear.HasValue || addYearToList)
                {
                    var item = new FinancialYearFilterItem
                    {
                        Year = year,
                        YearModifier = i,
                        YearString = string.Format(FinancialYearTextMap[i < -5 ? -5 : i], year),
                    };

                    Items.Add(item);

                    if (i == 0) _thisYear = item;
                }
            }

            // Reselects by calendar year, not by offset, so the same financial year stays chosen;
            // if it is no longer listed, the selection becomes null.
            if (_lastSelected != null)
                ChangeYearWithEventSuppressed(_lastSelected.Year);
        }

        /// <summary>
        /// Marking the preview event handled stops focus leaving an empty combo, and the text is
        /// selected so the user can type a value again.
        /// </summary>
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (SelectedItem == null)
            {
                e.Handled = true;
                SelectText();
            }
            base.OnPreviewLostKeyboardFocus(e);
        }

        /// <summary>
        /// The designer uses the client's calendar year; at run time the factory supplies the
        /// current financial year.
        /// </summary>
        private int CurrentFinancialYear => IsInDesignMode ? DateUtility.NowForClient().Year : DataModelsService.RFDataViewModelFactory.CurrentFinancialYear;

        private bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(this);
    }
}
