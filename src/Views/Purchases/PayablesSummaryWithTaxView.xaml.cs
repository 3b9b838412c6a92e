using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.Utilities;
using System.Linq;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System.Windows;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PayablesSummaryWithTaxView.xaml
    /// </summary>
    public partial class PayablesSummaryWithTaxView : ReportView
    {
        /// <summary>
        /// Null when the base data view model is some other type, so each use below must tolerate
        /// or check for null.
        /// </summary>
        private PayablesSummaryWithTaxDataViewModel PayablesDataViewModel { get { return base.DataViewModel as PayablesSummaryWithTaxDataViewModel; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayablesSummaryWithTaxView" /> class.
        /// </summary>
        public PayablesSummaryWithTaxView()
        {
            this.InitializeComponent();

            // Group footers for grand total, account balance and out of balance are shown only in
            // single-currency mode, because these sums add amounts without regard to currency.
            groupGrandTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupAccountBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupOutOfBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            // Bind the Calc events for the total Balance
            // and total Tax Amount
            TotalAmount.Calc += TotalAmount_Calc;
            // Each footer's Calc handler sets CalculationOutput from the group it is given, so one
            // handler serves every group at every level.
            TotalTaxAmount.Calc += TotalTaxAmount_Calc;
            footerBalance.Calc += footerBalance_Calc;
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;
        }

        /// <summary>
        /// Initializes the display for this view's components.
        /// </summary>
        /// <param name="e">Generic event arguments</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            // The column header is changed only when a localised tax name exists; otherwise the
            // header from the XAML stays.
            string taxName = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            if (!string.IsNullOrEmpty(taxName))
            {
                this.colTaxOutstanding.Header = taxName + " Outstanding";
            }
        }

        /// <summary>
        /// Handles the Calc event for the Total balance
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal amount = TotalCalc(e.Group);
            e.CalculationOutput = amount.ToString("c");
        }

        /// <summary>
        /// Handles the Calc event for the Total Tax balance
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void TotalTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal amount = TotalTaxCalc(e.Group);
            e.CalculationOutput = amount.ToString("c");
        }

        /// <summary>
        /// Calculates the Total based on the supplied group
        /// </summary>
        /// <param name="group">group to calculate the total for</param>
        /// <returns>total</returns>
        private decimal TotalCalc(CollectionViewGroup group)
        {
            // A null or empty group adds 0, so an empty branch of nested groups does not change
            // its parent's total.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            // Items may be subgroups or rows at any depth; subgroups are summed recursively. For
            // example, a group holding rows of 10 and 5 plus a subgroup totalling 20 gives 35.
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalCalc(item as CollectionViewGroup);
                }
                    // we'll only do calculations against items that are data models
                else if (item is RFPayablesSummaryWithTaxDataModel)
                {
                    total += ((RFPayablesSummaryWithTaxDataModel)(item as RFPayablesSummaryWithTaxDataModel)).TotalAmountDue;
                }
            }
            return total;
        }

        /// <summary>
        /// Calculates the Total Tax based on the supplied group
        /// </summary>
        /// <param name="group">group to calculate the total tax for</param>
        /// <returns>total</returns>
        private decimal TotalTaxCalc(CollectionViewGroup group)
        {
            // Same walk as TotalCalc, summing TaxAmount instead of TotalAmountDue.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalTaxCalc(item as CollectionViewGroup);
                }
                    // we'll only do calculations against items that are data models
                else if (item is RFPayablesSummaryWithTaxDataModel)
                {
                    total += ((RFPayablesSummaryWithTaxDataModel)(item as RFPayablesSummaryWithTaxDataModel)).TaxAmount;
                }
            }
            return total;
        }

        /// <summary>
        /// Calculate the Account balance field 
        /// Get the first item from Collection Group
        /// </summary>
        /// <param name="group">group to calculate the total for</param>
        /// <returns>Account balance</returns>
        private decimal AmountBalanceCalc(CollectionViewGroup group)
        {
            // This takes one AccountBalance from the group and does not add balances. Rows stop
            // the loop at the first row found, but subgroups do not stop it, so in a group of
            // subgroups the value from the last subgroup holding data wins.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // Assigning here instead of adding means each later subgroup replaces the
                    // value from the one before.
                    total = AmountBalanceCalc(item as CollectionViewGroup);
                }
                // we'll only do calculations against items that are data models
                else if (item is RFPayablesSummaryWithTaxDataModel)
                {
                    total = ((RFPayablesSummaryWithTaxDataModel)(item as RFPayablesSummaryWithTaxDataModel)).AccountBalance;
                    break;
                }
            }
            return total;
        }

        /// <summary>
        /// Handles the Calc event for the Account Balance
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal amount = AmountBalanceCalc(e.Group);
            e.CalculationOutput = amount.ToString("c");
        }

        /// <summary>
        /// Calculate and handle Out of Balance Event
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">GroupFooterTextCalcEventArgs that deals with the Calc event</param>
        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Out of balance is the summed amount due minus the single account balance. For
            // example, amounts due of 300 and 200 with an account balance of 450 give 50.
            decimal amount = AmountBalanceCalc(e.Group);
            var total_amount = TotalCalc(e.Group) - amount;
            e.CalculationOutput = total_amount.ToString("c");
        }

        /// <summary>
        /// Allows the derived type to set the report field within the report header.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Set the report date field with the AsOf date.
            if (PayablesDataViewModel != null)
            {
                // AsOf is read with .Value, so it has to hold a date when the header is set.
                this.SetReportDateField(PayablesDataViewModel.AsOf.Value);
            }
        }

        /// <summary>
        /// Indicates whether drilldown is enabled for a specific cell in the report.
        /// </summary>
        /// <param name="columnName">name of the column where the drilldown control is enabled. Add a constant of what is used</param>
        /// <param name="dataModel">data model object representing the row having the drilldown event being enabled</param>
        /// <returns>flag whether drilldown should be enabled for the cell - true if cell drilldown is enabled, otherwise false</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Only supplier payable rows drill down, and only in a column that has a name;
            // drilldown sends each of these columns to one of the two windows below.
            if (!(dataModel is RFPayablesSummaryWithTaxDataModel))
                return false;

            return !columnName.IsBlank();
        }

        /// <summary>
        /// Raised when drilldown is requested on a selected report item
        /// </summary>
        /// <param name="drillDownArgs">drilldown event arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if ((drillDownArgs.DrilldownType == DrilldownType.DataRecord) && (drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                string columnName = string.Empty;
                RFPayablesSummaryWithTaxDataModel dataModel = null;

                // get the data model associated with the drilled down cell
                if (!this.GetDrilldownCellDetails<RFPayablesSummaryWithTaxDataModel>(drillDownArgs, out columnName, out dataModel))
                    return;

                UIViewType uiViewType = UIViewType.CardDetails;
                object[] param = null;
                Type dataModelType = dataModel.GetType();
                int cardId = dataModel.CardId;

                // Determine the view to show, based on the column
                // that was clicked upon
                if (columnName == "CardName")
                {
                    // Opens the supplier card details window filtered by card name; this return
                    // keeps the click from also opening Find Transactions.
                    param = new object[] { global::VALNEVIK.Huxley.API.Entities.CardType.Supplier, global::VALNEVIK.Huxley.UI.API.Enums.CardDetailType.FilterCardCardName };
                    uiViewType = UIViewType.CardDetails;

                    // show the Supplier Card Details UI
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, dataModelType, cardId, EditMode.View, param);
                    return;
                }

                // default to showing Find Transactions UI for ANY other Supplier row that is clicked
                uiViewType = UIViewType.FindTransactions;

                // specify search criteria
                var  searchFilter = new FindTransactionsSearchFilter();
                // Every column other than CardName lists this supplier's transactions, from the
                // conversion date up to the report's as-of date.
                searchFilter.CardID = dataModel.CardId;
                searchFilter.FromDate = RFDataViewModelFactory.ConversionDate;
                searchFilter.ToDate = this.PayablesDataViewModel.AsOf;
                
                param = new object[] { searchFilter, global::VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.SupplierTransactions };

                // show the Find Transactions UI
                RFDataViewModelFactory.ShowUIWindow(uiViewType, dataModelType, cardId, EditMode.View, param);
            }
        }
    }
}
