/*
 * Shared profit and loss report logic for report views. It validates drilldown targets and decides
 * which level-1 header, subtotal and group-footer rows to hide, based on the view model's group
 * summaries. It also cancels page separation for the Tax group. The static methods keep no state,
 * and each reads only its arguments and the view model's GroupSummaryList.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using System.Windows;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    class ProfitAndLossHelper
    {
        /// <summary>
        /// Returns true only for record drilldowns whose record kind is allowed by the flags in
        /// types. Subtotals are checked first, then headers, so a subtotal that is also a header is
        /// judged as a subtotal. For example, types of DetailAccount alone rejects both headers and
        /// subtotals. clmNm and dataRecord stay null when the drilldown type check fails.
        /// </summary>
        public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, AcceptableType types,
            out string clmNm, out RFDM dataRecord) where RFDM : RFProfitAndLossBaseDataModel
        {
            clmNm = null;
            dataRecord = null;

            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return false;

            if (!reportObject.GetDrilldownCellDetails(drillDownArgs, out clmNm, out dataRecord))
                return false;

            if (dataRecord is ISubTotal)
                return (types & AcceptableType.TotalAccount) == AcceptableType.TotalAccount;

            if (dataRecord.IsHeader)
                return (types & AcceptableType.HeaderAccount) == AcceptableType.HeaderAccount;

            // Records reaching this line are detail records, so they are judged only by the
            // DetailAccount flag.
            return (types & AcceptableType.DetailAccount) == AcceptableType.DetailAccount;
        }

        /// <summary>
        /// Rejects anything that is not a profit and loss record, and any subtotal; the column name
        /// is not checked here.
        /// </summary>
        public static bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var record = dataModel as RFProfitAndLossBaseDataModel;
            if (record == null || record.IsSubTotal) return false;

            return true;
        }

        /// <summary>
        /// Returns true when a level-1 header or subtotal row should be hidden. Subtotal rows are
        /// matched on the negated Id, so subtotal Id 7 looks up the summary with Id -7, and they
        /// use IsFooterVisible; headers use IsVisible. Rows with no matching summary, and rows at
        /// other levels, stay visible.
        /// </summary>
        public static bool AutoHandleHideHeaderOrFooter(IProfitAndLossDataViewModel dataViewModel, RFProfitAndLossBaseDataModel dataModel)
        {
            bool isSubTotalRow = dataModel is ISubTotal;
            if ((dataModel.IsHeader || isSubTotalRow) && dataModel.Level == 1)
            {
                //Find footer group
                //sub total row id to be -ve
                int accountId = isSubTotalRow ? -dataModel.Id : dataModel.Id;
                var sats = dataViewModel.GroupSummaryList.Where(g => g.Id == accountId);
                if (sats.Any())
                {
                    return isSubTotalRow ? !sats.First().IsFooterVisible : !sats.First().IsVisible;
                }

            }

            return false;
        }

        /// <summary>
        /// Hides a whole group footer by collapsing the RFGrid that contains the footer item, and
        /// returns true so the caller writes no value. Income, MoreIncome and NetProfitLoss map to
        /// a sub account type, and any other group returns false.
        /// </summary>
        public static bool AutoHandleHideFooterGroup(IProfitAndLossDataViewModel dataViewModel, GroupFooterTextCalcEventArgs footerItemArgs)
        {
            if (footerItemArgs.Group.Name is ProfitAndLossType)
            {
                bool actionHide = false;
                SubAccountType sat = SubAccountType.None;
                ProfitAndLossType patt = (ProfitAndLossType) footerItemArgs.Group.Name;
                switch (patt)
                {
                    case ProfitAndLossType.Income:
                        sat = SubAccountType.Income;
                        break;
                    case ProfitAndLossType.MoreIncome:
                        sat = SubAccountType.CostOfSales;
                        break;
                    case ProfitAndLossType.NetProfitLoss:
                        sat = SubAccountType.Expense;
                        // With no matching summary, the NetProfitLoss footer is hidden by default.
                        actionHide = true;
                        break;
                    default:
                        return false;
                }

                if (dataViewModel.GroupSummaryList == null)
                {
                    return false;
                }
                var sums = dataViewModel.GroupSummaryList.Where(g => g.SubAccountType == sat);
                if (sums.Any())
                {
                    // A null IsFooterGroupVisible counts as hidden.
                    actionHide = !sums.First().IsFooterGroupVisible.GetValueOrDefault(false);
                }

                if (actionHide && footerItemArgs.Source is FooterItem)
                {
                    RFGrid myGridControl = VisualTreeHelperEx.GetSelfAndParentByType<RFGrid>((FooterItem)footerItemArgs.Source);
                    if (myGridControl != null)
                    {
                        myGridControl.Visibility = Visibility.Collapsed;  //Hide the group footer.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels the page separation for the net profit / (loss) group of a profit and loss report.
        /// </summary>
        /// <param name="e"></param>
        internal static void OnPreSeparatePages(PreSeparatePagesRoutedEventArgs e)
        {
            if (e.DataContext == null || !(e.DataContext is ProfitAndLossType))
                return;

            e.ToCancel = ((ProfitAndLossType)e.DataContext) == ProfitAndLossType.Tax;
        }
    }
}
