/*
 * Read-only combo box of payroll years, with offsets from next year (+1) down to five years back.
 * Each flag setter rebuilds the list through PopulateCombo, which snapshots the selection and
 * reselects that year with events suppressed. The list is also rebuilt on every Loaded event, and
 * this year is picked when nothing is selected. Unlike the financial-year box, the range is fixed
 * and there is no start year. A null SelectedYear is ignored, and re-enabling This Year does not
 * change the selection. Enum selection casts PayrollYearTypes to and from the offset.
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
    public class PayrollYearComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// The offset-0 item saved by PopulateCombo; it is the default choice on Loaded when
        /// nothing was selected before.
        /// </summary>
        private PayrollYearFilterItem _thisYear;
        /// <summary>
        /// Selection captured before Items.Clear so the rebuild can restore the same year.
        /// </summary>
        private PayrollYearFilterItem _lastSelected;

        private bool _isLastYearEnabled = true;
        private bool _isThisYearEnabled = true;
        private bool _isNextYearEnabled = true;

        public bool IsLastYearEnabled
        {
            get { return _isLastYearEnabled; }
            set
            {
                _isLastYearEnabled = value;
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
        private bool _isSevenFinacialYearEnabled;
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
                var item = GetSelectedItem<PayrollYearFilterItem>();
                return item == null ? default(int?) : item.Year;
            }
            set
            {
                if (!value.HasValue)
                {
                    // NOTE: Do not do anything here - upgrade usages don't expect the state to change from Null to something else by setting it to null. 
                    //      It causes a double load bug when doing a load on SelectedItemsChanged.
                    return;
                }
                // A year that is not listed selects null, which clears the selection.
                SelectedItem = GetItems<PayrollYearFilterItem>().Where(item => item.Year == value.Value).FirstOrDefault();
            }
        }

        public void ChangeYearWithEventSuppressed(int? year)
        {
            if (!year.HasValue)
            {
                ChangeSelectionWithEventSupression(null);
                return;
            }
            var newPayrollYear = GetItems<PayrollYearFilterItem>().Where(i => i.Year == year.Value).FirstOrDefault();
            ChangeSelectionWithEventSupression(newPayrollYear);
        }

        public void ChangeYearWithEventSuppressed(PayrollYearTypes payrollYearType)
        {
            // Clears the selection for Unknown, or for LastYear only while Last Year is disabled,
            // since && binds before ||.
            if (payrollYearType == PayrollYearTypes.Unknown || payrollYearType == PayrollYearTypes.LastYear && !IsLastYearEnabled)
            {
                ChangeSelectionWithEventSupression(null);
                return;
            }
            // Matches on the enum's numeric value, so offsets and enum values must share numbers;
            // no match clears the selection.
            var newPayrollYear = GetItems<PayrollYearFilterItem>().Where(i => i.YearModifier == (int)payrollYearType).FirstOrDefault();
            ChangeSelectionWithEventSupression(newPayrollYear);
        }

        public PayrollYearTypes SelectedPayrollYearType
        {
            get
            {
                var item = GetSelectedItem<PayrollYearFilterItem>();
                // Casts the stored offset back to the enum.
                return item == null ? PayrollYearTypes.Unknown : (PayrollYearTypes)item.YearModifier;
            }
            set
            {
                SelectedItem = GetItems<PayrollYearFilterItem>().Where(item => item.YearModifier == (int)value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Has a key for every offset from +1 to -5, which is exactly the fixed loop range, so
        /// lookups never miss.
        /// </summary>
        private static readonly IDictionary<int, string> PayrollYearTextMap = new Dictionary<int, string>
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

            // Width.Equals matches NaN, which is WPF's unset width, whereas == would not.
            if (Width.Equals(double.NaN) || Width < DefaultWidth)
                Width = DefaultWidth;

            // Population is deferred to Loaded and repeats each time the control is loaded into a
            // visual tree, with PopulateCombo keeping the earlier year.
            this.Loaded += (target, args) =>
            {
                PopulateCombo();
                IsReadOnly = true;

                // PopulateCombo already restored any earlier year; this covers a first load,
                // falling back to this year, which can be null.
                if (SelectedItem == null)
                    SelectedItem = _lastSelected ?? _thisYear;
            };
        }

        private void PopulateCombo()
        {
            _lastSelected = GetSelectedItem<PayrollYearFilterItem>();
            Items.Clear();

            // Fixed range: years from next year down to five years back, newest first.
            for (int i = 1; i >= -5; i--)
            {
                bool addYearToList = true;
                int year = CurrentPayrollYear + i;
                if (i == 1) addYearToList = _isNextYearEnabled;
                if (i == 0) addYearToList = _isThisYearEnabled;
                if (i == -1) addYearToList = _isLastYearEnabled;

                //By default compare only two years last and this year for payroll
                // if combo box support the extended year count .If yes allow  more years 
                if (i < -1 && !IsSevenFinacialYearEnabled)
                {
                    addYearToList = false;
                }

                if (addYearToList)
                {
                    var item = new PayrollYearFilterItem
                    {
                        Year = year,
                        YearModifier = i,
                        YearString = string.Format(PayrollYearTextMap[i], year),
                    };

                    Items.Add(item);

                    if (i == 0) _thisYear = item;
                }
            }

            // Restores by calendar year; if that year was filtered out, the selection becomes
            // null.
            if (_lastSelected != null)
                ChangeYearWithEventSuppressed(_lastSelected.Year);
        }

        /// <summary>
        /// Handling the preview event keeps focus in the combo while nothing is selected, and
        /// selecting the text lets the user type again.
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
        /// The designer uses the client's calendar year; at run time the factory's current payroll
        /// year is used.
        /// </summary>
        private int CurrentPayrollYear => IsInDesignMode ? DateUtility.NowForClient().Year : DataModelsService.RFDataViewModelFactory.CurrentPayrollYear;

        private bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(this);
    }

    /// <summary>
    /// Payroll year entry with public fields and no equality override, so list lookups compare
    /// fields explicitly and any other comparison is by reference; ToString supplies the display
    /// label.
    /// </summary>
    public class PayrollYearFilterItem
    {
        public int Year;
        public int YearModifier;
        public string YearString;

        public override string ToString()
        {
            return YearString;
        }
    }
}
