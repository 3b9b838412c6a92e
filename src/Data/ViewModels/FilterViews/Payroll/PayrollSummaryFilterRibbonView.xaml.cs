/*
 * Lets the user pick a report date range inside the current financial year, either from a combo of
 * months and quarters or with two date pickers. DateFilterItem turns a period code into From/To
 * dates: codes 2 to 13 are July to June, 14 to 17 are quarters, and 1 ("Date Range") and -1
 * ("Custom") carry no dates. The constructor fills the combo and sets the picker bounds, attaches
 * handlers, selects index 0, and then applies an optional quarter and explicit dates, each later
 * step overriding the earlier ones. Choosing a combo entry copies its dates into the pickers. A
 * picker value that IsDateChangeAllowed rejects is replaced by the previous value or a financial
 * year bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollSummaryFilterRibbonView.xaml
    /// </summary>
    public partial class PayrollSummaryFilterRibbonView 
    {


        /// <summary>
        /// Chains down to the four-argument constructor with no view model, quarter or dates.
        /// </summary>
        public PayrollSummaryFilterRibbonView() : this(null)
        {
        }

        public PayrollSummaryFilterRibbonView(IReportDataViewModel reportDataViewModel): this(reportDataViewModel, null, null, null)
        {
        }

        public PayrollSummaryFilterRibbonView(IReportDataViewModel reportDataViewModel, int? quarter, DateTime? startDate, DateTime? endDate)
            : base(reportDataViewModel)
        {
            // The combo must be filled before the handlers and the default selection, since both
            // rely on its items existing.
            InitializeComponent();
            InitialiseDatesCombo();
            this.cmbDates.SelectionChanged += this.cmbDates_SelectionChanged;
            dtpFromDate.SelectedDateChanged += dtpFromDate_SelectedDateChanged;
            dtpToDate.SelectedDateChanged += dtpToDate_SelectedDateChanged;
            // Runs after the handlers are attached, so selecting index 0 goes through
            // cmbDates_SelectionChanged.
            SetDefaultValues();
            // Only quarter codes 14 to 17 are accepted, and index is code minus 1 because index 0
            // holds code 1; for example quarter 15 selects index 14, "2nd Quarter", whose dates
            // the combo handler copies into the pickers.
            if (quarter != null && quarter >= 14 && quarter <= 17)
                this.cmbDates.SelectedIndex = quarter.Value - 1;
            // Explicit dates are set after the quarter so they override its dates.
            if(startDate.HasValue)
                dtpFromDate.SelectedDate = startDate;
            if(endDate.HasValue)
                dtpToDate.SelectedDate = endDate;
        }

        void dtpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A rejected end date falls back to the financial year end unless the event reports
            // exactly one previous value.
            if(!IsDateChangeAllowed(dtpToDate.SelectedDate))
            {
                var defaultDate = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate;
                // The previous value is parsed from its string form with DateTime.TryParse, and
                // that result becomes the date written back.
                if (e.RemovedItems.Count == 1 && e.RemovedItems[0]!= null)
                    DateTime.TryParse(e.RemovedItems[0].ToString(), out defaultDate);
                // Assigning SelectedDate raises SelectedDateChanged again, so this handler runs
                // once more for the restored value.
                dtpToDate.SelectedDate = defaultDate;
            }
        }

        void dtpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsDateChangeAllowed(dtpFromDate.SelectedDate))
            {
                // Same fallback as the end date handler, but with the financial year start as the
                // default.
                var defaultDate = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate;
                if (e.RemovedItems.Count == 1 && e.RemovedItems[0] != null)
                    DateTime.TryParse(e.RemovedItems[0].ToString(), out defaultDate);
                dtpFromDate.SelectedDate = defaultDate;
            }
        }

        void cmbDates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without a view model, combo changes leave the pickers untouched.
            if ((base.DataViewModel == null) || (e.AddedItems.Count == 0))
            {
                return;
            }
            var item = e.AddedItems[0] as DateFilterItem;
            // The cast guards against items that are not DateFilterItem; every item added by
            // InitialiseDatesCombo is one.
            if (item == null)
                return;

            // For "Date Range" and "Custom" FromDate and ToDate are null, so choosing them clears
            // both pickers.
            dtpFromDate.SelectedDate = item.FromDate;
            dtpToDate.SelectedDate = item.ToDate;
        }

        private void SetDefaultValues()
        {
            // Index 0 is "Date Range", code 1, which has no dates; with a view model present this
            // clears both pickers.
            this.cmbDates.SelectedIndex = 0;
        }

        private void InitialiseDatesCombo()
        {
            // DisplayDateStart and DisplayDateEnd bound the calendars to the current financial
            // year as given by the factory.
            dtpFromDate.DisplayDateStart = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate;
            dtpFromDate.DisplayDateEnd = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate;
            dtpToDate.DisplayDateStart = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate;
            dtpToDate.DisplayDateEnd = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate;
            // Each Quarter code equals its index plus 1 except "Custom" (-1); the constructor's
            // quarter-to-index mapping depends on this order.
            cmbDates.Items.Add(new DateFilterItem { Quarter = 1, QuarterString = "Date Range" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 2, QuarterString = "July" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 3, QuarterString = "August" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 4, QuarterString = "September" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 5, QuarterString = "October" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 6, QuarterString = "November" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 7, QuarterString = "December" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 8, QuarterString = "January" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 9, QuarterString = "February" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 10, QuarterString = "March" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 11, QuarterString = "April" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 12, QuarterString = "May" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 13, QuarterString = "June" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 14, QuarterString = "1st Quarter" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 15, QuarterString = "2nd Quarter" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 16, QuarterString = "3rd Quarter" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = 17, QuarterString = "4th Quarter" });
            cmbDates.Items.Add(new DateFilterItem { Quarter = -1, QuarterString = "Custom" });
        }
    }

    /// <summary>
    /// Combo entry pairing display text with a period code; setting Quarter fills FromDate and
    /// ToDate from the current financial year.
    /// </summary>
    public class DateFilterItem
    {
        /// <summary>
        /// These constants are Quarter codes, not calendar month numbers.
        /// </summary>
        private const int JULY = 2;
        /// <summary>
        /// Codes run on from JULY = 2 in financial year order, so code 13 is June and 14 to 17 are
        /// the four quarters.
        /// </summary>
        private const int AUGUST = 3;
        private const int SEPTEMBER = 4;
        private const int OCTOBER = 5;
        private const int NOVEMBER = 6;
        private const int DECEMBER = 7;
        private const int JANUARY = 8;
        private const int FEBRUARY = 9;
        private const int MARCH = 10;
        private const int APRIL = 11;
        private const int MAY = 12;
        private const int JUNE = 13;
        private const int QUARTER_1 = 14;
        private const int QUARTER_2 = 15;
        private const int QUARTER_3 = 16;
        private const int QUARTER_4 = 17;

        /// <summary>
        /// Returned by ToString, which the ComboBox uses as the item's text.
        /// </summary>
        public string QuarterString;
        /// <summary>
        /// Starts at -1, the "Custom" code, and -1 produces no dates.
        /// </summary>
        private int _quarter = -1; // for default custom value

        public int Quarter
        {
            get { return _quarter; }
            set
            {
                _quarter = value;
                // Dates are computed only for codes 1 to 17; code 1 matches no case, so it and
                // non-positive codes leave FromDate and ToDate unchanged (null for a new item).
                if (value > 0 && value <= QUARTER_4)
                {
                    setDateRange();
                }
            }
        }
        /// <summary>
        /// CurrentFinancialYear is the calendar year in which the financial year ends: July to
        /// December use CurrentFinancialYear - 1, January to June use CurrentFinancialYear. For
        /// example, with 2024, October gives 1 Oct 2023 to the GetMonthEndDay result for 2023,
        /// month 10.
        /// </summary>
        private void setDateRange()
        {
            switch (_quarter)
            {
                // Quarter 1 spans from the payroll year start to the end of September of the
                // earlier calendar year; for 2024 that ends in September 2023.
                case QUARTER_1:
                    FromDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.PayrollYearStartDate(CurrentFinancialYear);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         9);
                    break;
                case QUARTER_2:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 10, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         12);
                    break;
                case QUARTER_3:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 1, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         3);
                    break;
                case QUARTER_4:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 4, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         6);
                    break;
                // July starts at the payroll year start rather than a literal 1 July, and ends at
                // the month end for July of the earlier year.
                case JULY:
                    FromDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.PayrollYearStartDate(CurrentFinancialYear);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         7);
                    break;

                case AUGUST:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 8, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         8);
                    break;
                case SEPTEMBER:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 9, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         9);
                    break;
                case OCTOBER:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 10, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         10);
                    break;
                case NOVEMBER:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 11, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         11);
                    break;
                case DECEMBER:
                    FromDate =
                        new DateTime(CurrentFinancialYear - 1, 12, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear - 1,
                                                                         12);
                    break;
                // From January on, the months fall in CurrentFinancialYear itself; for 2024,
                // January is 1 Jan 2024 to its month end.
                case JANUARY:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 1, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         1);
                    break;
                case FEBRUARY:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 2, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         2);
                    break;
                case MARCH:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 3, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         3);
                    break;
                case APRIL:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 4, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         4);
                    break;
                case MAY:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 5, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         5);
                    break;
                case JUNE:
                    FromDate =
                        new DateTime(CurrentFinancialYear, 6, 1);
                    ToDate =
                        VALNEVIK.Huxley.Utilities.DateUtility.GetMonthEndDay(CurrentFinancialYear,
                                                                         6);
                    break;
            }

        }

        public DateTime? FromDate { get; private set; }
        public DateTime? ToDate { get; private set; }
        /// <summary>
        /// Read from the factory on every access, so the dates reflect the financial year current
        /// at the moment Quarter is set, not when the combo is shown.
        /// </summary>
        static int CurrentFinancialYear
        {
            get { return DataModelsService.RFDataViewModelFactory.CurrentFinancialYear; }
        }

        /// <summary>
        /// Gives the combo its display text; a null QuarterString shows as an empty item.
        /// </summary>
        public override string ToString()
        {
            return QuarterString;
        }
    }
}
