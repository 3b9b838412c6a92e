/*
 * Backs a WPF report that lists supplier purchase summaries in a grid grouped by supplier, with
 * per-group and grand-total footers. The constructor localises column headers and attaches
 * handlers, so XAML-named parts must exist first. While rows load, each row model is stamped with
 * the view model's original-currency flag. The footer handlers later read that flag from a group's
 * first model to decide how to format totals, which they compute by recursively summing nested
 * CollectionViewGroups. Clicks on cells or group headers are routed by column name to transaction,
 * payment, transaction-search or supplier card windows, and IsCellDrilldownEnable enables exactly
 * the columns OnReportDrilldown handles, with the same empty-value checks.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.RF.Resources.Utilities;
    using VALNEVIK.Huxley.UI.API.Base;
    using VALNEVIK.Huxley.UI.API.Enums;
    using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    /// <summary>
    /// Interaction logic for SupplierPurchaseSummaryListView.xaml
    /// </summary>    
    public partial class SupplierPurchaseSummaryListView : ReportView
    {
        /// <summary>
        /// The base view model cast to this report's type; it is null when the base holds another
        /// type or nothing, and the row, date-range and data-context code below each handle that
        /// differently.
        /// </summary>
        protected SupplierPurchaseSummaryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SupplierPurchaseSummaryDataViewModel; }
        }

        /// <summary>
        /// InitializeComponent must run first because every named footer, group and column used
        /// below is created by it.
        /// </summary>
        public SupplierPurchaseSummaryListView()
        {
            this.InitializeComponent();

            this.InitializeReportColumnHeaders();

            // The grand-total footer starts hidden in multi-currency mode;
            // OnViewDataContextChanged later sets the visibility of the group whose PropertyName
            // is GrandTotal from ShowGrandTotal.
            this.groupGrandTotal.GroupFooterVisiblity =
                !DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            // Per-group footers and grand-total footers share the same three handlers, since each
            // handler only sums whatever group it is handed.
            this.footerSaleAmount.Calc += this.footerSaleAmount_Calc;
            this.footerTaxAmount.Calc += this.footerTaxAmount_Calc;            
            this.footerBalanceDue.Calc += this.footerBalanceDue_Calc;            

            this.footerGrandSaleAmount.Calc += this.footerSaleAmount_Calc;
            this.footerGrandTaxAmount.Calc += this.footerTaxAmount_Calc;            
            this.footerGrandBalanceDue.Calc += this.footerBalanceDue_Calc;

            // Row loading is where each row model learns the current currency display mode, which
            // the footer handlers read afterwards.
            this.ReportDataListView.LoadingRow += this.ReportDataListView_LoadingRow;
        }

        /// <summary>
        /// Replaces the Tax and Tax ID column headers with localised text; when a lookup returns
        /// null or empty the header defined in XAML is kept.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            var strTax = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");

            if (!string.IsNullOrEmpty(strTax))
            {
                this.taxColumn.Header = strTax;
            }

            var taxIdNumberHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");

            if (!string.IsNullOrEmpty(taxIdNumberHeader))
            {
                this.taxIdColumn.Header = taxIdNumberHeader;
            }
        }

        /// <summary>
        /// Rows whose item is not a summary model, such as placeholder rows, are skipped. The flag
        /// is copied from the view model's filter each time a row loads, so it reflects the filter
        /// in force at that moment.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataItem = e.Row.Item as RFSupplierPurchasesSummaryDataModel;

            if (dataItem == null)
            {
                return;
            }

            dataItem.IsUsingOriginalCurrency = this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        /// <summary>
        /// Returning early on a null or empty group leaves CalculationOutput untouched. Otherwise
        /// the group's BalanceDue values are summed through every nesting level, e.g. balances
        /// 100.50 and 49.50 give 150.00.
        /// </summary>
        private void footerBalanceDue_Calc(object sender, GroupFooterTextCalcEventArgs group)
        {
            if (group.Group == null || group.Group.Items.Count == 0)
            {
                return;
            }

            var rawFooterBalanceSum = this.Sum(group.Group, "BalanceDue");

            // In multi-currency mode one representative model decides the format: the group's
            // first item, or, if that is a subgroup, that subgroup's first item, looking down one
            // level only.
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var summaryModel = group.Group.Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel ??
                    (group.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel;

                if (summaryModel != null)
                {
                    // With original currency on, the model's own Currency is passed to the factory
                    // formatter; otherwise null is passed.
                    group.CalculationOutput = summaryModel.IsUsingOriginalCurrency ?
                        DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(summaryModel.Currency, rawFooterBalanceSum) :
                        DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, rawFooterBalanceSum);

                    return;
                }
            }

            // Reached when multi-currency is off or no model was found; formats with the current
            // culture's currency pattern, e.g. 150 becomes $150.00 under en-US.
            group.CalculationOutput = rawFooterBalanceSum.ToString("c");
        }

        /// <summary>
        /// Same flow as the balance footer, but totals TaxAmount.
        /// </summary>
        private void footerTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs group)
        {
            if (group.Group == null || group.Group.Items.Count == 0)
            {
                return;
            }

            var rawFooterTaxSum = this.Sum(group.Group, "TaxAmount");

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var summaryModel = group.Group.Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel ??
                    (group.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel;

                if (summaryModel != null)
                {
                    group.CalculationOutput =
                        summaryModel.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.
                        GetForeignCurrencyAmount(summaryModel.Currency, rawFooterTaxSum) :
                        DataModelsService.RFDataViewModelFactory.
                        GetForeignCurrencyAmount(null, rawFooterTaxSum);

                    return;
                }
            }

            group.CalculationOutput = rawFooterTaxSum.ToString("c");
        }

        /// <summary>
        /// Same flow as the balance footer, but totals PurchaseAmount, not a sale amount.
        /// </summary>
        private void footerSaleAmount_Calc(object sender, GroupFooterTextCalcEventArgs group)
        {
            if (group.Group == null || group.Group.Items.Count == 0)
            {
                return;
            }

            var rawFooterSum = this.Sum(group.Group, "PurchaseAmount");

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var summaryModel = group.Group.Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel ??
                    (group.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesSummaryDataModel;

                if (summaryModel != null)
                {
                    group.CalculationOutput =
                        summaryModel.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.
                        GetForeignCurrencyAmount(summaryModel.Currency, rawFooterSum) :
                        DataModelsService.RFDataViewModelFactory.
                        GetForeignCurrencyAmount(null, rawFooterSum);

                    return;
                }
            }

            group.CalculationOutput = rawFooterSum.ToString("c");
        }

        /// <summary>
        /// Depth-first recursive total of one decimal field over a group and all its subgroups; for
        /// example, a group holding subgroup A with 10 and 20 and subgroup B with 5 returns 35.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;

            foreach (object item in group.Items)
            {
                // Subgroups are summed recursively and added, so any nesting depth is covered.
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup, fieldName);

                    continue;
                }

                // Items that are neither subgroups nor summary models add nothing, and a field
                // name other than the three exact, case-sensitive strings below also adds nothing,
                // giving 0.
                if (item is RFSupplierPurchasesSummaryDataModel)
                {
                    if (fieldName == "PurchaseAmount")
                    {
                        sum += (item as RFSupplierPurchasesSummaryDataModel).PurchaseAmount;
                        continue;
                    }
                    if(fieldName == "TaxAmount")
                    {
                        sum += (item as RFSupplierPurchasesSummaryDataModel).TaxAmount;
                        continue;
                    }
                    if(fieldName == "BalanceDue")
                    {
                        sum += (item as RFSupplierPurchasesSummaryDataModel).BalanceDue;
                        continue;
                    }
                }
            }

            return sum;
        }

        /// <summary>
        /// Handles two kinds of click: a data cell, routed by its column name, and a group header,
        /// which opens the supplier card.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPurchasesSummaryDataModel drillDownData = null;
                string fieldName = string.Empty;

                // GetDrilldownCellDetails supplies the clicked column name and row model; when it
                // returns false nothing opens.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out fieldName, out drillDownData))
                {
                    return;
                }

                // The RecordId is boxed once here and passed to ShowUIWindow for the transaction
                // and discount branches.
                var recordID = (object)drillDownData.RecordId;
                Type type = null;
                UIViewType uiViewType = default(UIViewType);
                object[] viewParams = null;

                switch (fieldName)
                {
                    // Transaction columns open the underlying purchase read-only; this list
                    // matches the first list in IsCellDrilldownEnable apart from
                    // DiscountAmountString.
                    case "EventId":
                    case "DueDate":
                    case "DateOccurred":
                    case "DatePromised":                    
                    case "PurchaseAmountString":
                    case "TaxAmountString":
                    case "BalanceDueString":
                    case "Status":
                    case "SupplierInvNo":
                    case "FreightString":
                    case "ShipToAddress":
                    case "TotalAmountString":
                    case "TaxIdNumber":
                    case "AppliedAmountString":
                    case "Term":
                    case "Memo":

                        // An empty optional value aborts, so clicking a blank due date, promised
                        // date, invoice number, tax ID, term, ship-to address or memo does
                        // nothing. The same checks disable those cells in IsCellDrilldownEnable.
                        if ((fieldName == "DueDate" && !drillDownData.DueDate.HasValue) ||
                            (fieldName == "DatePromised" && !drillDownData.DatePromised.HasValue) ||
                            (fieldName == "SupplierInvNo" && string.IsNullOrEmpty(drillDownData.SupplierInvNo)) ||
                            (fieldName == "TaxIdNumber" && string.IsNullOrEmpty(drillDownData.TaxIdNumber)) ||
                            (fieldName == "Term" && !drillDownData.TermId.HasValue)||
                            (fieldName == "ShipToAddress" && string.IsNullOrEmpty(drillDownData.ShipToAddress)) ||
                            (fieldName == "Memo" && string.IsNullOrEmpty(drillDownData.Memo)))
                        {
                            return;
                        }

                        // Prepayments open the purchase payment form, and the row model's runtime
                        // type is passed as the type argument.
                        if (drillDownData.Type == PurchaseReportType.Prepayment)
                        {
                            uiViewType = UIViewType.EnterPurchasePayment;
                            type = drillDownData.GetType();
                        }
                        else
                        {
                            uiViewType = UIViewType.EnterPurchases;

                            // Bill is the default form type; a status not listed below keeps Bill
                            // and leaves entityType null.
                            EnterPurchasesFormType enterFormType = EnterPurchasesFormType.Bill;

                            Type entityType = null;

                            switch (drillDownData.Status)
                            {
                                // Partial, unpaid and closed purchases open as bills backed by
                                // IPurchaseEvent.
                                case PurchaseReportStatus.Partial:
                                case PurchaseReportStatus.UnPaid:
                                case PurchaseReportStatus.Closed:
                                    enterFormType = EnterPurchasesFormType.Bill;
                                    entityType = typeof(IPurchaseEvent);
                                    break;

                                // Open purchases open as orders backed by IPurchaseOrder.
                                case PurchaseReportStatus.Open:
                                    enterFormType = EnterPurchasesFormType.Order;
                                    entityType = typeof(IPurchaseOrder);
                                    break;

                                // Quotes open as quotes backed by IPurchaseQuote.
                                case PurchaseReportStatus.Quote:
                                    enterFormType = EnterPurchasesFormType.Quote;
                                    entityType = typeof(IPurchaseQuote);
                                    break;
                            }

                            type = entityType;
                            // The chosen form type is the only extra view parameter the purchase
                            // window receives.
                            viewParams = new object[] { enterFormType };
                        }

                        break;

                    // Discount cells open a transaction search filtered to this bill, using the
                    // row's RecordId as BillID and the ByBill search type.
                    case "DiscountAmountString":
                        uiViewType = UIViewType.FindTransactions;
                        type = drillDownData.GetType();

                        var filter = new FindTransactionsSearchFilter();
                        filter.BillID = drillDownData.RecordId;

                        viewParams = new object[] { filter, FindTransactionsType.ByBill };
                        break;

                    // Supplier columns open the supplier card directly and return, so ShowUIWindow
                    // below is not reached for them.
                    case "Supplier.CardID":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                        // Rows without a supplier have no card to show.
                        if (!drillDownData.SupplierId.HasValue)
                        {
                            return;
                        }

                        // Custom list and custom field cells with no value do nothing, matching
                        // the disabled state set in IsCellDrilldownEnable.
                        if ((fieldName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(drillDownData.Supplier.CustomListValue1)) ||
                            (fieldName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(drillDownData.Supplier.CustomListValue2)) ||
                            (fieldName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(drillDownData.Supplier.CustomListValue3)) ||
                            (fieldName == "Supplier.CustomField1" && string.IsNullOrEmpty(drillDownData.Supplier.CustomField1)) ||
                            (fieldName == "Supplier.CustomField2" && string.IsNullOrEmpty(drillDownData.Supplier.CustomField2)) ||
                            (fieldName == "Supplier.CustomField3" && string.IsNullOrEmpty(drillDownData.Supplier.CustomField3)))
                        {
                            return;
                        }

                        // The CardID column opens the card's General tab; every custom list or
                        // field column opens the Account tab.
                        DataModelsService.RFDataViewModelFactory.
                            ShowCardDetailUIView(drillDownData.SupplierId.Value,
                            CardType.Supplier,
                            fieldName == "Supplier.CardID" ?
                            CardDetailType.General : CardDetailType.Account);
                        return;

                }

                // Opens the window chosen above in read-only mode, with the parameters built by
                // whichever case ran.
                DataModelsService.RFDataViewModelFactory.
                    ShowUIWindow(uiViewType, type, recordID, EditMode.ReadOnly, viewParams);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // A group-header click opens the supplier card on its General tab, provided the
                // header resolves to a model with a SupplierId.
                RFSupplierPurchasesSummaryDataModel drillDownData = null;

                if (!this.GetDrilldownGroupHeader(drillDownArgs, out drillDownData) ||
                    !drillDownData.SupplierId.HasValue)
                {
                    return;
                }

                DataModelsService.RFDataViewModelFactory.
                    ShowCardDetailUIView(drillDownData.SupplierId.Value, CardType.Supplier, CardDetailType.General);
            }
        }

        /// <summary>
        /// Decides per cell whether drilldown is offered; it returns false for non-summary rows,
        /// unknown columns and cells whose optional value is empty.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var data = dataModel as RFSupplierPurchasesSummaryDataModel;

            if (data == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "EventId":
                case "DueDate":
                case "DateOccurred":
                case "DatePromised":
                // DiscountAmountString has no empty check, so for any summary row it is always
                // enabled.
                case "PurchaseAmountString":
                case "DiscountAmountString":
                case "TaxAmountString":
                case "BalanceDueString":
                case "Status":
                case "SupplierInvNo":
                case "FreightString":
                case "ShipToAddress":
                case "TotalAmountString":
                case "TaxIdNumber":
                case "AppliedAmountString":
                case "Term":
                case "Memo":
                    if ((columnName == "DueDate" && !data.DueDate.HasValue) ||
                        (columnName == "DatePromised" && !data.DatePromised.HasValue) ||
                        (columnName == "SupplierInvNo" && string.IsNullOrEmpty(data.SupplierInvNo)) ||
                        (columnName == "TaxIdNumber" && string.IsNullOrEmpty(data.TaxIdNumber)) ||
                        (columnName == "Term" && !data.TermId.HasValue) ||
                        (columnName == "ShipToAddress" && string.IsNullOrEmpty(data.ShipToAddress)) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(data.Memo)))
                    {
                        return false;
                    }

                    return true;

                case "Supplier.CardID":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                    // A missing SupplierId disables every supplier column, including CardID,
                    // before any custom value is examined.
                    if (!data.SupplierId.HasValue ||
                        (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(data.Supplier.CustomListValue1)) ||
                        (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(data.Supplier.CustomListValue2)) ||
                        (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(data.Supplier.CustomListValue3)) ||
                        (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(data.Supplier.CustomField1)) ||
                        (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(data.Supplier.CustomField2)) ||
                        (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(data.Supplier.CustomField3)))
                    {
                        return false;
                    }

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the report's date range only when the view model exists and both StartDate and
        /// EndDate have values; if either is missing no range is set.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                if (this.DataViewModel.StartDate.HasValue)
                {
                    if (this.DataViewModel.EndDate.HasValue)
                    {
                        SetReportDateRangeField(this.DataViewModel.StartDate.Value, this.DataViewModel.EndDate.Value);
                    }
                }
            }

            // Custom list column headers take the supplier list names for positions one to three.
            this.CardCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.First).ListName;
            this.CardCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.Second).ListName;
            this.CardCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.Third).ListName;

            // Custom field column headers take the supplier custom field labels for positions one
            // to three. These headers are set even when DataViewModel is null.
            this.CardCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.First);
            this.CardCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.Second);
            this.CardCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(CustomisableListFricEntityType.Supplier, CustomisableListPosition.Third);
        }

        /// <summary>
        /// Runs the base handling first, then applies supplier-specific grouping settings from the
        /// new data context.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // DataViewModel is dereferenced here without a null check; the settings below apply
            // only when the properties are the supplier summary type.
            var dataViewProperties = this.DataViewModel.ReportDataViewProperties as SupplierPurchaseSummaryDataViewProperties;

            if (dataViewProperties != null)
            {
                // SingleOrDefault yields null when no group is named GrandTotal and throws if more
                // than one is.
                var grandTotalGroup = this.Groups.SingleOrDefault(g => g.PropertyName == "GrandTotal");

                if (grandTotalGroup != null)
                {
                    // ShowGrandTotal decides whether the grand-total footer is shown, replacing
                    // whatever visibility was set earlier.
                    grandTotalGroup.GroupFooterVisiblity = dataViewProperties.ShowGrandTotal ? 
                        Visibility.Visible : Visibility.Collapsed;
                }

                // Group styles are refreshed with false only when the supplier-specific properties
                // were found.
                UpdateGroupStyles(false);                
            }
        }
    }
}
