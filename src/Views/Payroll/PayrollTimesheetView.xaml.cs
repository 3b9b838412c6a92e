/*
 * Drives a weekly payroll timesheet report with one column per weekday plus a total. On load, the
 * seven day columns are reordered so the week starts on the view model's FirstDayOfWeek. Each
 * day's footer total is bound to its day column's DisplayIndex so the total stays under the
 * matching column. Footer totals come from Helper.CalcSum over the group and are formatted with
 * two decimals. A cell drilldown opens the timesheet entry when the cell has a value and the entry
 * passes the validity check; a group header drilldown opens the employee record.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollTimesheetView.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class PayrollTimesheetView : ReportView
    {
        public PayrollTimesheetView()
        {
            // Must run before the handlers are attached, since it creates the named footer and day
            // columns used below.
            InitializeComponent();
            // Each footer cell gets its own handler naming the property it sums, and all of them
            // finish in FooterAmount.
            colSunSum.Calc += FooterAmountSun;
            colMonSum.Calc += FooterAmountMon;
            colTueSum.Calc += FooterAmountTue;
            colWedSum.Calc += FooterAmountWed;
            colThuSum.Calc += FooterAmountThu;
            colFriSum.Calc += FooterAmountFri;
            colSatSum.Calc += FooterAmountSat;
            colTotalSum.Calc += FooterAmountTotal;
            // Footer columns are bound only once the view is loaded; see RebindFooterItems.
            Loaded += RebindFooterItems;
        }

        protected void RebindFooterItems(object sender, RoutedEventArgs e)
        {
            // A binding rather than a copied value, so the footer's Grid.Column follows colSun's
            // DisplayIndex as the source reports changes, including the reordering done in
            // OnLoaded. Only the seven day footers are bound; colTotalSum keeps its layout
            // position.
            colSunSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colSun });
            colMonSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colMon });
            colTueSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colTue });
            colWedSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colWed });
            colThuSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colThu });
            colFriSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colFri });
            colSatSum.SetBinding(Grid.ColumnProperty, new Binding("DisplayIndex") { Source = colSat });
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Base handling runs first for every event type, before this view's own checks.
            base.OnReportDrilldown(drillDownArgs);
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                string columnName;
                RFPayrollTimesheetDataModel timesheetDataObj;
                // Ends when the event does not resolve to a column name and a timesheet row.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out timesheetDataObj))
                {
                    return;
                }

                if (timesheetDataObj != null)
                {
                    // An empty cell in any listed column ends the drilldown, matching
                    // IsCellDrilldownEnable. A column not listed passes straight to the entry
                    // check below.
                    switch (columnName)
                    {
                        case nameof(RFPayrollTimesheetDataModel.PayrollCategoryDesc):
                            if (string.IsNullOrEmpty(timesheetDataObj.PayrollCategoryDesc)) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.ActivityName):
                            if (string.IsNullOrEmpty(timesheetDataObj.ActivityName)) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.JobName):
                            if (string.IsNullOrEmpty(timesheetDataObj.JobName)) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.CustomerName):
                            if (string.IsNullOrEmpty(timesheetDataObj.CustomerName)) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Mon):
                            // Day values are tested against null rather than zero, so a cell
                            // holding 0 still drills down.
                            if (timesheetDataObj.Mon == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Tue):
                            if (timesheetDataObj.Tue == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Wed):
                            if (timesheetDataObj.Wed == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Thu):
                            if (timesheetDataObj.Thu == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Fri):
                            if (timesheetDataObj.Fri == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Sat):
                            if (timesheetDataObj.Sat == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Sun):
                            if (timesheetDataObj.Sun == null) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.StartStopDesc):
                            if (String.IsNullOrEmpty(timesheetDataObj.StartStopDesc)) return;
                            break;
                        case nameof(RFPayrollTimesheetDataModel.Notes):
                            if (string.IsNullOrEmpty(timesheetDataObj.Notes)) return;
                            break;
                    }

                    // Drilldown allow only if associated TimeSheet Entry details are available
                    if (!RFDataViewModelFactory.IsValidTimesheetEntry(timesheetDataObj.EntryId, string.IsNullOrEmpty(timesheetDataObj.ActivityName)))
                    {
                        return;
                    }

                    // The window is opened for the row's EntryId, with the employee id and the
                    // row's StartDate passed as extra arguments in that order.
                    Type objectType = typeof(ITimesheetSummary);
                    object[] args = new object[] { timesheetDataObj.EmpDtls.Id, timesheetDataObj.StartDate };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Timesheet, objectType, timesheetDataObj.EntryId, EditMode.Detail, args);
                }
            }
            // Checked separately from the data record case; only a group header grouped on
            // RFPayrollTimesheetEmpDtls opens anything.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                ReportGroupHeaderDrilldownEventArgs drilldownGroupHeaderArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                RFPayrollTimesheetEmpDtls empDetails = drilldownGroupHeaderArgs.GroupByItem as RFPayrollTimesheetEmpDtls;
                if (empDetails != null)
                {
                    // Opens the employee record with no object type and no extra arguments.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Employee, null, empDetails.Id, EditMode.Detail, null);
                }
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Mirrors the switch in OnReportDrilldown, so the two column lists must change
            // together.
            RFPayrollTimesheetDataModel timesheetDataObj = dataModel as RFPayrollTimesheetDataModel;
            if (timesheetDataObj != null)
            {
                switch (columnName)
                {
                    case nameof(RFPayrollTimesheetDataModel.PayrollCategoryDesc):
                        return !string.IsNullOrEmpty(timesheetDataObj.PayrollCategoryDesc);

                    case nameof(RFPayrollTimesheetDataModel.ActivityName):
                        return !string.IsNullOrEmpty(timesheetDataObj.ActivityName);

                    case nameof(RFPayrollTimesheetDataModel.JobName):
                        return !string.IsNullOrEmpty(timesheetDataObj.JobName);

                    case nameof(RFPayrollTimesheetDataModel.CustomerName):
                        return !string.IsNullOrEmpty(timesheetDataObj.CustomerName);

                    case nameof(RFPayrollTimesheetDataModel.Mon):
                        // Null means no entry for that day; any number, zero included, makes the
                        // cell drillable.
                        return timesheetDataObj.Mon != null;

                    case nameof(RFPayrollTimesheetDataModel.Tue):
                        return timesheetDataObj.Tue != null;

                    case nameof(RFPayrollTimesheetDataModel.Wed):
                        return timesheetDataObj.Wed != null;

                    case nameof(RFPayrollTimesheetDataModel.Thu):
                        return timesheetDataObj.Thu != null;

                    case nameof(RFPayrollTimesheetDataModel.Fri):
                        return timesheetDataObj.Fri != null;

                    case nameof(RFPayrollTimesheetDataModel.Sat):
                        return timesheetDataObj.Sat != null;

                    case nameof(RFPayrollTimesheetDataModel.Sun):
                        return timesheetDataObj.Sun != null;

                    case nameof(RFPayrollTimesheetDataModel.StartStopDesc):
                        return !String.IsNullOrEmpty(timesheetDataObj.StartStopDesc);

                    case nameof(RFPayrollTimesheetDataModel.Notes):
                        return !string.IsNullOrEmpty(timesheetDataObj.Notes);
                }
            }
            // Unlisted columns, and models that are not timesheet rows, are drillable by default.
            return true;
        }

        protected override void SetBaseReportFields()
        {
            // Base setup runs first. The date range field is then made visible and bound to the
            // view model's PeriodString, so its text follows that property.
            base.SetBaseReportFields();

            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("PeriodString") { Source = DataViewModel });
            }
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            // The cast assumes the data view model is a PayrollTimesheetDataViewModel; another
            // type gives null, and reading FirstDayOfWeek then throws a NullReferenceException.
            DayOfWeek firstDayOfWeek = (DataViewModel as PayrollTimesheetDataViewModel).FirstDayOfWeek;
            // colMon's position before any reordering marks the first slot, and the seven day
            // columns then take consecutive indexes from there.
            int dispIndex = colMon.DisplayIndex;
            for (DayOfWeek i = DayOfWeek.Sunday; i <= DayOfWeek.Saturday; i++)
            {
                // This wraps firstDayOfWeek + i into the range 0 to 6, the same as taking it
                // modulo 7. With a Monday start (1), i = 0 gives Monday in the first slot and i =
                // 5 gives Saturday. i = 6 gives 7, which becomes 6 - 6 + 0 = 0, so Sunday takes
                // the last slot.
                int dispIndexIncrement = (int)firstDayOfWeek + (int)i;
                if (dispIndexIncrement > 6)
                {
                    dispIndexIncrement = (int)i - 6 + ((int)firstDayOfWeek - 1);
                }
                // Each day is produced exactly once across the loop, so the seven columns fill
                // seven consecutive slots.
                SetDayOfWeekColumnDisplayIndex((DayOfWeek)dispIndexIncrement, dispIndex);
                dispIndex++;
            }
        }

        private void SetDayOfWeekColumnDisplayIndex(DayOfWeek dayOfWeek, int dispIndex)
        {
            // Maps a day to its column, and every DayOfWeek value has a case.
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    colSun.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Monday:
                    colMon.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Tuesday:
                    colTue.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Wednesday:
                    colWed.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Thursday:
                    colThu.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Friday:
                    colFri.DisplayIndex = dispIndex;
                    break;
                case DayOfWeek.Saturday:
                    colSat.DisplayIndex = dispIndex;
                    break;
            }
        }

        private static void FooterAmountSun(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Each footer handler returns without setting output when the group is null.
            if (e.Group == null)
                return;

            // The property name is passed by nameof, so renaming Sun on the data model carries
            // through to this lookup.
            double sumSun = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Sun));
            FooterAmount(sumSun, e);
        }

        private static void FooterAmountMon(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumMon = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Mon));
            FooterAmount(sumMon, e);
        }

        private static void FooterAmountTue(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumTue = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Tue));
            FooterAmount(sumTue, e);
        }

        private static void FooterAmountWed(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumWed = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Wed));
            FooterAmount(sumWed, e);
        }

        private static void FooterAmountThu(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumThu = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Thu));
            FooterAmount(sumThu, e);
        }

        private static void FooterAmountFri(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumFri = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Fri));
            FooterAmount(sumFri, e);
        }

        private static void FooterAmountSat(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            double sumSat = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.Sat));
            FooterAmount(sumSat, e);
        }

        private static void FooterAmountTotal(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // The total footer sums TotalHours rather than adding up the seven day sums.
            double sumTotalHours = Helper.CalcSum(e.Group, nameof(RFPayrollTimesheetDataModel.TotalHours));
            FooterAmount(sumTotalHours, e);
        }

        private static void FooterAmount(double sum, GroupFooterTextCalcEventArgs e)
        {
            // Zero prints as 0.00. Other values keep at least one integer digit and exactly two
            // decimals with no digit grouping, so 7.5 shows as 7.50, 0.25 as 0.25 and 1234.567 as
            // 1234.57.
            e.CalculationOutput = sum == 0 ? "0.00" : $"{sum:##0.00}";
        }

    }
}
