/*
 * Code-behind for the sales register detail report page. Construction wires up the group-footer
 * totals, a per-row currency flag and a Loaded handler. Loaded rebinds the column fields and
 * starts tracking filter changes, and each filter change sets the report title. Drilldown is split
 * between two overrides that must stay in step: IsCellDrilldownEnable decides which cells act as
 * links, and OnReportDrilldown opens the matching sale, order, quote or customer card window when
 * a record cell is used. SetBaseReportFields fills the custom field headers and the date range,
 * and also refreshes the title.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Automation;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using Page = System.Windows.Controls.Page;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.UI.Decorators.Services;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for SalesRegisterDetailView.xaml
    /// </summary>
    public partial class SalesRegisterDetailView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
    {
        /// <summary>
        /// Typed view of the base DataViewModel. Because of the "as" cast it yields null when no
        /// view model is set or it is another type, so callers check it first.
        /// </summary>
        private SalesRegisterDetailDataViewModel SalesRegisterDetailDataViewModel
        {
            get { return this.DataViewModel as SalesRegisterDetailDataViewModel; }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the named elements (groupTotal,
        /// TotalSalesAmount, TotalDueAmount, ReportDataListView) that the following lines use.
        /// </summary>
        public SalesRegisterDetailView()
        {
            this.InitializeComponent();

            // The group footer is shown only when multi-currency is off; with it on, the footer is
            // collapsed.
            this.groupTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            TotalSalesAmount.Calc += TotalSalesAmount_Calc;
            TotalDueAmount.Calc += TotalDueAmount_Calc;
            // Each row's model needs its currency flag set as the row is created, so the flag
            // follows the current filter.
            this.ReportDataListView.LoadingRow += this.ReportDataListView_LoadingRow;

            // Column lookup and filter tracking wait until Loaded, when the Columns collection and
            // the data view model are available.
            this.Loaded += this.SalesRegisterDetailView_Loaded;
        }

        void SalesRegisterDetailView_Loaded(object sender, RoutedEventArgs e)
        {
            this.colTotalAmount = Columns.First(a => a.BindingPathName == this.colTotalAmount.BindingPathName);
            this.colBalanceDue = Columns.First(a => a.BindingPathName == this.colBalanceDue.BindingPathName);
            this.colSaleAmount = Columns.First(a => a.BindingPathName == this.colSaleAmount.BindingPathName);
            this.colFreight = Columns.First(a => a.BindingPathName == this.colFreight.BindingPathName);
            this.colTaxAmount = Columns.First(a => a.BindingPathName == this.colTaxAmount.BindingPathName);
            this.colAppliedAmount = Columns.First(a => a.BindingPathName == this.colAppliedAmount.BindingPathName);
            this.colCreditAmount = Columns.First(a => a.BindingPathName == this.colCreditAmount.BindingPathName);
            this.SalesRegisterDetailDataViewModel.DataFiltersChanged += this.DataViewModel_DataFiltersChanged;
            // Runs the handler once by hand so the title matches the filter already in place; the
            // handler ignores its sender and args, so nulls are fine.
            this.DataViewModel_DataFiltersChanged(null, null);
        }

        /// <summary>
        /// Rows whose item is not a sales register detail model, such as a placeholder row, are
        /// left alone. For all other rows, the model's IsUsingOriginalCurrency is copied from the
        /// filter provider each time the grid loads that row.
        /// </summary>
        void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFSalesRegisterDetailDataModel;

            if (dataModel == null)
            {
                return;
            }

            dataModel.IsUsingOriginalCurrency = this.SalesRegisterDetailDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        /// <summary>
        /// Picks the localised report title key from the current SaleStatusFilter. A status with no
        /// case leaves the title as it was, and nothing happens while the view model is null.
        /// </summary>
        void DataViewModel_DataFiltersChanged(object sender, EventArgs e)
        {
            if (this.SalesRegisterDetailDataViewModel != null)
            {
                switch (this.SalesRegisterDetailDataViewModel.FilterPropertyProvider.SaleStatusFilter)
                {
                    case SaleReportStatus.All:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_All_Sales");
                            break;
                        }

                    case SaleReportStatus.Invoice:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_All_Invoices");
                            break;
                        }

                    case SaleReportStatus.Open:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_Open");
                            break;
                        }

                    case SaleReportStatus.Credit:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_Credit");
                            break;
                        }

                    case SaleReportStatus.Closed:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_Closed");
                            break;
                        }

                    case SaleReportStatus.Quote:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_Quotes");
                            break;
                        }

                    case SaleReportStatus.Order:
                        {
                            this.ReportTitleField.Text = RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_Orders");
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Footer calculation for total sales. A null or empty group returns without setting
        /// CalculationOutput. Cast throws InvalidCastException if any item in the group is not a
        /// sales register detail model.
        /// </summary>
        private void TotalSalesAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            decimal totalSalesAmount = default(decimal);

            // Example: rows with TotalAmount 100.50 and 49.50 sum to 150.00, which the "c" format
            // writes in the current culture's currency style, such as $150.00 under en-US.
            totalSalesAmount = (from s in e.Group.Items.Cast<RFSalesRegisterDetailDataModel>() select s.TotalAmount).Sum();

            e.CalculationOutput = totalSalesAmount.ToString("c");
        }

        /// <summary>
        /// Footer calculation for the balance due, with the same empty-group and cast rules as the
        /// sales total.
        /// </summary>
        private void TotalDueAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            decimal totalBalanceDue = default(decimal);

            // A null BalanceDue counts as zero, so balances of 20, null and 5 give 25.
            totalBalanceDue = (from s in e.Group.Items.Cast<RFSalesRegisterDetailDataModel>() select s.BalanceDue.GetValueOrDefault()).Sum();

            e.CalculationOutput = totalBalanceDue.ToString("c");
        }

        /// <summary>
        /// Handles only data-record drilldowns whose args are the record-specific subtype; any
        /// other drilldown is ignored. The set of columns handled here must match
        /// IsCellDrilldownEnable, or a cell would show as a link and do nothing, or the reverse.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSalesRegisterDetailDataModel modelBinding = null;
                string columnName = string.Empty;

                // Fills in the column's binding path and the row model; if that fails, nothing is
                // opened.
                if (!this.GetDrilldownCellDetails<RFSalesRegisterDetailDataModel>(drillDownArgs, out columnName, out modelBinding))
                {
                    return;
                }

                switch (columnName)
                {
                    // Sale columns. Any of them opens the sale record itself, except when the
                    // cell's own value is empty.
                    case "InvoiceNo":
                    case "DateOccurred":
                    case "DatePromised":
                    case "ExchangeRate":
                    case "ViewCurrency":
                    case "DaysTillPaid":
                    case "ReferenceForCard":
                    case "ViewCreditAmount":
                    case "Status":
                    case "Layout":
                    case "Comment":
                    case "ShippingMethod":
                    case "ReferralSource":
                    case "ViewSaleAmount":
                    case "ViewBalanceDue":
                    case "Memo":
                    case "Category":
                    case "SalePerson.CardName":
                    case "DateClosed":
                    case "ViewTaxAmount":
                    case "ViewTotalAmount":
                    case "ViewAppliedAmount":
                    case "ViewFreight":
                        {
                            //ignore drilldown for these columns if text property is empty or null
                            if (columnName == "ReferenceForCard" && string.IsNullOrEmpty(modelBinding.ReferenceForCard) ||
                                columnName == "Comment" && string.IsNullOrEmpty(modelBinding.Comment) ||
                                columnName == "ShippingMethod" && string.IsNullOrEmpty(modelBinding.ShippingMethod) ||
                                columnName == "DatePromised" && modelBinding.DatePromised == null ||
                                columnName == "Memo" && string.IsNullOrEmpty(modelBinding.Memo) ||
                                columnName == "Category" && string.IsNullOrEmpty(modelBinding.Category) ||
                                columnName == "ReferralSource" && string.IsNullOrEmpty(modelBinding.ReferralSource) ||
                                columnName == "DateClosed" && modelBinding.DateClosed == null ||
                                columnName == "DaysTillPaid" && modelBinding.DaysTillPaid == null ||
                                columnName == "SalePerson.CardName" && (modelBinding.SalePerson == null ||
                                string.IsNullOrEmpty(modelBinding.SalePerson.CardName)))
                            {
                                // The checks above work as column and value pairs, since && binds
                                // tighter than ||. For SalePerson.CardName, short-circuiting tests
                                // for a null SalePerson before CardName is read.
                                return;
                            }
                            // Orders and quotes open the sale entry window in view mode, using
                            // their own entity type and form type. Every other status falls
                            // through to the business event view for RecordId.
                            if (modelBinding.Status == SaleStatus.Order)
                            {
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSale, typeof(global::VALNEVIK.Huxley.API.Entities.ISaleOrder), modelBinding.RecordId, EditMode.View, Huxley.UI.API.Enums.EnterSalesFormType.Order);
                                return;
                            }
                            if (modelBinding.Status == SaleStatus.Quote)
                            {
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSale, typeof(global::VALNEVIK.Huxley.API.Entities.ISaleQuote), modelBinding.RecordId, EditMode.View, Huxley.UI.API.Enums.EnterSalesFormType.Quote);
                                return;
                            }
                            VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(modelBinding.RecordId);
                            break;
                        }
                    // Customer card columns. TaxIdNumber is routed here, so it opens the card
                    // rather than the sale, even though IsCellDrilldownEnable lists it among the
                    // sale columns.
                    case "Card.CardName":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                    case "Card.CardID":
                    case "TaxIdNumber":
                    case "Card.CustomListValue1":
                    case "Card.CustomListValue2":
                    case "Card.CustomListValue3":
                        {
                            if (modelBinding.Card == null)
                            {
                                // Without a card there is nothing to open.
                                return;
                            }
                            // A non-empty CardID or CardName opens the customer card on its Detail
                            // page, using the row's CardId.
                            if ((columnName == "Card.CardID" && !string.IsNullOrEmpty(modelBinding.Card.CardID)) ||
                                (columnName == "Card.CardName" && !string.IsNullOrEmpty(modelBinding.Card.CardName)))
                            {
                                RFDataViewModelFactory.ShowCardDetailUIView(modelBinding.CardId, global::VALNEVIK.Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.Detail);
                            }
                            else if (columnName == "TaxIdNumber" && !string.IsNullOrEmpty(modelBinding.Card.CardID))
                            {
                                // TaxIdNumber opens the BusinessDetails page; the condition tests
                                // the card's CardID, not the tax number.
                                RFDataViewModelFactory.ShowCardDetailUIView(modelBinding.CardId, global::VALNEVIK.Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.BusinessDetails);
                            }
                            else if ((columnName == "Card.CustomListValue1" && !string.IsNullOrEmpty(modelBinding.Card.CustomListValue1) ||
                                columnName == "Card.CustomListValue2" && !string.IsNullOrEmpty(modelBinding.Card.CustomListValue2) ||
                                columnName == "Card.CustomListValue3" && !string.IsNullOrEmpty(modelBinding.Card.CustomListValue3)) ||
                                (columnName == "Card.CustomField1" && !string.IsNullOrEmpty(modelBinding.Card.CustomField1) ||
                                columnName == "Card.CustomField2" && !string.IsNullOrEmpty(modelBinding.Card.CustomField2) ||
                                columnName == "Card.CustomField3" && !string.IsNullOrEmpty(modelBinding.Card.CustomField3)))
                            {
                                // A non-empty custom list value or custom field opens the card on
                                // its Contact page. An empty value in any card column opens
                                // nothing.
                                RFDataViewModelFactory.ShowCardDetailUIView(modelBinding.CardId, global::VALNEVIK.Huxley.API.Entities.CardType.Customer, Huxley.UI.API.Enums.CardDetailType.Contact);
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Decides whether a cell is shown as a drilldown link. It returns true only for known
        /// columns whose value is present, and false for unknown columns or models of another type.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var salesDataModel = dataModel as RFSalesRegisterDetailDataModel;

            if (salesDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "InvoiceNo":
                case "DateOccurred":
                case "DatePromised":
                case "ExchangeRate":
                case "ViewCurrency":
                case "DaysTillPaid":
                case "ReferenceForCard":
                case "ViewCreditAmount":
                case "Status":
                case "Layout":
                case "Comment":
                case "ShippingMethod":
                case "ReferralSource":
                case "ViewSaleAmount":
                case "ViewBalanceDue":
                case "Memo":
                case "TaxIdNumber":
                case "ViewFreight":
                case "Category":
                case "DateClosed":
                case "ViewTaxAmount":
                case "ViewTotalAmount":
                case "ViewAppliedAmount":
                    {
                        // Same column and value pairs as the drilldown handler. Columns with no
                        // check here, such as InvoiceNo or the amount columns, are always enabled.
                        if (columnName == "ReferenceForCard" && string.IsNullOrEmpty(salesDataModel.ReferenceForCard) ||
                                columnName == "Comment" && string.IsNullOrEmpty(salesDataModel.Comment) ||
                                columnName == "ShippingMethod" && string.IsNullOrEmpty(salesDataModel.ShippingMethod) ||
                                columnName == "DatePromised" && salesDataModel.DatePromised == null ||
                                columnName == "Memo" && string.IsNullOrEmpty(salesDataModel.Memo) ||
                                columnName == "TaxIdNumber" && string.IsNullOrEmpty(salesDataModel.TaxIdNumber) ||
                                columnName == "Category" && string.IsNullOrEmpty(salesDataModel.Category) ||
                                columnName == "ReferralSource" && string.IsNullOrEmpty(salesDataModel.ReferralSource) ||
                                columnName == "DateClosed" && salesDataModel.DateClosed == null ||
                                columnName == "DaysTillPaid" && salesDataModel.DaysTillPaid == null)
                        {
                            return false;
                        }

                        return true;
                    }

                // Card columns need a card and a non-empty value. Card.CardName is in this list
                // but has no value check, so it is enabled whenever the card exists.
                case "Card.CardID":
                case "Card.CardName":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "Card.CustomListValue1":
                case "Card.CustomListValue2":
                case "Card.CustomListValue3":
                    {
                        if (salesDataModel.Card == null)
                        {
                            return false;
                        }

                        if (columnName == "Card.CardID" && string.IsNullOrEmpty(salesDataModel.Card.CardID) ||
                                columnName == "Card.CustomListValue1" && string.IsNullOrEmpty(salesDataModel.Card.CustomListValue1) ||
                                columnName == "Card.CustomListValue2" && string.IsNullOrEmpty(salesDataModel.Card.CustomListValue2) ||
                                columnName == "Card.CustomListValue3" && string.IsNullOrEmpty(salesDataModel.Card.CustomListValue3) ||
                                columnName == "Card.CustomField1" && string.IsNullOrEmpty(salesDataModel.Card.CustomField1) ||
                                columnName == "Card.CustomField2" && string.IsNullOrEmpty(salesDataModel.Card.CustomField2) ||
                                columnName == "Card.CustomField3" && string.IsNullOrEmpty(salesDataModel.Card.CustomField3))
                        {
                            return false;
                        }

                        return true;
                    }
                // Salesperson links need both the salesperson and a non-empty name.
                case "SalePerson.CardName":
                    {
                        if (salesDataModel.SalePerson == null
                            || string.IsNullOrEmpty(salesDataModel.SalePerson.CardName))
                        {
                            return false;
                        }

                        return true;
                    }
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Fills the report header fields from the view model and does nothing while it is absent.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.SalesRegisterDetailDataViewModel == null)
            {
                return;
            }

            if (this.SalesRegisterDetailDataViewModel.CustomListDataModel != null)
            {
                // The three contact custom list headers come from label indexes 0, 1 and 2, in
                // column order; the custom field headers below follow the same pattern.
                this.CardCustomList1.Header = this.SalesRegisterDetailDataViewModel.CustomListDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomListType.Contact, 0);
                this.CardCustomList2.Header = this.SalesRegisterDetailDataViewModel.CustomListDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomListType.Contact, 1);
                this.CardCustomList3.Header = this.SalesRegisterDetailDataViewModel.CustomListDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomListType.Contact, 2);
            }

            if (this.SalesRegisterDetailDataViewModel.CustomFieldDataModel != null)
            {
                this.CardCustomField1.Header = this.SalesRegisterDetailDataViewModel.CustomFieldDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomFieldType.Contact, 0);
                this.CardCustomField2.Header = this.SalesRegisterDetailDataViewModel.CustomFieldDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomFieldType.Contact, 1);
                this.CardCustomField3.Header = this.SalesRegisterDetailDataViewModel.CustomFieldDataModel.GetLabel(global::VALNEVIK.Huxley.API.Entities.CustomFieldType.Contact, 2);
            }

            // The date range is written only when both ends are set; if either is null, the date
            // field is left as it was.
            if (this.SalesRegisterDetailDataViewModel.StartDate.HasValue && this.SalesRegisterDetailDataViewModel.EndDate.HasValue)
            {
                SetReportDateRangeField(this.SalesRegisterDetailDataViewModel.StartDate.Value, this.SalesRegisterDetailDataViewModel.EndDate.Value);
            }

            if (this.SalesRegisterDetailDataViewModel != null)
            {
                // Refreshes the title from the current status filter, using the same handler that
                // Loaded subscribes.
                this.DataViewModel_DataFiltersChanged(null, null);
            }
        }
    }
}
