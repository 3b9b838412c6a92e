/*
 * Lets a report pick an as-of date as a month in the last, this or next financial year, and turns
 * that choice into the last second of that month. The month combo holds twelve month names
 * starting from the financial year's first month, and the year combo supplies a year number.
 * SelectedDate builds a date from that year and the month's list position, shifts it by
 * MonthAdjuster for a financial year that does not start in January, then moves to the end of the
 * month. The default month and year saved at construction drive HasFilters and ResetFilters, and a
 * change in either combo bubbles up as a DateChanged routed event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Commands;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Modules.CRM;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Resources.Libraries;
using VALNEVIK.Huxley.RF.Data.Models.Helpers;
using VALNEVIK.Huxley.RF.Data.Models.Modules.Banking;
using VALNEVIK.Huxley.RF.Data.Models.Modules.SalesPurchase;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class ReportFiscalPeriodFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        /// <summary>
        /// The number of months from January of CurrentFinancialYear to the financial year's real
        /// start date, computed in the constructor before the combos are filled.
        /// </summary>
        protected int MonthAdjuster;
        /// <summary>
        /// Combo items saved by SetDefaultDate; IsDirty compares the current selections with these,
        /// and ResetFilters puts them back.
        /// </summary>
        private MyMonth _defaultMonth;
        private FinancialYearFilterItem _defaultYear;

        public ReportFiscalPeriodFilter()
            : this(null, true)
        {
        }
        
        public ReportFiscalPeriodFilter(IReportDataViewModel reportDataViewModel, bool isLastYearEnabled)
            : base(reportDataViewModel)
        {
            DetermineMonthAdjuster();

            InitializeComponent();

            DateFilterBlinkyMessage = this.bmDateFilter;
            
            Initialize(isLastYearEnabled);

            cmbFilterByYear.SelectionChanged += cmbFilterByYear_SelectionChanged;
            cbbAsOfMonth.SelectionChanged += cbbAsOfMonth_SelectionChanged;

            // Today's month in the current financial year, used as the reset target.
            SetDefaultDate(RFDataViewModelFactory.CurrentFinancialYearStartDate.AddMonths((DateUtility.NowForClient().Month - RFDataViewModelFactory.CurrentFinancialYearStartDate.Month + 12) % 12));
        }

        private void DetermineMonthAdjuster()
        {
            DateTime financialYearStartDate = new DateTime(RFDataViewModelFactory.CurrentFinancialYear, 1, 1);
            DateTime currentFinancialYearStart = RFDataViewModelFactory.CurrentFinancialYearStartDate;
            // Example: with CurrentFinancialYear 2024 and a start date of 1 July 2023, the result
            // is (7-1)+(2023-2024)*12 = -6.
            MonthAdjuster = (currentFinancialYearStart.Month - financialYearStartDate.Month) + ((currentFinancialYearStart.Year - financialYearStartDate.Year) * 12);
        }

        private void Initialize(bool isLastYearEnabled)
        {
            //Make DateFilter invalid so ShowIfValid will work correctly
            IsValidEmpty = false;

            cmbFilterByYear.IsLastYearEnabled = isLastYearEnabled;

            //Populate comboboxes
            DateTime currentFinancialYearStart = RFDataViewModelFactory.CurrentFinancialYearStartDate;

            //Add month names to cbbAsOfMonth
            for (int monthIndexOfFiscalYear = 1; monthIndexOfFiscalYear <= 12; monthIndexOfFiscalYear++)
            {
                // Each item keeps the calendar month number, so SelectedMonth gives calendar
                // months while SelectedDate uses list position; with a July start, April is item
                // 10 but has Month 4.
                cbbAsOfMonth.Items.Add(new MyMonth(currentFinancialYearStart.Month, currentFinancialYearStart.ToString("MMMM")));
                currentFinancialYearStart = currentFinancialYearStart.AddMonths(1);
            }

            cbbAsOfMonth.IsReadOnly = true;
        }

        private void SetDefaultDate(DateTime date)
        {
            // Any date outside the current financial year falls back to that year's first month.
            if (date > RFDataViewModelFactory.CurrentFinancialYearEndDate || date < RFDataViewModelFactory.CurrentFinancialYearStartDate)
            {
                date = RFDataViewModelFactory.CurrentFinancialYearStartDate;
            }

            SelectedMonth = date.Month;
            SelectedFinancialYearType = FinancialYearTypes.ThisYear;
            // Reading back the selected items stores the actual list objects, because MyMonth does
            // not override Equals and IsDirty compares by reference.
            _defaultMonth = cbbAsOfMonth.SelectedItem as MyMonth;
            _defaultYear = cmbFilterByYear.SelectedItem as FinancialYearFilterItem;
        }
        
        /// <summary>
        /// With isReportSampling, the date is forced into this year, and an out-of-range date
        /// becomes the first month and the new default. Otherwise the year type depends on where
        /// the date falls, so a date three years back still maps to LastYear with its month kept.
        /// </summary>
        public void InitializeFiscalPeriod(DateTime asOfDate, bool isReportSampling)
        {
            if (isReportSampling)
            {
                if (asOfDate > RFDataViewModelFactory.CurrentFinancialYearEndDate || asOfDate < RFDataViewModelFactory.CurrentFinancialYearStartDate)
                {
                    asOfDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;

                    SetDefaultDate(asOfDate);
                }

                SelectedFinancialYearType = FinancialYearTypes.ThisYear;
                SelectedMonth = asOfDate.Month;
                return;
            }
           
            if (asOfDate > RFDataViewModelFactory.CurrentFinancialYearEndDate)
            {
                SelectedFinancialYearType = FinancialYearTypes.NextYear;
            }
            else if(asOfDate < RFDataViewModelFactory.CurrentFinancialYearStartDate)
            {
                SelectedFinancialYearType = FinancialYearTypes.LastYear;
            }
            else 
            {
                SelectedFinancialYearType = FinancialYearTypes.ThisYear;
            }
            SelectedMonth = asOfDate.Month;
        }

        private void cmbFilterByYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the combo's bubbling SelectionChanged as handled stops it there, and the
            // filter's own DateChanged reports the change instead.
            e.Handled = true;
            RaiseDateChangedRoutedEvent(sender);
        }

        private void cbbAsOfMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            RaiseDateChangedRoutedEvent(sender);
        }

        public override bool Validate()
        {
            ResetMessage();
            // Passes the computed date, which is null when either combo has no usable selection.
            return IsDateChangeAllowed(SelectedDate);
        }

        public DateTime? SelectedDate
        {
            get
            {
                var year = SelectedFiscalYear;
                // Depends on position: SelectedIndex is -1 with no selection, which makes month 0
                // and returns null.
                var month = cbbAsOfMonth.SelectedIndex + 1;

                if (year.HasValue && month > 0)
                {
                    // Example: adjuster -6, year 2024, first item (July) selected: 2024-01-01
                    // becomes 2023-07-01, then 2023-08-01, and the result is 2023-07-31 23:59:59.
                    var asOfDate = new DateTime(year.Value, month, 1);
                    
                    //adjust the month if database current financial year is not the current calendar year
                    asOfDate = asOfDate.AddMonths(this.MonthAdjuster);

                    //move to the first day of the following month
                    asOfDate = asOfDate.AddMonths(1);

                    //set the time to the last second of the month
                    return asOfDate.AddSeconds(-1);
                }

                return null;
            }
        }
        
        public FinancialYearTypes SelectedFinancialYearType
        {
            get { return cmbFilterByYear.SelectedFinancialYearType; }
            set { cmbFilterByYear.SelectedFinancialYearType = value; }
        }

        private int? SelectedFiscalYear => cmbFilterByYear.SelectedYear;

        public int? SelectedMonth
        {
            get
            {
                MyMonth selectedItem = cbbAsOfMonth.GetSelectedItem<MyMonth>();
                return (selectedItem != null) ? (int?)selectedItem.Month : null;
            }
            set
            {
                if (!value.HasValue)
                {
                    cbbAsOfMonth.ChangeSelectionWithEventSupression(null);
                }
                else
                {
                    // A value that matches no item makes FirstOrDefault give null, which clears
                    // the selection just as a null value does.
                    cbbAsOfMonth.ChangeSelectionWithEventSupression(cbbAsOfMonth.GetItems<MyMonth>().FirstOrDefault(item => item.Month == value.Value));
                }
            }
        }

        public static readonly RoutedEvent DateChangedRoutedEvent =
           EventManager.RegisterRoutedEvent(nameof(DateChanged), RoutingStrategy.Bubble, typeof(DateChangedRoutedEventHandler), typeof(ReportFiscalPeriodFilter));

        public event DateChangedRoutedEventHandler DateChanged
        {
            add { AddHandler(DateChangedRoutedEvent, value); }
            remove { RemoveHandler(DateChangedRoutedEvent, value); }
        }

        private void RaiseDateChangedRoutedEvent(object sender)
        {
            // The args carry SelectedDate as it stands when the event is raised, and it may be
            // null.
            DateChangedRoutedEventArgs args = new DateChangedRoutedEventArgs(DateChangedRoutedEvent, sender, SelectedDate);
            RaiseEvent(args);
        }

        private bool IsDirty => !Equals(cbbAsOfMonth.SelectedItem, _defaultMonth) || !Equals(cmbFilterByYear.SelectedItem, _defaultYear);
        
        public override bool HasFilters => IsDirty;

        /// <summary>
        /// Clears the message in every case, restores both saved defaults only when something
        /// differs, and returns whether it changed anything.
        /// </summary>
        public override bool ResetFilters()
        {
            ResetMessage();

            if (IsDirty)
            {
                cbbAsOfMonth.ChangeSelectionWithEventSupression(_defaultMonth);
                cmbFilterByYear.ChangeSelectionWithEventSupression(_defaultYear);
                    
                return true;
            }

            return false;
        }

        public int NumberFilterRows
        {
            get
            {
                // The main grid's row count, which is what this view reports through
                // IReportFilterViewLayoutDetails.
                return grdMain.RowDefinitions.Count;
            }
        }
    }
}
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// A month combo item: Month holds the calendar month number, Display holds the name that
    /// ToString shows, and equality is by reference.
    /// </summary>
    public class MyMonth
    {
        public String Display { get; set; }
        
        public MyMonth(int month, String display)
        {
            Month = month;
            Display = display;
        }

        public int Month { get; set; }

        public override string ToString()
        {
            return Display;
        }
    }
}
