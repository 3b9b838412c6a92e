/*
 * Shows a supplier purchase analysis report with twelve period columns and a total column, and
 * fills in the group footer totals for each column. Each footer's Calc event goes through its own
 * small handler into one shared GroupCalculation routine. That routine first lets
 * SetGroupVisibility hide the footer row when the currency filter allows more than one currency.
 * Otherwise it sums the group's items for the matching period, or for the total, and formats the
 * sum in the currency of the group's first item. Drilldown on a row that has a card opens the
 * supplier edit window, and the report's date range comes from the data view model.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Pdf;

using VALNEVIK.Huxley.RF.Core.Presentation.Base.BaseWindow;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Core.Services.Obfuscater.Base.Attributes;
using VALNEVIK.Huxley.RF.Core.Services.Obfuscater.Base.Enums;
using VALNEVIK.Huxley.RF.Core.Services.Obfuscater.Base.Resources;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierAnalysePurchasesMultiPeriodView.xaml
    /// </summary>
    public partial class SupplierAnalysePurchasesMultiPeriodView : ReportView
    {

        /// <summary>
        /// Uses an as-cast on DataViewModel, so this is null when no view model is set or it is a
        /// different type.
        /// </summary>
        private SupplierAnalysePurchasesMultiPeriodDataViewModel PurchaseDataViewModel
        {
            get
            {
                return DataViewModel as SupplierAnalysePurchasesMultiPeriodDataViewModel;
            }
        }

        public SupplierAnalysePurchasesMultiPeriodView()
        {
            InitializeComponent();
           
            // The footers exist only after InitializeComponent, so subscriptions must follow it;
            // each footer gets its own handler so the footer itself can be passed on.
            P1Footer.Calc += new GroupFooterTextCalcEventHandler(Period1_Calc);
            P2Footer.Calc += new GroupFooterTextCalcEventHandler(Period2_Calc);
            P3Footer.Calc += new GroupFooterTextCalcEventHandler(Period3_Calc);
            P4Footer.Calc += new GroupFooterTextCalcEventHandler(Period4_Calc);
            P5Footer.Calc += new GroupFooterTextCalcEventHandler(Period5_Calc);
            P6Footer.Calc += new GroupFooterTextCalcEventHandler(Period6_Calc);
            P7Footer.Calc += new GroupFooterTextCalcEventHandler(Period7_Calc);
            P8Footer.Calc += new GroupFooterTextCalcEventHandler(Period8_Calc);
            P9Footer.Calc += new GroupFooterTextCalcEventHandler(Period9_Calc);
            P10Footer.Calc += new GroupFooterTextCalcEventHandler(Period10_Calc);
            P11Footer.Calc += new GroupFooterTextCalcEventHandler(Period11_Calc);
            P12Footer.Calc += new GroupFooterTextCalcEventHandler(Period12_Calc);
            TotalFooter.Calc += new GroupFooterTextCalcEventHandler(Total_Calc);
        }

        #region Group Calculation

        /// <summary>
        /// Passes the P1Footer field rather than the event sender, because GroupCalculation finds
        /// the column by comparing references to the footer fields; the other period handlers
        /// follow the same pattern.
        /// </summary>
        private void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P1Footer, e);
        }

        private void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P2Footer, e);
        }

        private void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P3Footer, e);
        }

        private void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P4Footer, e);
        }

        private void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P5Footer, e);
        }

        private void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P6Footer, e);
        }

        private void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P7Footer, e);
        }

        private void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P8Footer, e);
        }

        private void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P9Footer, e);
        }

        private void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P10Footer, e);
        }

        private void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P11Footer, e);
        }

        private void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P12Footer, e);
        }

        private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(TotalFooter, e);
        }


        /// <summary>
        /// When there is no group, the source is not a FooterItem, or the footer row is hidden, the
        /// method returns early and CalculationOutput is left unset.
        /// </summary>
        private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            if (!(e.Source is FooterItem))
            {
                return;
            }

            if (!SetGroupVisibility(e))
            {
                return;
            }

            // The value -1 means no period footer matched, which happens for TotalFooter; for
            // example, P3Footer maps to index 2 and so reads Periods[2].
            int periodIndex = -1;
            if (sender == P1Footer)
            {
                periodIndex = 0;
            }

            else if (sender == P2Footer)
            {
                periodIndex = 1;
            }

            else if (sender == P3Footer)
            {
                periodIndex = 2;
            }

            else if (sender == P4Footer)
            {
                periodIndex = 3;
            }

            else if (sender == P5Footer)
            {
                periodIndex = 4;
            }

            else if (sender == P6Footer)
            {
                periodIndex = 5;
            }

            else if (sender == P7Footer)
            {
                periodIndex = 6;
            }

            else if (sender == P8Footer)
            {
                periodIndex = 7;
            }

            else if (sender == P9Footer)
            {
                periodIndex = 8;
            }

            else if (sender == P10Footer)
            {
                periodIndex = 9;
            }

            else if (sender == P11Footer)
            {
                periodIndex = 10;
            }

            else if (sender == P12Footer)
            {
                periodIndex = 11;
            }

            decimal groupSum = 0;
            if (periodIndex > -1)
            {
                // The Cast throws if a group item is not this data model. For example, two items
                // with Periods[2] of 100 and 250 give a P3 footer sum of 350.
                groupSum = e.Group.Items.Cast<RFSupplierAnalysePurchasesMultiPeriodDataModel>().Sum((item) =>
                {
                    return item.Periods[periodIndex];
                });
            }
            else
            {
                // The total column adds up the Value of each item's TotalPurchasesAmount instead
                // of any single period entry.
                groupSum = e.Group.Items.Cast<RFSupplierAnalysePurchasesMultiPeriodDataModel>().Sum(item => item.TotalPurchasesAmount.Value);
            }

            // The first item's currency formats the whole group's sum. An empty group gives null
            // here, and no output is set.
            var foreignCurrency = e.Group.Items.Cast<RFSupplierAnalysePurchasesMultiPeriodDataModel>().FirstOrDefault();
            if (foreignCurrency != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(foreignCurrency.Currency, groupSum);
            }
        }

        #endregion

        /// <summary>
        /// Shows or collapses the footer's parent panel and returns whether a sum should be
        /// written. With multi-currency on, a null currency filter set or any count other than one
        /// collapses it, so amounts in different currencies are not added together. With
        /// multi-currency off, the panel is always shown. A footer with no visual parent returns
        /// false.
        /// </summary>
        private bool SetGroupVisibility(GroupFooterTextCalcEventArgs e)
        {
            Panel footerParent = (e.Source as FooterItem).GetVisualParent();
            if (footerParent != null)
            {
                if (RFDataViewModelFactory.UseMultiCurrency && (PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters == null || PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters.Count() != 1))
                {
                    footerParent.Visibility = Visibility.Collapsed;
                    return false;
                }
                else
                {
                    footerParent.Visibility = Visibility.Visible;
                    return true;
                }
            }
            return false;
        }

        #region Drilldown

        /// <summary>
        /// Handles only data-record drilldowns whose arguments are the record type.
        /// GetDrilldownCellDetails fills in the clicked row, and a false result aborts.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierAnalysePurchasesMultiPeriodDataModel analyseItem = null;
                string columnName = string.Empty;

                if (!GetDrilldownCellDetails<RFSupplierAnalysePurchasesMultiPeriodDataModel>(drillDownArgs, out columnName, out analyseItem))
                {
                    return;
                }

                // Rows without a card are ignored, which matches IsCellDrilldownEnable.
                if (analyseItem.Card == null)
                {
                    return;
                }

                //drilldown
                RFDataViewModelFactory.ShowUIWindow(UIViewType.SupplierEditView, typeof(VALNEVIK.Huxley.API.Entities.ICard), analyseItem.Id, EditMode.Edit, null);
            }
        }

        #endregion

        #region Drilldown

        /// <summary>
        /// Every column of a row is drillable when the row is this data model and has a card; the
        /// column name is not checked.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFSupplierAnalysePurchasesMultiPeriodDataModel analyseItem = dataModel as RFSupplierAnalysePurchasesMultiPeriodDataModel;
            if (analyseItem == null || (analyseItem.Card == null))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Reports

        /// <summary>
        /// Passes the view model's start and end dates to the report's date range field, and does
        /// nothing while no matching view model is set.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (PurchaseDataViewModel != null)
            {
                SetReportDateRangeField(PurchaseDataViewModel.StartDate, PurchaseDataViewModel.EndDate);   
            }
        }
        #endregion
      
    }
}
