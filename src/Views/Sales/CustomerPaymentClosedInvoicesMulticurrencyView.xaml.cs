/*
 * A report view for customer payments on closed invoices that shows totals either per customer or
 * per customer and originating currency. The constructor adds a bold sub-heading to the header and
 * wires both the customer-level and currency-level group footers to shared calculation handlers.
 * When the data context changes, the view model's currency flag picks the grouping, and each row
 * the grid loads is given the same flag. Each layout pass pushes the date range down and places
 * the currency sub-heading above it. Drill-down into cells and group headers opens either the
 * business event or the customer card, and only for columns whose value is present.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Financial;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for CustomerPaymentClosedInvoicesMulticurrencyView.xaml
    /// </summary>
    public partial class CustomerPaymentClosedInvoicesMulticurrencyView
    {

        #region Constants

        /// <summary>
        /// Identifier that lets UpdateSubHeader find the text block added by AddHeaderItem among
        /// the HeaderItems.
        /// </summary>
        private const string SubHeaderId = "TITLE_SUBHEADER";

        #endregion

        /// <summary>
        /// The date range field's margin before this view moved it; both offsets in UpdateSubHeader
        /// are computed from it.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// The margin this view last applied, so a later pass can tell whether the field still
        /// carries it or has been given a new base margin.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        #region Properties

        /// <summary>
        /// Hides the base DataViewModel with a typed cast; it is null whenever the data context is
        /// not this view model, which the null checks elsewhere guard against.
        /// </summary>
        protected new CustomerPaymentClosedInvoicesDataViewModel DataViewModel => base.DataViewModel as CustomerPaymentClosedInvoicesDataViewModel;

        #endregion

        public CustomerPaymentClosedInvoicesMulticurrencyView()
        {
            InitializeComponent();
            AddHeaderItem();
            // Each row is given the view model's currency flag as it is loaded.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            TotalSales.Calc += TotalSales_Calc;
            TotalTaxes.Calc += TotalTaxes_Calc;
            AverageDaysUntilPaid.Calc += AverageDaysUntilPaid_Calc;
            // Only the originating-currency footer gets a text label; its sums and averages reuse
            // the same handlers as the customer footer.
            OriginatingTotalLabel.Calc += TotalLabel_Calc;
            OriginatingTotalSales.Calc += TotalSales_Calc;
            OriginatingTotalTaxes.Calc += TotalTaxes_Calc;
            OriginatingAverageDaysUntilPaid.Calc += AverageDaysUntilPaid_Calc;
        }

        #region Private methods

        private void AddHeaderItem()
        {
            // The sub-heading starts without text and is marked non-deletable; UpdateSubHeader
            // fills in its text and margin.
            HeaderItems.Add(new RFTextBlock()
            {
                CanDelete = false,
                RFControlId = SubHeaderId,
                FontWeight = FontWeights.Bold
            });
        }

        /// <summary>
        /// Rows whose item is not this data model are ignored; for the rest the flag is copied onto
        /// the model each time the row loads.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFCustomerPaymentClosedInvoicesDataModel;
            if (dataModel == null)
                return;
            
            dataModel.IsUsingOriginalCurrency = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
        }
        
        #endregion

        #region Protected methods

        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            // The three customer custom list columns take labels by index 0, 1 and 2; when no
            // model is present the headers keep whatever the XAML set.
            if (DataViewModel.CustomListDataModel != null)
            {
                colCustomList1.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.Customer, 0);
                colCustomList2.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.Customer, 1);
                colCustomList3.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.Customer, 2);
            }

            if (DataViewModel.CustomFieldDataModel != null)
            {
                colCustomField1.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Customer, 0);
                colCustomField2.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Customer, 1);
                colCustomField3.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Customer, 2);
            }

            // The date range field is set only when both ends are known.
            if (DataViewModel.StartDate != null && DataViewModel.EndDate != null)
                SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
        }

        /// <summary>
        /// Reads only the first row of the group, so a group whose first row has card name "A" and
        /// currency "XYZ" shows "A XYZ Total:"; with no first row the output is left unset.
        /// </summary>
        public void TotalLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var firstItem = e.Group.FirstDataModel<RFCustomerPaymentClosedInvoicesDataModel>();
            if (firstItem != null)
            {
                e.CalculationOutput = $"{firstItem.Card.CardName} {firstItem.CurrencyCode} Total:";
            }
        }

        public void TotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            // Formatted with two decimals and group separators, so 1234.5 shows as 1,234.50 in a
            // culture using commas.
            e.CalculationOutput = e.Group.Sum<RFCustomerPaymentClosedInvoicesDataModel>(x => x.SaleAmount).ToString("n2");
        }

        public void TotalTaxes_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            e.CalculationOutput = e.Group.Sum<RFCustomerPaymentClosedInvoicesDataModel>(x => x.Tax).ToString("n2");
        }

        public void AverageDaysUntilPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The empty-group check keeps the division below from dividing by zero.
            if (e.Group == null || e.Group.ItemCount == 0) return;
            var total = e.Group.Sum<RFCustomerPaymentClosedInvoicesDataModel>(x => x.DaysUntilPaid);
            // Midpoints round away from zero: a sum of 5 over 2 rows gives 2.5, which shows as 3
            // rather than 2.
            e.CalculationOutput = Math.Round(total / e.Group.ItemCount, 0, MidpointRounding.AwayFromZero);
        }

        #region Drilldown Logic

        /// <summary>
        /// Data-record drill-down runs only when the cell details resolve and the record has a
        /// card. Transaction columns open the business event by record Id, custom list and field
        /// columns open the customer card for editing, and TaxID opens the card at its address. A
        /// group header opens the customer card for display, and only when its text block has
        /// drill-down enabled.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            switch (drillDownArgs.DrilldownType)
            {
                case DrilldownType.DataRecord when drillDownArgs is ReportDataRecordDrilldownEventArgs dataRecordDrilldownArgs && GetDrilldownCellDetails(drillDownArgs, out var headerCaption, out RFCustomerPaymentClosedInvoicesDataModel dataRecordModel):
                    if (dataRecordModel.Card == null)
                        break;
                    switch (headerCaption)
                    {
                        case "InvoiceNo":
                        case "DateOccurred":
                        case "SaleAmount":
                        case "Tax":
                        case "DaysUntilPaid":
                        case "SalePerson.CardName":
                        case "Memo":
                        case "ReferenceForCard":
                            // Empty values do nothing, matching the checks in
                            // IsCellDrilldownEnable.
                            if ((headerCaption == "Memo" && string.IsNullOrEmpty(dataRecordModel.Memo)) ||
                                (headerCaption == "ReferenceForCard" && string.IsNullOrEmpty(dataRecordModel.ReferenceForCard)) ||
                                (headerCaption == "SalePerson.CardName" && (dataRecordModel.SalePerson == null || string.IsNullOrEmpty(dataRecordModel.SalePerson.CardName))))
                                break;
                            RFDataViewModelFactory.ShowBusinessEventUIView(dataRecordModel.Id);
                            break;
                        case "Card.CustomList1":
                        case "Card.CustomList2":
                        case "Card.CustomList3":
                        case "Card.CustomField1":
                        case "Card.CustomField2":
                        case "Card.CustomField3":
                            if ((headerCaption == "Card.CustomList1" && string.IsNullOrEmpty(dataRecordModel.Card.CustomList1)) ||
                                (headerCaption == "Card.CustomList2" && string.IsNullOrEmpty(dataRecordModel.Card.CustomList2)) ||
                                (headerCaption == "Card.CustomList3" && string.IsNullOrEmpty(dataRecordModel.Card.CustomList3)) ||
                                (headerCaption == "Card.CustomField1" && string.IsNullOrEmpty(dataRecordModel.Card.CustomField1)) ||
                                (headerCaption == "Card.CustomField2" && string.IsNullOrEmpty(dataRecordModel.Card.CustomField2)) ||
                                (headerCaption == "Card.CustomField3" && string.IsNullOrEmpty(dataRecordModel.Card.CustomField3)))
                                break;
                            VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataRecordModel.Card.Id, CardType.Customer, CardDetailType.Edit);
                            break;
                        case "TaxID":
                            if (headerCaption == "TaxID" && string.IsNullOrEmpty(dataRecordModel.TaxID))
                                break;
                            VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataRecordModel.Card.Id, CardType.Customer, CardDetailType.Address);
                            break;
                    }

                    break;
                // The group header's first record supplies the customer card to open.
                case DrilldownType.GroupHeader when drillDownArgs is ReportGroupHeaderDrilldownEventArgs groupHeaderDrilldownArgs && groupHeaderDrilldownArgs.Sender is RFTextBlock rfTextBlock && rfTextBlock.IsDrillDownEnabled && GetDrilldownGroupHeader(drillDownArgs, out RFCustomerPaymentClosedInvoicesDataModel item):
                    VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(item.Card.Id, CardType.Customer, CardDetailType.Display);
                    break;
            }
        }

        /// <summary>
        /// Records without a card never drill down. The listed columns return false when their
        /// value is empty; every other column, including InvoiceNo, SaleAmount and unlisted ones,
        /// returns true.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (!(dataModel is RFCustomerPaymentClosedInvoicesDataModel rfRecord) || rfRecord.Card == null)
                return false;
            switch (columnName)
            {
                case "Memo":
                case "ReferenceForCard":
                case "Card.CustomList1":
                case "Card.CustomList2":
                case "Card.CustomList3":
                case "TaxID":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "SalePerson.CardName":
                    if ((columnName == "Memo" && string.IsNullOrEmpty(rfRecord.Memo)) ||
                        (columnName == "ReferenceForCard" && string.IsNullOrEmpty(rfRecord.ReferenceForCard)) ||
                        (columnName == "TaxID" && string.IsNullOrEmpty(rfRecord.TaxID)) ||
                        (columnName == "Card.CustomList1" && string.IsNullOrEmpty(rfRecord.Card.CustomList1)) ||
                        (columnName == "Card.CustomList2" && string.IsNullOrEmpty(rfRecord.Card.CustomList2)) ||
                        (columnName == "Card.CustomList3" && string.IsNullOrEmpty(rfRecord.Card.CustomList3)) ||
                        (columnName == "Card.CustomField1" && string.IsNullOrEmpty(rfRecord.Card.CustomField1)) ||
                        (columnName == "Card.CustomField2" && string.IsNullOrEmpty(rfRecord.Card.CustomField2)) ||
                        (columnName == "Card.CustomField3" && string.IsNullOrEmpty(rfRecord.Card.CustomField3)) ||
                        (columnName == "SalePerson.CardName" && (rfRecord.SalePerson == null || string.IsNullOrEmpty(rfRecord.SalePerson.CardName))))
                        return false;
                    break;
            }

            return true;
        }

        #endregion

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The grouping is rebuilt from the currency flag before the base handler runs.
            if (DataViewModel != null)
                SetReportGroup(DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency);
            base.OnViewDataContextChanged(e);
        }

        /// <summary>
        /// Groups are cleared and rebuilt on each call. The customer group is always first; with
        /// originating currency a currency group follows it and the customer footer is hidden, so
        /// totals appear once per currency instead of once per customer.
        /// </summary>
        private void SetReportGroup(bool showOriginatingCurrency)
        {
            Groups.Clear();
            var index = 0;
            Groups.Insert(index++, groupCustomer);
            groupCustomer.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
            if (showOriginatingCurrency)
                Groups.Insert(index++, groupCurrency);
        }

        protected override void UpdateBaseReportControlsLayout()
        {
            // The base layout runs first, then the date range and sub-heading are repositioned.
            base.UpdateBaseReportControlsLayout();
            UpdateSubHeader();
        }

        private void UpdateSubHeader()
        {
            // Without a date range field or a sub-heading nothing is moved.
            if (ReportDateRangeField == null) return;
            var subHeader = HeaderItems.OfType<RFTextBlock>().FirstOrDefault(a => a.RFControlId == SubHeaderId);
            if (subHeader == null) return;
            // On the first pass shiftedDateRangeMargin is null, which never equals a margin, so
            // the current margin is captured as the original.
            if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
            {
                originalDateRangeMargin = ReportDateRangeField.Margin;
            }
            // originalDateRangeMargin always has a value here, because the first pass through the
            // check above assigns it.
            var thickness = originalDateRangeMargin.Value;
            // The date range is pushed down 13 units to make room for the currency sub-heading,
            // and the sub-heading reuses the original margin raised by 5, so it sits above the
            // date range. Both offsets start from the margin read before it was changed. The
            // unshifted margin is kept while the field still has the margin set here, so repeated
            // layout passes do not shift it again.
            ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(thickness, 0, 13, 0, 0);
            shiftedDateRangeMargin = ReportDateRangeField.Margin;
            // The sub-heading text depends on the currency flag and the local currency format, and
            // is refreshed on every layout pass.
            subHeader.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(
                DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency, DataViewModel.LocalCurrencyFormat);
            subHeader.Margin = MultiCurrencyViewHelper.IncreaseBounding(thickness, 0, -5, 0, 0);
        }
        #endregion
    }
}
