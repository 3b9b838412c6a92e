/*
 * Report view for payrun activity that fills the page-1 group footer with a summed hours or amount
 * total, and shows the selected pay period in the date range field. The period text is written
 * when data finishes loading and again whenever the data view's PayrollPeriod property changes.
 * Both paths go through UpdateReportView, which ignores a null range.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

using System.Windows;
using System;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll.ARLive
{
    public partial class PayrunActivityView : ReportView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PayrunActivityView()
        {
            InitializeComponent();

            // The footer field raises Calc for each group it renders, and the handler writes the
            // text that appears in it.
            fiSumP1.Calc += fiSumP1_Calc;
        }

        /// <summary>
        /// Handler for page 1 footer calc.
        /// </summary>
        private void fiSumP1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal value = 0;

            var group = e.Group.Name as RFPayrunPayrollCategoryGroupSummary;

            // A group name that is not a category summary, or any IsHours value other than true,
            // makes the footer sum amounts instead of hours.
            bool isHours = group != null && group.IsHours == true;

            foreach (var group1 in e.Group.Items)
            {
                // Only sub-groups are walked; items of this group that are not
                // CollectionViewGroups are skipped and not counted.
                var report = group1 as CollectionViewGroup;

                if (report == null) continue;

                foreach (var record in report.Items)
                {
                    var row = record as RFPayrunActivityDataModel;
                    if (row != null)
                    {
                        if (isHours)
                        {
                            // Missing hours or amounts count as zero through GetValueOrDefault.
                            value += row.PeriodHours.GetValueOrDefault();
                        }
                        else
                        {
                            value += row.PeriodAmount.GetValueOrDefault();
                        }
                    }
                }
            }

            // Hours show up to three decimals with no trailing zeros, so 7.50 prints as 7.5 and 8
            // as 8; amounts use the culture's currency format with two decimals.
            e.CalculationOutput = value.ToString(isHours ? "0.###" : "C2");
        }

        protected override void OnReportDataLoadCompleted()
        {
            base.OnReportDataLoadCompleted();

            var viewModel = DataViewModel as PayrunActivityDataViewModel;
            if (viewModel != null)
            {
                UpdateReportView(viewModel.DataViewProperties.PayrollPeriod);
            }
        }

        protected override void OnReportDataViewPropertyChanged(object sender, VALNEVIK.Huxley.RF.API.Reports.ViewModels.ReportDataViewPropertyChangedEventArgs e)
        {
            // Call base method to support the description of the report also updating.
            base.OnReportDataViewPropertyChanged(sender, e);

            // Only a non-null new PayrollPeriod value updates the text; if it is not a
            // PayrollPeriodRange the cast gives null and UpdateReportView does nothing.
            if (!String.IsNullOrEmpty(e.PropertyTag) && e.PropertyTag == "PayrollPeriod" && e.NewValue != null)
            {
                var periodRange = e.NewValue as PayrollPeriodRange;
                UpdateReportView(periodRange);
            }
        }

        /// <summary>
        /// Show the report date range field
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the view based on the report changes.
        /// </summary>
        private void UpdateReportView(PayrollPeriodRange periodRange)
        {
            if (periodRange == null) return;

            this.ReportDateRangeField.Visibility = Visibility.Visible;

            // A missing FromDate or ToDate formats as an empty string, so a range without an end
            // date reads "Pay Period: <start> - ".
            var dateDisp = String.Format("Pay Period: {0} - {1}", periodRange.FromDate.HasValue ? periodRange.FromDate.Value.ToShortDateString() : null,
                periodRange.ToDate.HasValue ? periodRange.ToDate.Value.ToShortDateString() : null);
            this.ReportDateRangeField.Text = dateDisp;
        }
    }
}
