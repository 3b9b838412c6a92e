/*
 * Code-behind for a report view that shows each salesperson's sales across twelve period columns
 * plus a total. The constructor connects each group footer's Calc event to a small handler. That
 * handler passes its own footer to GroupCalculation, which turns the footer into a zero-based
 * period index, sums that period (or TotalSales for the total footer) over the group's items, and
 * formats the sum as currency. Footer sums appear only when multicurrency is off or exactly one
 * currency filter is set; otherwise the footer's panel is collapsed. Drilldown on a data record
 * that has a card opens the customer window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    public partial class SalesPersonAnalyseSalesMultiPeriodView : ReportView
    {        
        /// <summary>
        /// Hides the base property with a typed one; the `as` cast yields null when the base model
        /// is another type, which SetBaseReportFields checks for.
        /// </summary>
        protected new SalesPersonAnalyseSalesMultiPeriodDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SalesPersonAnalyseSalesMultiPeriodDataViewModel; }
        }    

        public SalesPersonAnalyseSalesMultiPeriodView()
            : base()
        {
            // This must run before the subscriptions below, because the footer fields are created
            // from the markup here.
            InitializeComponent();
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

        /// <summary>
        /// Each period handler ignores the event's sender and passes its own footer field, because
        /// GroupCalculation finds the period by comparing against exactly those fields.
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
        /// sender is one of the footer fields, passed in by the handlers above, not the event's
        /// original sender.
        /// </summary>
        private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            // The source must be a FooterItem because SetGroupVisibility casts it and walks to its
            // visual parent.
            if (!(e.Source is FooterItem))
            {
                return;
            }

            // Only display sums of the footer columns for single currency
            if (!this.SetGroupVisibility(e))
            {
                // A hidden footer leaves CalculationOutput untouched, so no sum text is produced
                // for it.
                return;
            }

            // Stays -1 for TotalFooter, which matches none of the branches, so the else path sums
            // TotalSales. For example, P3Footer gives 2, and each item's Periods[2] is summed.
            int periodId = -1;
            if (sender == P1Footer)
            {
                periodId = 0;
            }
            else if (sender == P2Footer)
            {
                periodId = 1;
            }
            else if (sender == P3Footer)
            {
                periodId = 2;
            }
            else if (sender == P4Footer)
            {
                periodId = 3;
            }
            else if (sender == P5Footer)
            {
                periodId = 4;
            }
            else if (sender == P6Footer)
            {
                periodId = 5;
            }
            else if (sender == P7Footer)
            {
                periodId = 6;
            }
            else if (sender == P8Footer)
            {
                periodId = 7;
            }
            else if (sender == P9Footer)
            {
                periodId = 8;
            }
            else if (sender == P10Footer)
            {
                periodId = 9;
            }
            else if (sender == P11Footer)
            {
                periodId = 10;
            }
            else if (sender == P12Footer)
            {
                periodId = 11;
            }

            decimal calculateValue = 0;
            if (periodId > -1)
            {
                // Cast throws if any group item is not this data model type, and each item's
                // Periods must hold more than periodId entries.
                calculateValue = e.Group.Items.Cast<RFSalesPersonAnalyseSalesMultiPeriodDataModel>().Sum(a => a.Periods[periodId]);
            }
            else
            {
                // An empty group sums to 0 here and is then formatted like any other value.
                calculateValue = e.Group.Items.Cast<RFSalesPersonAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSales);
            }

            // Use multicurrency formatting if required
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The first item's currency formats the whole group's sum, which fits the
                // single-currency-filter condition checked earlier. An empty group or null
                // currency falls through to the default format.
                RFSalesPersonAnalyseSalesMultiPeriodDataModel item = e.Group.Items.Cast<RFSalesPersonAnalyseSalesMultiPeriodDataModel>().FirstOrDefault();
                if (item != null && item.Currency != null)
                {
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, calculateValue);
                    return;
                }
            }

            // Default
            e.CalculationOutput = calculateValue.ToString("c");
        }

        /// <summary>
        /// Shows the footer's panel and returns true when multicurrency is off or exactly one
        /// currency filter is set. Otherwise it collapses the panel and returns false. For example,
        /// two filters, or a null filter list with multicurrency on, both collapse it. With no
        /// visual parent, it returns false and leaves visibility unchanged.
        /// </summary>
        private bool SetGroupVisibility(GroupFooterTextCalcEventArgs e)
        {
            Panel panel = (e.Source as FooterItem).GetVisualParent();
            if (panel != null)
            {
                if (!RFDataViewModelFactory.UseMultiCurrency ||
                    (DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null &&
                     DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
                {
                    panel.Visibility = System.Windows.Visibility.Visible;
                    return true;
                }
                else
                {
                    panel.Visibility = System.Windows.Visibility.Collapsed;
                    return false;
                }
            }
            return false;
        }
        
        #region Drilldown

        /// <summary>
        /// Only data-record drilldowns carrying the record-specific argument type are handled;
        /// other drilldown types are ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSalesPersonAnalyseSalesMultiPeriodDataModel rowData = null;
                string columnName = string.Empty;

                // Ends quietly when the clicked cell's row and column cannot be resolved into this
                // data model.
                if (!GetDrilldownCellDetails<RFSalesPersonAnalyseSalesMultiPeriodDataModel>(drillDownArgs, out columnName, out rowData))
                {
                    return;
                }

                if (rowData.Card == null)
                {
                    return;
                }

                // Opens the customer window in edit mode, keyed by the row's Id rather than by the
                // Card object that was checked above.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.Customer, typeof(ICard), rowData.Id, EditMode.Edit, null);
            }
        }

        /// <summary>
        /// Enables drilldown only for rows of this model type with a non-null Card, the same
        /// condition OnReportDrilldown requires, so every enabled cell leads to the customer
        /// window.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFSalesPersonAnalyseSalesMultiPeriodDataModel rowData = dataModel as RFSalesPersonAnalyseSalesMultiPeriodDataModel;
            if (rowData == null || rowData.Card == null)
            {
                return false;
            }

            return true;
        }
        #endregion


        protected override void SetBaseReportFields()
        {
            // The typed model is null when no data model is set or it is of another type; in that
            // case the date range field is not set.
            if (DataViewModel != null)
            {
                SetReportDateRangeField(DataViewModel.StartDate,
                    DataViewModel.EndDate);
            }
        }
    }
}
