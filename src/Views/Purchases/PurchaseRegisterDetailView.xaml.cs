/*
 * A WPF report view that shows the detailed purchase register as a data grid, with group footer
 * totals, currency-dependent sorting and drilldown into purchase, quote, business event and
 * supplier card windows. The constructor wires the footer, row-loading and Loaded handlers; Loaded
 * then rebinds the column fields to the live Columns entries, subscribes to filter changes and
 * sets the title once. Each row load sets the sort field of seven amount columns to either the
 * base or the foreign-currency property, depending on the current filter. IsCellDrilldownEnable
 * and OnReportDrilldown share the same column lists and the same "skip when empty" rules.
 * SetBaseReportFields fills the supplier custom list and custom field headers and the date range
 * caption.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PurchaseRegisterDetailView.xaml
    /// </summary>
    public partial class PurchaseRegisterDetailView : ReportView
    {
        #region *Properties*

        /// <summary>
        /// Reads DataViewModel again on every access and casts it with "as", so it is null when no
        /// view model is set or when it is of another type; callers must check it or accept a
        /// NullReferenceException.
        /// </summary>
        private PurchaseRegisterDetailDataViewModel PurchaseRegisterDataViewModel => DataViewModel as PurchaseRegisterDetailDataViewModel;

        #endregion *Properties*

        #region *Constructors and Destructors*

        /// <summary>
        /// Constructors
        /// </summary>
        public PurchaseRegisterDetailView()
        {
            InitializeComponent();

            // The footer totals sum TotalAmount and BalanceDue across every row in a group,
            // whatever each row's currency, so the footer is collapsed whenever multi-currency is
            // on and shown otherwise.
            groupTotal.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Collapsed : Visibility.Visible;
            // The footer text for purchases and for amount due is computed on demand by these Calc
            // handlers rather than bound.
            TotalPurchasesAmount.Calc += TotalPurchasesAmount_Calc;
            TotalDueAmount.Calc += TotalDueAmount_Calc;
            // Sort fields are chosen per row load, so they follow the currency filter each time
            // the grid loads rows.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            // Column lookup and title setup wait for Loaded, because the Columns collection is
            // read here and not in the constructor.
            Loaded += PurchasesRegisterDetailView_Loaded;
        }

        /// <summary>
        /// Purchases the registers detail view loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void PurchasesRegisterDetailView_Loaded(object sender, RoutedEventArgs e)
        {
            // Each field is replaced by the entry in Columns that has the same BindingPathName, so
            // later UseThisFieldForSorting changes land on the columns the grid actually uses;
            // First throws InvalidOperationException if no column matches.
            colTotalAmount = Columns.First(a => a.BindingPathName == colTotalAmount.BindingPathName);
            colBalanceDue = Columns.First(a => a.BindingPathName == colBalanceDue.BindingPathName);
            colPurchaseAmount = Columns.First(a => a.BindingPathName == colPurchaseAmount.BindingPathName);
            colFreight = Columns.First(a => a.BindingPathName == colFreight.BindingPathName);
            colTaxAmount = Columns.First(a => a.BindingPathName == colTaxAmount.BindingPathName);
            colAppliedAmount = Columns.First(a => a.BindingPathName == colAppliedAmount.BindingPathName);
            colDebitAmount = Columns.First(a => a.BindingPathName == colDebitAmount.BindingPathName);

            // Subscribes only when the view model is of the purchase register detail type;
            // otherwise filter changes won't update the title.
            if (PurchaseRegisterDataViewModel != null)
            {
                PurchaseRegisterDataViewModel.DataFiltersChanged += DataViewModel_DataFiltersChanged;
            }

            // Calls the handler directly with null arguments so the title matches the current
            // status filter as soon as the view loads; the handler ignores both arguments.
            DataViewModel_DataFiltersChanged(null, null);
        }

        #endregion *Constructors and Destructors*

        #region *Methods*
        /// <summary>
        /// Handles the LoadingRow event of the ReportDataListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridRowEventArgs"/> instance containing the event data.</param>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows bound to any other item type leave the sort fields as they were.
            if (!(e.Row.Item is RFPurchaseRegisterDetailDataModel))
                return;

            // Original-currency mode points every amount column's sort at its "Foreign" property,
            // for example colTotalAmount sorts by "TotalAmountForeign" instead of "TotalAmount",
            // so sorting follows the figures shown in that mode.
            if (PurchaseRegisterDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency)
            {
                colTotalAmount.UseThisFieldForSorting = "TotalAmountForeign";
                colBalanceDue.UseThisFieldForSorting = "BalanceDueForeign";
                colPurchaseAmount.UseThisFieldForSorting = "PurchaseAmountForeign";
                colTaxAmount.UseThisFieldForSorting = "TaxAmountForeign";
                colAppliedAmount.UseThisFieldForSorting = "AppliedAmountForeign";
                colFreight.UseThisFieldForSorting = "FreightForeign";
                colDebitAmount.UseThisFieldForSorting = "DebitAmountForeign";
                // Returns early so the base-currency names below don't overwrite the foreign ones
                // just set.
                return;
            }

            // Base-currency sort properties, used whenever the filter is not in original-currency
            // mode; all seven columns are reset so none keeps a foreign name from an earlier load.
            colTotalAmount.UseThisFieldForSorting = "TotalAmount";
            colBalanceDue.UseThisFieldForSorting = "BalanceDue";
            colPurchaseAmount.UseThisFieldForSorting = "PurchaseAmount";
            colTaxAmount.UseThisFieldForSorting = "TaxAmount";
            colAppliedAmount.UseThisFieldForSorting = "AppliedAmount";
            colFreight.UseThisFieldForSorting = "Freight";
            colDebitAmount.UseThisFieldForSorting = "DebitAmount";

        }

        /// <summary>
        /// Handles the DataFiltersChanged event of the DataViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void DataViewModel_DataFiltersChanged(object sender, EventArgs e)
        {
            // With no view model the title is left unchanged.
            if (DataViewModel != null)
            {
                // Maps each status filter to its localised title key; a status not listed here
                // leaves the previous title text in place.
                switch (PurchaseRegisterDataViewModel.FilterPropertyProvider.PurchaseStatusFilter)
                {
                    case PurchaseReportStatus.AllPurchases:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_All_Purchases");
                        break;
                    case PurchaseReportStatus.AllBills:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_All_Bills");
                        break;
                    case PurchaseReportStatus.Open:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_Open");
                        break;
                    case PurchaseReportStatus.Debit:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_Debit");
                        break;
                    case PurchaseReportStatus.Closed:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_Closed");
                        break;
                    case PurchaseReportStatus.Quotes:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_Quotes");
                        break;
                    case PurchaseReportStatus.Orders:
                        ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_Orders");
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the Calc event of the TotalPurchasesAmount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs" /> instance containing the event data.</param>
        private void TotalPurchasesAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group returns without setting CalculationOutput, so the footer keeps
            // whatever default the control shows.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // Cast throws InvalidCastException if a group holds items of another type. Example:
            // two rows with TotalAmount 100 and 50.25 sum to 150.25.
            var totalPurchasesAmount = e.Group.Items.Cast<RFPurchaseRegisterDetailDataModel>().Sum(a => a.TotalAmount);

            // The "c" format uses the current culture's currency symbol and decimals, so 150.25
            // shows as "$150.25" under en-US.
            e.CalculationOutput = totalPurchasesAmount.ToString("c");
        }

        /// <summary>
        /// Handles the Calc event of the TotalDueAmount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs" /> instance containing the event data.</param>
        private void TotalDueAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same guard as the purchases total: no group or no items means no output is set.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // Sums BalanceDue rather than TotalAmount, so a fully paid purchase adds nothing to
            // this footer.
            var totalDueAmount = e.Group.Items.Cast<RFPurchaseRegisterDetailDataModel>().Sum(a => a.BalanceDue);

            // Formatted with the current culture's currency pattern, the same as the purchases
            // footer.
            e.CalculationOutput = totalDueAmount.ToString("c");
        }

        /// <summary>
        /// Called when [report drilldown].
        /// </summary>
        /// <param name="drillDownArgs">The drill down args.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Acts only on data-record drilldowns whose arguments are of the record drilldown
            // type; other drilldown kinds do nothing here.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs recordDrilldownArgs)
            {
                // When GetDrilldownCellDetails returns false, no cell name or row is available and
                // nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out var cellName, out RFPurchaseRegisterDetailDataModel rowValue))
                    return;

                // These column lists match IsCellDrilldownEnable, so a cell that handler marks as
                // drillable reaches a branch here; a new column must be added to both.
                switch (cellName)
                {
                    case "Status":
                    case "PurchaseNo":
                    case "DateOccurred":
                    case "DatePromised":
                    case "DateClosed":
                    case "SupplierInvoiceNo":
                    case "ViewIsItemReceived":
                    case "Memo":
                    case "Comment":
                    case "ViewAppliedAmount":
                    case "ViewDebitAmount":
                    case "ViewPurchaseAmount":
                    case "ViewFreight":
                    case "ViewTaxAmount":
                    case "ViewTotalAmount":
                    case "TaxIdNumber":
                    case "ViewBalanceDue":
                    case "Category":
                    case "Layout":
                    case "ShippingMethod":
                    case "ExchangeRate":
                    case "ViewCurrency":
                        // Repeats the emptiness rules from IsCellDrilldownEnable, so clicking an
                        // empty optional field such as a blank Memo or an unset DateClosed opens
                        // nothing.
                        if ((cellName == "SupplierInvoiceNo" && string.IsNullOrEmpty(rowValue.SupplierInvoiceNo)) ||
                            (cellName == "Comment" && string.IsNullOrEmpty(rowValue.Comment)) ||
                            (cellName == "ShippingMethod" && string.IsNullOrEmpty(rowValue.ShippingMethod)) ||
                            (cellName == "DatePromised" && !rowValue.DatePromised.HasValue) ||
                            (cellName == "Memo" && string.IsNullOrEmpty(rowValue.Memo)) ||
                            (cellName == "TaxIdNumber" && string.IsNullOrEmpty(rowValue.TaxIdNumber)) ||
                            (cellName == "Category" && string.IsNullOrEmpty(rowValue.Category)) ||
                            (cellName == "ViewIsItemReceived" && string.IsNullOrEmpty(rowValue.ViewIsItemReceived)) ||
                            (cellName == "DateClosed" && !rowValue.DateClosed.HasValue))
                        {
                            return;
                        }
                        else if (rowValue.Status == PurchaseReportStatus.Orders)
                        {
                            // The order id is checked before the window opens; if it is not valid,
                            // nothing happens and no message is shown.
                            if (!DataModelsService.RFDataViewModelFactory.IsValidPurchaseOrder(rowValue.RecordId))
                                return;

                            // Opens the purchase entry window in edit mode, loading the record as
                            // a purchase order.
                            DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchases, 
                                typeof(IPurchaseOrder), rowValue.RecordId, 
                                EditMode.EditInvoice, EnterPurchasesFormType.Order);
                        }
                        else if (rowValue.Status == PurchaseReportStatus.Quotes)
                        {
                            // Quotes get the same check-then-open sequence as orders, using the
                            // quote validity check.
                            if (!DataModelsService.RFDataViewModelFactory.IsValidPurchaseQuote(rowValue.RecordId))
                                return;

                            // Opens the same entry window with the quote interface type and the
                            // Quote form type.
                            DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchases,
                                typeof(IPurchaseQuote), rowValue.RecordId, 
                                EditMode.EditInvoice, EnterPurchasesFormType.Quote);
                        }
                        else
                        {
                            // Any other status opens the business event view for the record id;
                            // this branch goes through App.RFDataViewModelFactory, while the order
                            // and quote branches use DataModelsService.
                            App.RFDataViewModelFactory.ShowBusinessEventUIView(rowValue.RecordId);
                        }

                        break;

                    case "Supplier.CardName":
                    case "Supplier.CardID":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                        // A row with no supplier can't open a card, so every supplier column is
                        // inert.
                        if (rowValue.Supplier == null)
                            return;

                        // Opens the card by rowValue.CardId, not by the displayed CardID text, and
                        // only when the clicked name or ID is non-empty.
                        if ((cellName == "Supplier.CardID" && !string.IsNullOrEmpty(rowValue.Supplier.CardID)) ||
                            (cellName == "Supplier.CardName" && !string.IsNullOrEmpty(rowValue.Supplier.CardName)))
                        {
                            DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(rowValue.CardId, CardType.Supplier, CardDetailType.CardDetail);
                        }
                        else if ((cellName == "Supplier.CustomListValue1" && !string.IsNullOrEmpty(rowValue.Supplier.CustomListValue1)) ||
                                 (cellName == "Supplier.CustomListValue2" && !string.IsNullOrEmpty(rowValue.Supplier.CustomListValue2)) ||
                                 (cellName == "Supplier.CustomListValue3" && !string.IsNullOrEmpty(rowValue.Supplier.CustomListValue3)) ||
                                 (cellName == "Supplier.CustomField1" && !string.IsNullOrEmpty(rowValue.Supplier.CustomField1)) ||
                                 (cellName == "Supplier.CustomField2" && !string.IsNullOrEmpty(rowValue.Supplier.CustomField2)) ||
                                 (cellName == "Supplier.CustomField3" && !string.IsNullOrEmpty(rowValue.Supplier.CustomField3)))
                        {
                            // Custom list and custom field cells open the card's custom field
                            // detail, each only when that particular value is non-empty.
                            DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(rowValue.CardId, CardType.Supplier, CardDetailType.CustomField);
                        }

                        break;
                }
            }
        }
        
        /// <summary>
        /// Determines whether is the column is drillable or not
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows that are not purchase register detail models are never drillable.
            if (!(dataModel is RFPurchaseRegisterDetailDataModel rowValue))
                return false;

            switch (columnName)
            {
                case "Status":
                case "PurchaseNo":
                case "DateOccurred":
                case "DatePromised":
                case "DateClosed":
                case "SupplierInvoiceNo":
                case "ViewIsItemReceived":
                case "Memo":
                case "Comment":
                case "ViewAppliedAmount":
                case "ViewDebitAmount":
                case "ViewPurchaseAmount":
                case "ViewFreight":
                case "ViewTaxAmount":
                case "ViewTotalAmount":
                case "TaxIdNumber":
                case "ViewBalanceDue":
                case "Category":
                case "Layout":
                case "ShippingMethod":
                case "ExchangeRate":
                case "ViewCurrency":
                    //Drilldown for SupplierInvoiceNo, Comment, ShippingMethod, DatePromised, Memo, TaxIdNumber, Category, DateClosed, ViewIsItemReceived is allowed when propertyValue is not empty.
                    if ((columnName == "SupplierInvoiceNo" && string.IsNullOrEmpty(rowValue.SupplierInvoiceNo)) ||
                        (columnName == "Comment" && string.IsNullOrEmpty(rowValue.Comment)) ||
                        (columnName == "ShippingMethod" && string.IsNullOrEmpty(rowValue.ShippingMethod)) ||
                        (columnName == "DatePromised" && !rowValue.DatePromised.HasValue) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(rowValue.Memo)) ||
                        (columnName == "TaxIdNumber" && string.IsNullOrEmpty(rowValue.TaxIdNumber)) ||
                        (columnName == "Category" && string.IsNullOrEmpty(rowValue.Category)) ||
                        (columnName == "ViewIsItemReceived" && string.IsNullOrEmpty(rowValue.ViewIsItemReceived)) ||
                        (columnName == "DateClosed" && !rowValue.DateClosed.HasValue))
                        return false;

                    // Every other listed column, such as the amount columns, Status, PurchaseNo,
                    // DateOccurred, Layout, ExchangeRate and ViewCurrency, is always drillable.
                    return true;


                case "Supplier.CardName":
                case "Supplier.CardID":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                    //Drilldown for supplier is allowed when supplier is not empty.
                    if (rowValue.Supplier == null)
                        return false;

                    // Supplier.CardName is not in this list, so a name cell is drillable whenever
                    // Supplier is non-null, even if the name is empty; the other supplier columns
                    // need a non-empty value.
                    if ((columnName == "Supplier.CardID" && string.IsNullOrEmpty(rowValue.Supplier.CardID)) ||
                        (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(rowValue.Supplier.CustomListValue1)) ||
                        (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(rowValue.Supplier.CustomListValue2)) ||
                        (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(rowValue.Supplier.CustomListValue3)) ||
                        (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(rowValue.Supplier.CustomField1)) ||
                        (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(rowValue.Supplier.CustomField2)) ||
                        (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(rowValue.Supplier.CustomField3)))
                        return false;

                    return true;

                // Columns not named in either list are not drillable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fills the report header fields from the view model and returns at once when the view
        /// model is not the purchase register detail type.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (PurchaseRegisterDataViewModel == null)
                return;

            // Labels come from the Supplier custom list settings; index 0, 1 and 2 go to columns
            // 1, 2 and 3. If the model is null, the XAML headers stay as they are.
            if (PurchaseRegisterDataViewModel.CustomListDataModel != null)
            {
                CardCustomList1.Header = PurchaseRegisterDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 0);
                CardCustomList2.Header = PurchaseRegisterDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 1);
                CardCustomList3.Header = PurchaseRegisterDataViewModel.CustomListDataModel.GetLabel(CustomListType.Supplier, 2);
            }

            // Custom field headers follow the same 0 to 2 index scheme and keep their XAML text
            // when no custom field model is present.
            if (PurchaseRegisterDataViewModel.CustomFieldDataModel != null)
            {
                CardCustomField1.Header = PurchaseRegisterDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 0);
                CardCustomField2.Header = PurchaseRegisterDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 1);
                CardCustomField3.Header = PurchaseRegisterDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Supplier, 2);
            }

            // The date range caption is set only when both dates are present; if either is null
            // the caption is left unchanged.
            if (PurchaseRegisterDataViewModel.StartDate != null && PurchaseRegisterDataViewModel.EndDate != null)
            {
                SetReportDateRangeField(PurchaseRegisterDataViewModel.StartDate.Value, PurchaseRegisterDataViewModel.EndDate.Value);
            }
        }
        #endregion *Methods*
    }
}
