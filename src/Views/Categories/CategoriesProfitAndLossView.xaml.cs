/*
 * Builds the category profit and loss report view, whose footers show amounts for the selected
 * period and for the year to date. The Total footers add up the data rows of one group. The Net
 * footers walk two levels of nested groups down to the rows: income accounts add to the total and
 * every other account type subtracts. All four footers round according to the view model's
 * RoundToWholeDollar setting. The header shows the date range, and the period 13 note appears
 * unless period 13 transactions are excluded.
 */
using System;
using System.Linq;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.RF.Resources.Properties;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories {
    /// <summary>
    /// Interaction logic for CategoriesProfitAndLossView.xaml
    /// </summary>
    public partial class CategoriesProfitAndLossView : ReportView {        
        /// <summary>
        /// Income and Other_Income are the only account types added to the net figures; any other
        /// type is subtracted.
        /// </summary>
        private readonly AccountType[] _incomeTypes = new[] { AccountType.Income, AccountType.Other_Income };
        public CategoriesProfitAndLossView() {
            InitializeComponent();
            TotalSelectedPeriod.Calc += TotalSelectedPeriod_Calc;
            TotalYearToDate.Calc += TotalYearToDate_Calc;
            NetSelectedPeriod.Calc += NetSelectedPeriod_Calc;
            NetYearToDate.Calc += NetYearToDate_Calc;           
        }

        private CategoriesProfitAndLossDataViewModel CategoriesProfitAndLossDataViewModel {
            get { return DataViewModel as CategoriesProfitAndLossDataViewModel; }
        }

        protected override void SetBaseReportFields() {
            if(CategoriesProfitAndLossDataViewModel == null)
                return;
            SetReportDateRangeField(CategoriesProfitAndLossDataViewModel.DateFilter.From, CategoriesProfitAndLossDataViewModel.DateFilter.To);
            // The period 13 note is shown for any DisplayTransaction option except Excluded.
            SetPeriod13Note(CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.DisplayTransaction != Period13Options.Excluded);
        }

        /// <summary>
        /// This expects e.Group to contain category groups, which contain account groups, which
        /// contain data rows. With income of 1000 and an expense of 300 in the year to date, the
        /// total is 1000 - 300 = 700. The group is used without a null check.
        /// </summary>
        private void NetYearToDate_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            var totalAmt = default(decimal);
            e.Group.Items.Cast<CollectionViewGroup>().ForEach(cats => {
                cats.Items.Cast<CollectionViewGroup>().ForEach(accts => {
                    totalAmt +=
                        accts.Items.Cast<RFCategoriesProfitAndLossDataModel>().Sum(
                            a => _incomeTypes.Contains(a.Account.AccountType) ? a.YearToDate : -a.YearToDate);
                });
            });
            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }

        /// <summary>
        /// Same nested walk and sign rule as the year-to-date net, using SelectedPeriod. For
        /// example, 500 of other income and 200 of expense give 300.
        /// </summary>
        private void NetSelectedPeriod_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            var totalAmt = default(decimal);
			e.Group.Items.Cast<CollectionViewGroup>().ForEach(cats => {
				cats.Items.Cast<CollectionViewGroup>().ForEach(accts => {
					totalAmt +=
						accts.Items.Cast<RFCategoriesProfitAndLossDataModel>().Sum(
							a => _incomeTypes.Contains(a.Account.AccountType) ? a.SelectedPeriod : -a.SelectedPeriod);
				});
			});
            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }

        /// <summary>
        /// This expects a single-level group whose items are the data rows. A null group gives a
        /// total of zero, which is still formatted and shown.
        /// </summary>
        private void TotalYearToDate_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            decimal total = default(decimal);
            if(e.Group != null)
                total = e.Group.Items.Cast<RFCategoriesProfitAndLossDataModel>().Sum(a => a.YearToDate);
            e.CalculationOutput = total.FormatCurrency(RoundToWholeDollar);
        }

        private void TotalSelectedPeriod_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            decimal total = default(decimal);
            if(e.Group != null)
                total = e.Group.Items.Cast<RFCategoriesProfitAndLossDataModel>().Sum(a => a.SelectedPeriod);
            e.CalculationOutput = total.FormatCurrency(RoundToWholeDollar);
        }

        /// <summary>
        /// This is read on each footer calculation. The view model must be set by then, because a
        /// null view model here throws.
        /// </summary>
        private bool RoundToWholeDollar {
            get { return CategoriesProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar; }
        }
    }
}
