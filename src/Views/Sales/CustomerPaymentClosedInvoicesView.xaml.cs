/*
 * Code-behind for a report of closed customer invoices. The constructor attaches three
 * group-footer calculations to footer text controls: sales total, tax total and average days until
 * paid. SetBaseReportFields copies custom list and custom field labels into column headers and
 * sets the date-range field from the view model. OnReportDrilldown turns clicks on rows and group
 * headers into navigation to a business event or a customer card detail view.
 * IsCellDrilldownEnable decides beforehand which cells may be drilled. It uses the same
 * empty-value checks, and it returns true for any column it does not list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for CustomerPaymentClosedInvoicesView.xaml
    /// </summary>
    public partial class CustomerPaymentClosedInvoicesView
    {
        /// <summary>
        /// Hides the base property with a typed view. It yields null when the base view model is
        /// missing or is another type, which is why callers check it for null.
        /// </summary>
        protected new CustomerPaymentClosedInvoicesDataViewModel DataViewModel
        {
            get { return base.DataViewModel as CustomerPaymentClosedInvoicesDataViewModel; }
        }

        public CustomerPaymentClosedInvoicesView()
        {
            InitializeComponent();
            // The footer controls exist only after InitializeComponent, so the handlers are
            // attached afterwards.
            TotalSales.Calc += TotalSales_Calc;
            TotalTaxes.Calc += TotalTaxes_Calc;
            AverageDaysUntilPaid.Calc += AverageDaysUntilPaid_Calc;
        }

        protected override void SetBaseReportFields()
        {
            // With no view model of the expected type, the headers and date range keep whatever
            // they already had.
            if (DataViewModel == null)
                return;

            // Indexes 0, 1 and 2 select the three SalesInvoice custom list labels, one per column.
            // If the model is null, the headers keep their markup values.
            if (DataViewModel.CustomListDataModel != null)
            {
                this.colCustomList1.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.SalesInvoice, 0);
                this.colCustomList2.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.SalesInvoice, 1);
                this.colCustomList3.Header = DataViewModel.CustomListDataModel.GetLabel(CustomListType.SalesInvoice, 2);
            }

            if (DataViewModel.CustomFieldDataModel != null)
            {
                colCustomField1.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.SalesInvoice, 0);
                colCustomField2.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.SalesInvoice, 1);
                colCustomField3.Header = DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.SalesInvoice, 2);
            }

            // The range field is set only when both dates are present. A start date without an end
            // date leaves it untouched.
            if (DataViewModel.StartDate.HasValue)
            {
                if (DataViewModel.EndDate.HasValue)
                {
                    SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                }
            }
        }

        public void TotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Sums SaleAmount over every item in the group. Cast throws if the group holds an item
            // of another type.
            var total = e.Group.Items.Cast<RFCustomerPaymentClosedInvoicesDataModel>().Sum(a => a.SaleAmount);

            // In multi-currency mode, only the group's first item decides the currency and whether
            // the original currency is used for the whole total.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.Cast<RFCustomerPaymentClosedInvoicesDataModel>().FirstOrDefault();
                if (dataModel != null && dataModel.Currency != null)
                {
                    // With the original currency, the total is formatted through the item's
                    // currency. Otherwise a null currency is passed, and the factory's handling of
                    // null decides the output.
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency) null, total);
                    return;
                }
            }

			// Reached when multi-currency is off, the group is empty, or the first item has no
			// currency. "c" formats with the current culture, e.g. 1234.5 becomes "$1,234.50"
			// under en-US.
			e.CalculationOutput = total.ToString("c");
        }

        public void TotalTaxes_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Same flow as the sales total, applied to Tax instead of SaleAmount.
            var taxes = e.Group.Items.Cast<RFCustomerPaymentClosedInvoicesDataModel>().Sum(a => a.Tax);

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.Cast<RFCustomerPaymentClosedInvoicesDataModel>().FirstOrDefault();
                if (dataModel != null && dataModel.Currency != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, taxes)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency) null, taxes);
                    return;
                }
            }

			e.CalculationOutput = taxes.ToString("c");
        }

        private void AverageDaysUntilPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
				return;
			
			// The group's ItemCount becomes the divisor for the average.
			AverageDaysUntilPaidCalc(e, e.Group.ItemCount);
        }
		    
        /// <summary>
        /// This method is for calculation of the average every time all summary
        /// bands are refreshed
        /// </summary>
        /// <param name="args">Footer band args</param>
        /// <param name="itemCount">Group item count</param>
        public void AverageDaysUntilPaidCalc(GroupFooterTextCalcEventArgs args, int itemCount)
        {
            // A zero count returns early, which avoids a division by zero and leaves the footer
            // output unset.
            if (args.Group == null || itemCount == 0)
                return;

            // The cast to decimal makes the division fractional. For example, days of 10 and 15
            // with a count of 2 give 12.5.
            var total = (decimal)args.Group.Items.Cast<RFCustomerPaymentClosedInvoicesDataModel>().Sum(a => a.DaysUntilPaid);

            // AwayFromZero turns 12.5 into 13, where the default banker's rounding would give 12.
            // The divisor is the count passed in, not the number of items summed.
            args.CalculationOutput = Math.Round(total / itemCount, 0, MidpointRounding.AwayFromZero);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {

            // Both the drilldown type and the runtime class are checked before the cell details
            // are read.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCustomerPaymentClosedInvoicesDataModel dataModel;
                string columnName;
                // Supplies the clicked column's binding name and the row's model. A false result
                // means there is nothing to navigate to.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                    return;

                // Rows without a Card do nothing, even for invoice-level columns.
                if (dataModel.Card == null) 
                    return;

                switch (columnName)
                {
                    case "InvoiceNo":
                    case "DateOccurred":
                    case "ViewSaleAmount":
                    case "ViewTax":
                    case "DaysUntilPaid":
                    case "SalePerson.CardName":
                    case "Memo":
                    case "ReferenceForCard":
                        // && binds tighter than ||, so each column tests only its own value. An
                        // empty memo, reference or salesperson name cancels the navigation.
                        if (columnName == "Memo" && string.IsNullOrEmpty(dataModel.Memo)
                                || columnName == "ReferenceForCard" && string.IsNullOrEmpty(dataModel.ReferenceForCard)
                                || columnName == "SalePerson.CardName" && (dataModel.SalePerson == null || string.IsNullOrEmpty(dataModel.SalePerson.CardName)))
                            return;

                        // Every invoice-level column opens the same business event view, keyed by
                        // the row's Id.
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
                        break;
                    case "Card.CustomList1":
                    case "Card.CustomList2":
                    case "Card.CustomList3":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                        if ((columnName == "Card.CustomList1" && string.IsNullOrEmpty(dataModel.Card.CustomList1))
                            || (columnName == "Card.CustomList2" && string.IsNullOrEmpty(dataModel.Card.CustomList2))
                            || (columnName == "Card.CustomList3" && string.IsNullOrEmpty(dataModel.Card.CustomList3))
                            || (columnName == "Card.CustomField1" && string.IsNullOrEmpty(dataModel.Card.CustomField1))
                            || (columnName == "Card.CustomField2" && string.IsNullOrEmpty(dataModel.Card.CustomField2))
                            || (columnName == "Card.CustomField3" && string.IsNullOrEmpty(dataModel.Card.CustomField3)))
                            return;
                        // Any of the six custom list or field columns opens the customer card on
                        // its CustomDetails section.
                        RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.CustomDetails);

                        break;
                    // The columnName test inside this case is always true, so only the empty TaxID
                    // check matters.
                    case "TaxID":
                        if (columnName == "TaxID" && string.IsNullOrEmpty(dataModel.TaxID))
                            return;
                        // A non-empty TaxID opens the customer card on its Billing section.
                        RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.Billing);
                        break;
                    // Columns not listed above are ignored.
                    default:
                        break;
                }
                return;
            }

            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Only a header rendered by an RFTextBlock with drill-down enabled reacts. Any
                // other sender returns silently.
                var sender = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                if (sender == null || !sender.IsDrillDownEnabled)
                    return;

                RFCustomerPaymentClosedInvoicesDataModel dataModel;
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    return;

                // A group-header click opens the customer card on its Details section.
                RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Card.Id, CardType.Customer, CardDetailType.Details);
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rfDataModel = dataModel as RFCustomerPaymentClosedInvoicesDataModel;
            // Rows of another type, or rows without a Card, are never drillable, whatever the
            // column.
            if (rfDataModel == null || rfDataModel.Card == null)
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
                    // These are the same empty-value rules OnReportDrilldown applies, so a cell
                    // shown as drillable and the click handler agree for these columns.
                    if ((columnName == "Memo" && string.IsNullOrEmpty(rfDataModel.Memo))
                    || (columnName == "ReferenceForCard" && string.IsNullOrEmpty(rfDataModel.ReferenceForCard))
                    || (columnName == "TaxID" && string.IsNullOrEmpty(rfDataModel.TaxID))
                    || (columnName == "Card.CustomList1" && string.IsNullOrEmpty(rfDataModel.Card.CustomList1))
                    || (columnName == "Card.CustomList2" && string.IsNullOrEmpty(rfDataModel.Card.CustomList2))
                    || (columnName == "Card.CustomList3" && string.IsNullOrEmpty(rfDataModel.Card.CustomList3))
                    || (columnName == "Card.CustomField1" && string.IsNullOrEmpty(rfDataModel.Card.CustomField1))
                    || (columnName == "Card.CustomField2" && string.IsNullOrEmpty(rfDataModel.Card.CustomField2))
                    || (columnName == "Card.CustomField3" && string.IsNullOrEmpty(rfDataModel.Card.CustomField3))
                    || (columnName == "SalePerson.CardName" && (rfDataModel.SalePerson == null || string.IsNullOrEmpty(rfDataModel.SalePerson.CardName))))
                        return false;
                    
                    break;
            }
            
            // Columns not listed, such as InvoiceNo, DateOccurred or DaysUntilPaid, are always
            // reported as drillable.
            return true;
        }
    }
}
