/*
 * Code-behind for a report view that lists category activity with debit and credit columns and
 * computes its own footer totals. The constructor subscribes six footer elements to their Calc
 * events. Each handler receives the footer's CollectionViewGroup and walks it recursively through
 * SumDebit or SumCredit, adding up the Debit or Credit of every
 * RFCategoriesActivitySummaryDataModel at any nesting depth. The net handlers subtract credit from
 * debit and show a negative result as a positive amount with a "cr" suffix. SetBaseReportFields
 * fills the date-range header from the view model's filter and passes on its period-13 flag.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesActivitySummaryView.xaml
    /// </summary>
    public partial class CategoriesActivitySummaryView : ReportView
    {
        public CategoriesActivitySummaryView()
        {
            // InitializeComponent must run first: the footer elements subscribed below are created
            // by it, and would be null before this call.
            InitializeComponent();

            // Attach the Calculation event for the group footers
            this.totalNetActivityDebit.Calc += new GroupFooterTextCalcEventHandler(totalNetActivityDebit_Calc);
            this.totalNetActivityCredit.Calc += new GroupFooterTextCalcEventHandler(totalNetActivityCredit_Calc);
            this.totalNetActivity.Calc += new GroupFooterTextCalcEventHandler(totalNetActivity_Calc);

            // The grand-total handlers calculate exactly like the per-group ones. What each total
            // covers comes only from the group the footer passes in e.Group.
            this.grandNetActivityDebit.Calc += new GroupFooterTextCalcEventHandler(grandNetActivityDebit_Calc);
            this.grandNetActivityCredit.Calc += new GroupFooterTextCalcEventHandler(grandNetActivityCredit_Calc);
            this.grandNetActivity.Calc += new GroupFooterTextCalcEventHandler(grandNetActivity_Calc);
        }

        /// <summary>
        /// Recursive function for getting the sum of group items
        /// </summary>
        /// <param name="group">Report Group</param>
        /// <returns>Sum of group</returns>
        private decimal SumCredit(CollectionViewGroup group)
        {
            // A null or empty group contributes zero, which also ends the recursion at empty
            // subgroups.
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal totalResult = 0;
            foreach (object item in group.Items)
            {
                // Each item is either a nested subgroup, which is summed recursively, or a data
                // row; items of any other type are skipped. Example: rows with credit 10 and 5,
                // plus a subgroup whose rows total 7, give 22.
                if (item is CollectionViewGroup)
                    totalResult += SumCredit(item as CollectionViewGroup);
                else if (item is RFCategoriesActivitySummaryDataModel)
                    totalResult += (item as RFCategoriesActivitySummaryDataModel).Credit;
            }
            return totalResult;
        }


        /// <summary>
        /// Recursive function for getting the sum of group items
        /// </summary>
        /// <param name="group">Report Group</param>
        /// <returns>Sum of group</returns>
        private decimal SumDebit(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal totalResult = 0;
            foreach (object item in group.Items)
            {
                // This mirrors SumCredit but reads Debit, so the net handlers subtract totals
                // gathered over the same set of rows.
                if (item is CollectionViewGroup)
                    totalResult += SumDebit(item as CollectionViewGroup);
                else if (item is RFCategoriesActivitySummaryDataModel)
                    totalResult += (item as RFCategoriesActivitySummaryDataModel).Debit;
            }
            return totalResult;
        }

        private void grandNetActivity_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal netActivity = 0.0M;
            // Each sum walks the whole group tree separately, so the group is traversed twice for
            // each net footer.
            netActivity = SumDebit(e.Group) - SumCredit(e.Group);
            // Example: debit 100 and credit 250 give -150, which is negated and shown as 150 in
            // currency format followed by "cr". A zero or positive result is shown followed by a
            // trailing space instead.
            e.CalculationOutput = (netActivity < 0) ? "{0}cr".FormatWith((-1 * netActivity).FormatCurrency()) : "{0} ".FormatWith(netActivity.FormatCurrency());
        }

        protected override void SetBaseReportFields()
        {
            // Only a CategoriesActivitySummaryDataViewModel carries the date filter and the
            // period-13 flag. With a null view model or one of any other type, the date field and
            // the note are left as they are.
            if (this.DataViewModel != null && this.DataViewModel is CategoriesActivitySummaryDataViewModel)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;
                var categoriesActivitySummaryDataViewModel = this.DataViewModel as CategoriesActivitySummaryDataViewModel;
                // A missing From or To becomes an empty string, so an open-ended filter prints
                // that side blank around "To".
                string dateRangeFrom = categoriesActivitySummaryDataViewModel.DateRangeFilter.From != null ? categoriesActivitySummaryDataViewModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
                string dateRangeTo = categoriesActivitySummaryDataViewModel.DateRangeFilter.To != null ? categoriesActivitySummaryDataViewModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;
                ((TextBlock)this.ReportDateRangeField).Text = string.Format("{0} To {1}", dateRangeFrom, dateRangeTo);

                SetPeriod13Note(categoriesActivitySummaryDataViewModel.Has13PeriodTransaction);
            }
        }

        private void grandNetActivityCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Plain credit total for the grand footer, without the net or "cr" handling.
            e.CalculationOutput = SumCredit(e.Group).FormatCurrency();
        }

        private void grandNetActivityDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = SumDebit(e.Group).FormatCurrency();
        }

        private void totalNetActivity_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal netActivity = SumDebit(e.Group) - SumCredit(e.Group);
            // This uses the same sign-to-"cr" formatting as grandNetActivity_Calc, so per-group
            // and grand net figures read alike.
            e.CalculationOutput = (netActivity < 0) ? "{0}cr".FormatWith((-1 * netActivity).FormatCurrency()) : "{0} ".FormatWith(netActivity.FormatCurrency());
        }

        private void totalNetActivityCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = SumCredit(e.Group).FormatCurrency();
        }

        private void totalNetActivityDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = SumDebit(e.Group).FormatCurrency();
        }
    }
}
