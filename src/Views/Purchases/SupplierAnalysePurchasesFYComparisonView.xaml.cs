/*
 * Shows each supplier's purchases for this fiscal year beside a chosen financial year, with
 * grouped footer totals and drilldown into supplier cards. The constructor hooks four footer
 * calculations, and each one sums the rows of a group: this-year totals, selected-year totals,
 * amount difference and percent difference. The amount footers are formatted in the first row's
 * currency. Only the this-year footer also shows or hides the footer panel, depending on the
 * currency setup. IsCellDrilldownEnable decides which cells are clickable, and OnReportDrilldown
 * acts on a click with the same column list and empty-value checks.
 */
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Extensions;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierAnalysePurchasesFYComparisonView.xaml
    /// </summary>
    public partial class SupplierAnalysePurchasesFYComparisonView : ReportView
    {
        /// <summary>
        /// Null when the attached view model is another type; SetBaseReportFields only tests the
        /// base DataViewModel for null before using it.
        /// </summary>
        private SupplierAnalysePurchasesFYComparisonDataViewModel PurchaseDataViewModel
        {
            get { return DataViewModel as SupplierAnalysePurchasesFYComparisonDataViewModel; }
        }

        public SupplierAnalysePurchasesFYComparisonView()
        {
            InitializeComponent();

            ThisYearTotalPurchases.Calc += ThisYearTotalPurchases_Calc;
            SelectedYearTotalPurchases.Calc += SelectedYearTotalPurchases_Calc;
            AmountDifferent.Calc += AmountDifferent_Calc;
            PercentDifferent.Calc += PercentDifferent_Calc;
        }

        /// <summary>
        /// Reacts only to data-record drilldowns. Amount columns and the supplier id and name open
        /// the supplier's card detail; custom list and field columns open its contact list.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierAnalysePurchasesFYComparisonDataModel dataModel;
                string columnname;

                // Resolves the clicked column name and row, and stops when the cell can't be
                // resolved.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnname, out dataModel))
                {
                    return;
                }

                // The custom-column checks below read from Card, so a row without a card ends here
                // for every column.
                if (dataModel.Card == null)
                {
                    return;
                }

                switch (columnname)
                {
                    case "ViewTotalPurchases":
                    case "ViewSelectedYearTotalPurchases":
                    case "ViewAmountDifferent":
                    case "ViewPercentDifferent":
                    case "CardId":
                    case "Card.CardName":
                        // Only CardId is checked for empty; the amount and name columns open the
                        // card whatever their value.
                        if (columnname == "CardId" && string.IsNullOrEmpty(dataModel.CardId))
                            return;

                        // The row's Id, not its CardId, is the key passed to the card view.
                        RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, CardType.Supplier);
                        break;

                    case "Card.CustomList1":
                    case "Card.CustomList2":
                    case "Card.CustomList3":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                        // Only the clicked column's own value is tested: a click on
                        // Card.CustomList2 stops when CustomList2 is empty, even if the other
                        // custom values are set.
                        if ((columnname == "Card.CustomList1" && string.IsNullOrEmpty(dataModel.Card.CustomList1)) ||
                            (columnname == "Card.CustomList2" && string.IsNullOrEmpty(dataModel.Card.CustomList2)) ||
                            (columnname == "Card.CustomList3" && string.IsNullOrEmpty(dataModel.Card.CustomList3)) ||
                            (columnname == "Card.CustomField1" && string.IsNullOrEmpty(dataModel.Card.CustomField1)) ||
                            (columnname == "Card.CustomField2" && string.IsNullOrEmpty(dataModel.Card.CustomField2)) ||
                            (columnname == "Card.CustomField3" && string.IsNullOrEmpty(dataModel.Card.CustomField3)))
                            return;

                        RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, CardType.Supplier, CardDetailType.ContactList);
                        break;
                }
            }
        }

        /// <summary>
        /// Must stay in step with OnReportDrilldown so that clickable cells and the drilldowns that
        /// act agree. It returns true only for the listed columns on rows that have a Card, and any
        /// other column returns false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var purchasedataModel = dataModel as RFSupplierAnalysePurchasesFYComparisonDataModel;

            if (purchasedataModel == null || purchasedataModel.Card == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "ViewTotalPurchases":
                case "ViewSelectedYearTotalPurchases":
                case "ViewAmountDifferent":
                case "ViewPercentDifferent":
                case "CardId":
                case "Card.CardName":
                case "Card.CustomList1":
                case "Card.CustomList2":
                case "Card.CustomList3":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                    // The four amount columns and Card.CardName pass without a value check; only
                    // CardId and the six custom columns must be non-empty.
                    if ((columnName == "CardId" && string.IsNullOrEmpty(purchasedataModel.CardId) ||
                        (columnName == "Card.CustomList1" && string.IsNullOrEmpty(purchasedataModel.Card.CustomList1)) ||
                        (columnName == "Card.CustomList2" && string.IsNullOrEmpty(purchasedataModel.Card.CustomList2)) ||
                        (columnName == "Card.CustomList3" && string.IsNullOrEmpty(purchasedataModel.Card.CustomList3)) ||
                        (columnName == "Card.CustomField1" && string.IsNullOrEmpty(purchasedataModel.Card.CustomField1)) ||
                        (columnName == "Card.CustomField2" && string.IsNullOrEmpty(purchasedataModel.Card.CustomField2)) ||
                        (columnName == "Card.CustomField3" && string.IsNullOrEmpty(purchasedataModel.Card.CustomField3))))
                        return false;

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Shows the footer's parent panel when multi-currency is off or exactly one currency
        /// filter is set, and collapses it otherwise.
        /// </summary>
        private void SetGroupVisibility(GroupFooterTextCalcEventArgs e)
        {
            // The caller has already checked that Source is a FooterItem. A null parent leaves
            // visibility unchanged.
            var panel = (e.Source as FooterItem).GetVisualParent();

            if (panel != null)
            {
                // With multi-currency on and CurrencyFilters null, the condition is false and the
                // panel collapses.
                if (!RFDataViewModelFactory.UseMultiCurrency || (PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters != null && PurchaseDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters.Count() == 1))
                {
                    panel.Visibility = Visibility.Visible;
                }
                else
                {
                    panel.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Only this handler calls SetGroupVisibility, so a group's footer panel visibility is set
        /// when its this-year total is calculated.
        /// </summary>
        private void ThisYearTotalPurchases_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }

            // Non-footer sources stop here, before the FooterItem cast in SetGroupVisibility.
            if (!(e.Source is FooterItem))
            {
                return;
            }

            var groupTotal = default(decimal);
            groupTotal = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().Sum(a => a.TotalPurchasesAmount.Value);

            // The first row's currency formats the sum. An empty group leaves CalculationOutput
            // unset but still reaches the visibility update.
            var dataModel = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().FirstOrDefault();

            if (dataModel != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, groupTotal);
            }
            //Added to Hide Group Footer
            SetGroupVisibility(e);
        }

        private void SelectedYearTotalPurchases_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }

            var groupTotal = default(decimal);
            // Sums the selected-year amount over every row in the group, in the same way as the
            // this-year footer, but does not change panel visibility.
            groupTotal = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().Sum(a => a.SelectedYearTotalPurchasesAmount.Value);

            var dataModel = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().FirstOrDefault();

            if (dataModel != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, groupTotal);
            }
        }

        private void PercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }

            // Sums of both years are passed in rather than per-row percentages being combined:
            // rows of 100/80 and 50/70 pass totals of 150 and 150.
            var totalPurchases = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().Sum(a => a.TotalPurchasesAmount.Value);
            var selectedYearPurchases = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().Sum(a => a.SelectedYearTotalPurchasesAmount.Value);

            // Unlike the amount footers, no currency formatting is applied and no first row is
            // required.
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(totalPurchases, selectedYearPurchases);
        }

        private void AmountDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }

            // Adds each row's own AmountDifferent rather than subtracting the two group totals.
            // Output is set only when the first row exists and has a Currency.
            var amountDifferent = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().Sum(a => a.AmountDifferent);
            var dataModel = e.Group.Items.Cast<RFSupplierAnalysePurchasesFYComparisonDataModel>().FirstOrDefault();

            if (dataModel != null && dataModel.Currency != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, amountDifferent);
            }
        }

        protected override void SetBaseReportFields()
        {
            // With no view model attached, the date range and column headers keep their existing
            // values.
            if (DataViewModel != null)
            {
                this.SetReportDateRangeField(this.PurchaseDataViewModel.ThisYearStartDate, this.PurchaseDataViewModel.ThisYearEndDate);
                // The selected-year column header becomes "FY " followed by SelectedFinancialYear.
                this.colSelectedYearPurchases.Header = "FY " + this.PurchaseDataViewModel.SelectedFinancialYear.ToString();
                // Title indexes 0 to 2 map to custom columns 1 to 3, for lists and fields alike.
                this.colCustomList1.Header = this.PurchaseDataViewModel.GetCustomListTitle(0);
                this.colCustomList2.Header = this.PurchaseDataViewModel.GetCustomListTitle(1);
                this.colCustomList3.Header = this.PurchaseDataViewModel.GetCustomListTitle(2);
                this.colCustomField1.Header = this.PurchaseDataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.Header = this.PurchaseDataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.Header = this.PurchaseDataViewModel.GetCustomFieldTitle(2);
            }
        }
    }
}
