/*
 * Builds a report view that compares each customer's current-year sales with a chosen financial
 * year, and adds group footer totals and drilldown into customer cards. The constructor attaches
 * four footer calculation handlers. Each handler sums one field over the group's records and
 * writes text to the event's CalculationOutput. OnReportDrilldown and IsCellDrilldownEnable check
 * the same columns and the same empty-value cases, so a cell that shows as drillable opens a card
 * detail view. SetBaseReportFields fills the date range and the column headers from the view
 * model.
 */
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using System.Linq;
using System.Windows;
using ViewComponents = VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for SalesPersonAnalyseSalesFYComparisonView.xaml
    /// </summary>
    public partial class SalesPersonAnalyseSalesFYComparisonView
        : ReportView

    {

        #region Override DataViewModel Properties

        /// <summary>
        /// Hides the base property with a typed cast. It yields null when the base view model is of
        /// another type. SetBaseReportFields checks for that null, but SetGroupVisibility reads
        /// through this property without a check.
        /// </summary>
        protected new SalesPersonAnalyseSalesFYComparisonDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SalesPersonAnalyseSalesFYComparisonDataViewModel; }
        }

        #endregion

        #region Constructor and Initialisor

        public SalesPersonAnalyseSalesFYComparisonView()
        {
            this.InitializeComponent();
            // The handlers are attached after InitializeComponent because the named footer
            // elements exist only once the markup has loaded.
            this.ThisYearTotalSales.Calc += new ViewComponents.GroupFooterTextCalcEventHandler(ThisYearTotalSales_Calc);
            this.SelectedYearTotalSales.Calc += new ViewComponents.GroupFooterTextCalcEventHandler(SelectedYearTotalSales_Calc);
            this.AmountDifferent.Calc += new ViewComponents.GroupFooterTextCalcEventHandler(AmountDifferent_Calc);
            this.PercentDifferent.Calc += new ViewComponents.GroupFooterTextCalcEventHandler(PercentDifferent_Calc);           
        }

        #endregion

        #region Drilldown logic
      
        /// <summary>
        /// Handles only data-record drilldowns carried by ReportDataRecordDrilldownEventArgs. It
        /// opens the customer card on the Details page for amount, id and name columns, and on the
        /// Options page for custom list and field columns.
        /// </summary>
        internal override void OnReportDrilldown(ViewComponents.ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == ViewComponents.DrilldownType.DataRecord)
            {
                if (drillDownArgs is ViewComponents.ReportDataRecordDrilldownEventArgs)
                {
                    RFSalesPersonAnalyseSalesFYComparisonDataModel dataModel = null;
                    string drillColumn = string.Empty;
                    // When this returns false, the column and model may not be usable, so the
                    // method stops before reading them.
                    bool drilldown = GetDrilldownCellDetails<RFSalesPersonAnalyseSalesFYComparisonDataModel>(drillDownArgs, out drillColumn, out dataModel);

                    if (!drilldown)
                    {
                        return;
                    }

                    // Card is dereferenced by the custom list and field checks below, so a record
                    // without a card cannot be drilled into at all.
                    if (dataModel.Card == null)
                    {
                        return;
                    }

                    switch (drillColumn)
                    {
                        case "ViewTotalSales":
                        case "ViewSelectedYearTotalSales":
                        case "ViewAmountDifferent":
                        case "ViewPercentDifferent":
                        case "CardId":
                        case "Card.CardName":
                            {
                                // The amount and name columns open the card even when their value
                                // is empty. Only CardId is tested for an empty string here.
                                if (drillColumn == "CardId" && string.IsNullOrEmpty(dataModel.CardId))
                                {
                                    return;
                                }

                                // The card is looked up by the record's Id, not by the CardId text
                                // shown in the column.
                                RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id
                                    , Huxley.API.Entities.CardType.Customer
                                    , Huxley.UI.API.Enums.CardDetailType.Details);
                                break;
                            }
                        case "Card.CustomList1":
                        case "Card.CustomList2":
                        case "Card.CustomList3":
                        case "Card.CustomField1":
                        case "Card.CustomField2":
                        case "Card.CustomField3":
                            {
                                // A click on an empty custom list or field cell does nothing. For
                                // example, clicking Card.CustomField2 when that value is null or
                                // "" returns before any view opens.
                                if ((drillColumn == "Card.CustomList1" && string.IsNullOrEmpty(dataModel.Card.CustomList1)) ||
                                                            (drillColumn == "Card.CustomList2" && string.IsNullOrEmpty(dataModel.Card.CustomList2)) ||
                                                            (drillColumn == "Card.CustomList3" && string.IsNullOrEmpty(dataModel.Card.CustomList3)) ||
                                                            (drillColumn == "Card.CustomField1" && string.IsNullOrEmpty(dataModel.Card.CustomField1)) ||
                                                            (drillColumn == "Card.CustomField2" && string.IsNullOrEmpty(dataModel.Card.CustomField2)) ||
                                                            (drillColumn == "Card.CustomField3" && string.IsNullOrEmpty(dataModel.Card.CustomField3)))
                                {
                                    return;
                                }

                                RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id
                                   , Huxley.API.Entities.CardType.Customer
                                   , Huxley.UI.API.Enums.CardDetailType.Options);
                                break;
                            }
                    }


                }
            }
        }

        /// <summary>
        /// Decides whether a cell is shown as drillable. It must stay in step with
        /// OnReportDrilldown: a column added to one switch and not the other either opens nothing
        /// or opens a card from a cell that isn't marked as drillable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFSalesPersonAnalyseSalesFYComparisonDataModel;
            if (model == null || model.Card == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "ViewTotalSales":
                case "ViewSelectedYearTotalSales":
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
                    {
                        if ((columnName == "CardId" && string.IsNullOrEmpty(model.CardId)) ||
                                                    (columnName == "Card.CustomList1" && string.IsNullOrEmpty(model.Card.CustomList1)) ||
                                                    (columnName == "Card.CustomList2" && string.IsNullOrEmpty(model.Card.CustomList2)) ||
                                                    (columnName == "Card.CustomList3" && string.IsNullOrEmpty(model.Card.CustomList3)) ||
                                                    (columnName == "Card.CustomField1" && string.IsNullOrEmpty(model.Card.CustomField1)) ||
                                                    (columnName == "Card.CustomField2" && string.IsNullOrEmpty(model.Card.CustomField2)) ||
                                                    (columnName == "Card.CustomField3" && string.IsNullOrEmpty(model.Card.CustomField3)))
                        {
                            return false;
                        }
                        return true;
                    }
                default:
                    // Any column not listed, for example the selected-year header column under
                    // another name, is not drillable.
                    return false;
            }
        }

        #endregion

        #region Setting Visibility

        /// <summary>
        /// Shows the footer's parent panel when multi-currency is off, or when exactly one currency
        /// filter is set. With multi-currency on, a null filter list or two or more filters
        /// collapse it. For example, two currency filters give Collapsed.
        /// </summary>
        private void SetGroupVisibility(ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            // The as-cast is not checked here. Callers must first confirm that Source is a
            // FooterItem, as ThisYearTotalSales_Calc does.
            var panel = (e.Source as ViewComponents.FooterItem).GetVisualParent();
            if (panel != null)
            {
                // The null check comes before Count() so that a missing filter list collapses the
                // panel and does not throw.
                if (!RFDataViewModelFactory.UseMultiCurrency
                    || (DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters != null && DataViewModel.FilterPropertyProvider.SaleFilterGroup.CurrencyFilters.Count() == 1))
                {
                    panel.Visibility = Visibility.Visible;
                    return;
                }
                panel.Visibility = Visibility.Collapsed;
            }

        }
        #endregion

        #region Private Methods

        #region Caculation

        private void ThisYearTotalSales_Calc(object sender, Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is ViewComponents.FooterItem))
                return;

            decimal totalSalesAmount = 0;

            // Cast throws if a group holds any other record type. An empty group sums to 0.
            totalSalesAmount = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().Sum(a => a.TotalSales);

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The first record's currency formats the whole group total. An empty group, or a
                // null currency, falls back to local currency formatting below.
                var record = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
                if (record != null && record.Currency != null)
                {
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(record.Currency, totalSalesAmount);
                    // Visibility is set on both the foreign-currency path and the local path. This
                    // handler is the only one that calls SetGroupVisibility.
                    SetGroupVisibility(e);
                    return;
                }
            }
            // "c" formats with the current culture's currency symbol and decimals. For example,
            // 1234.5 becomes "$1,234.50" under en-US.
            e.CalculationOutput = totalSalesAmount.ToString("c");

            SetGroupVisibility(e);
        }

        private void SelectedYearTotalSales_Calc(object sender, Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;
            
            decimal totalSalesAmount = default(decimal);

            // Follows the same pattern as the current-year total, but does not check Source and
            // does not change panel visibility.
            totalSalesAmount = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().Sum(a => a.SelectedYearTotalSales);

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var record = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
                if (record != null && record.Currency != null)
                {
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(record.Currency, totalSalesAmount);
                    return;
                }
            }
            e.CalculationOutput = totalSalesAmount.ToString("c");
        }

        private void PercentDifferent_Calc(object sender, Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Both totals are summed across the whole group before the comparison. The group
            // percentage therefore comes from group totals, not from averaging each row's
            // percentage.
            var allSales = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().Sum(s => s.TotalSales);
            var FySales = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().Sum(s => s.SelectedYearTotalSales); ;

            // No currency branch applies here. Whatever CalcPercentageDifference returns is used
            // as the footer text as it is.
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(allSales, FySales);

        }

        private void AmountDifferent_Calc(object sender, Base.ViewComponents.GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            decimal totalSalesAmount = default(decimal);

            // Sums each row's stored AmountDifferent rather than subtracting the two group totals.
            // The footer therefore depends on how each row computed that value.
            totalSalesAmount = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().Sum(a => a.AmountDifferent);

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // As in the other amount footers, the first record's currency formats the summed
                // difference.
                var record = e.Group.Items.Cast<RFSalesPersonAnalyseSalesFYComparisonDataModel>().FirstOrDefault();
                {
                    if (record != null && record.Currency != null)
                    {
                        e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(record.Currency, totalSalesAmount);
                        return;
                    }
                }
            }
            e.CalculationOutput = totalSalesAmount.ToString("c"); ;
        }
        #endregion        
        #endregion

        /// <summary>
        /// Runs only when a typed view model is present. The selected-year header is "FY " followed
        /// by the year's string form, and indexes 0 to 2 map to the first, second and third custom
        /// list and field columns.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                // The report's date range shows the current year's start and end. The selected
                // financial year appears only in the column header.
                SetReportDateRangeField(this.DataViewModel.ThisYearStartDate, this.DataViewModel.ThisYearEndDate);
                this.colSelectedYearSales.Header = "FY " + this.DataViewModel.SelectedFinancialYear.ToString();
                this.colCustomList1.Header = this.DataViewModel.GetCustomListTitle(0);
                this.colCustomList2.Header = this.DataViewModel.GetCustomListTitle(1);
                this.colCustomList3.Header = this.DataViewModel.GetCustomListTitle(2);
                this.colCustomField1.Header = this.DataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.Header = this.DataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.Header = this.DataViewModel.GetCustomFieldTitle(2);
            }
        }

    }
}
