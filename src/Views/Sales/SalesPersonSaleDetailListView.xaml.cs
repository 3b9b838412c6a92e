/*
 * Drives a WPF report grid of sale detail rows, grouped into nested groups, for the
 * sales-by-salesperson report. The constructor wires grid row loading and four footer calculators.
 * The row hook copies the filter's original-currency flag into each row model, and the amount
 * footers later read that flag from a group's first row to choose how to format the total. Cell
 * and group-header clicks reach OnReportDrilldown, which maps the clicked column name to a detail
 * window opened through RFDataViewModelFactory. IsCellDrilldownEnable applies matching per-column
 * emptiness rules to decide which cells can be drilled. SetBaseReportFields and
 * OnViewDataContextChanged fill the date range and custom column headers and set footer visibility
 * from the view model's properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for SalesPersonSaleDetailListView.xaml
    /// </summary>
    public partial class SalesPersonSaleDetailListView : ReportView
    {
        #region Properties

        /// <summary>
        /// Gets the data view model, more specifically data context.
        /// Overrides base class so that we can use properties from the derived class data model.
        /// </summary>
        protected new SalesPersonSaleDetailDataViewModel DataViewModel
        {
            // The 'as' cast yields null when the base view model is of another type;
            // SetBaseReportFields and OnViewDataContextChanged test for that before using it.
            get { return base.DataViewModel as SalesPersonSaleDetailDataViewModel; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Named elements such as ReportDataListView, the group objects and the footer objects
        /// exist only after InitializeComponent, so every later step in this constructor depends on
        /// running after it.
        /// </summary>
        public SalesPersonSaleDetailListView()
        {
            this.InitializeComponent();

            // The grid raises LoadingRow as it prepares each row for display, so each shown row
            // model gets the current currency flag before the footers read it.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // Localised headers replace the XAML header text only when a lookup returns non-empty
            // text.
            InitializeReportColumnHeaders();

            // In multi-currency mode the three group footers start collapsed;
            // OnViewDataContextChanged assigns the same three footers again from HideFooterTotal,
            // and its value wins once it runs.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                groupGrandTotal.GroupFooterVisiblity = Visibility.Collapsed;
                groupSubTotal.GroupFooterVisiblity = Visibility.Collapsed;
                groupSubTotalGroupBy.GroupFooterVisiblity = Visibility.Collapsed;
            }

            // Each footer object raises Calc per group, and the handler writes its text into
            // e.CalculationOutput; a handler that returns without writing leaves that output
            // unset.
            this.footerItemTotal.Calc += this.footerItemTotal_Calc;
            this.footerQtyTotal.Calc += this.footerQtyTotal_Calc;
            this.footerAmtTotal.Calc += this.footerAmtTotal_Calc;
            this.footerAmtSubTotal.Calc += this.footerAmtSubTotal_Calc;
            // The grand total footer shares the subtotal handler, whose recursive Sum adds rows
            // inside nested groups, so a grand total spanning several salesperson groups counts
            // every row below it.
            this.footerAmtGrandTotal.Calc += this.footerAmtSubTotal_Calc;
        }
        #endregion

        /// <summary>
        /// Marks each loaded row model with whether amounts should show in the original currency,
        /// as set by the report filter.
        /// </summary>
        void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFCustomerSaleDetailDataModel model = e.Row.Item as RFCustomerSaleDetailDataModel;
            // Items that are not sale detail rows are skipped, leaving nothing to mark.
            if (model == null)
                return;
            // footerAmtTotal_Calc and footerAmtSubTotal_Calc choose their formatting from this
            // flag on a group's first row, so the value set here decides how totals are shown.
            model.IsUsingOriginalCurrency = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        /// <summary>
        /// Sets six tax and freight column headers from localised text, one key per column.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            // set "include sales tax" or "tax" column header text
            string taxColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");

            // A null or empty lookup keeps whatever header the XAML set for the column.
            if (!string.IsNullOrEmpty(taxColumnHeader))
            {
                this.taxColumn.Header = taxColumnHeader;
            }

            string incTaxAmtColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_IncTaxAmount");
            if (!string.IsNullOrEmpty(incTaxAmtColumnHeader))
            {
                this.incTaxAmtColumn.Header = incTaxAmtColumnHeader;
            }

            string taxAmtColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
            if (!string.IsNullOrEmpty(taxAmtColumnHeader))
            {
                this.taxAmtColumn.Header = taxAmtColumnHeader;
            }

            string taxIdColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxIdColumnHeader))
            {
                this.taxIdColumn.Header = taxIdColumnHeader;
            }

            string freightTaxCodeColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxCode");
            if (!string.IsNullOrEmpty(freightTaxCodeColumnHeader))
            {
                this.freightTaxCodeColumn.Header = freightTaxCodeColumnHeader;
            }

            string freightTaxAmtColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(freightTaxAmtColumnHeader))
            {
                this.freightTaxAmtColumn.Header = freightTaxAmtColumnHeader;
            }
        }

        #region Footer Events

        /// <summary>
        /// Writes a "&lt;name&gt; Total:" label for groups of item-based rows; for example, a first
        /// row whose GroupBy.Name is "Consulting" gives "Consulting Total:".
        /// </summary>
        private void footerItemTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A missing or empty group gets no label.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // Only the first item is inspected; when it is a nested group instead of a row, the
            // cast gives null and no label is written.
            var sample = e.Group.Items[0] as RFCustomerSaleDetailDataModel;
            if (sample != null)
            {
                // Rows of any other type leave the output unset, so the label appears only for
                // TBItem and TBAdhoc groups.
                if (sample.Type == SaleReportType.TBItem || sample.Type == SaleReportType.TBAdhoc)
                {
                    e.CalculationOutput = string.Format("{0} Total:", sample.GroupBy.Name);
                }
            }
        }

        /// <summary>
        /// Shows the group's quantity total, but only when at least one row carries a unit count.
        /// </summary>
        private void footerQtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // A row with no unit count adds zero; for example, counts 2, null and 3.5 give 5.5.
            decimal totalQty = e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Sum(s => s.UnitCount ?? decimal.Zero);
            // Tells a group whose rows all lack a count apart from one whose counts sum to zero,
            // since both give totalQty 0.
            bool isUnitCountPopulated = e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Any(s => s.UnitCount.HasValue);

            // When no row has a count the output stays unset, so the footer shows no quantity.
            if (isUnitCountPopulated)
            {
                if (RFDataViewModelFactory.UseMultiCurrency)
                {
                    // The first item can be a nested group and not a row. In that case the first
                    // row of that subgroup is used. The fallback only goes down one level. The
                    // total is a unit count, so it is shown as a quantity in either currency mode.
                    RFCustomerSaleDetailDataModel model = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel ??
                                                           ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;
                    if (model != null)
                    {
                        e.CalculationOutput = QuantityConverter.Convert(totalQty, null);
                        return;
                    }
                }
                // The quantity converter receives null as its second argument on this path as well
                // as in the multi-currency branch above, so both paths produce the same text.
                e.CalculationOutput = QuantityConverter.Convert(totalQty, null);
            }
        }

        /// <summary>
        /// Totals LineAmount over the group's direct items only, then formats it by currency mode.
        /// </summary>
        private void footerAmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // Unlike Sum, this adds only the direct items and does not walk into nested groups.
            decimal totalAmt = e.Group.Items.Cast<RFCustomerSaleDetailDataModel>().Sum(s => s.LineAmount);
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Looks for a sample row to read the currency flag from, going down at most one
                // level when the first item is a nested group.
                RFCustomerSaleDetailDataModel model = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;
                if (model == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup)
                {
                    var group = (CollectionViewGroup)e.Group.Items.FirstOrDefault();
                    if (group != null)
                        model = group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;
                }
                // With no sample row found, control falls through to plain culture currency
                // formatting.
                if (model != null)
                {
                    // In original-currency mode the first row's currency formats the whole total;
                    // otherwise null is passed in place of a currency code.
                    e.CalculationOutput = model.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(((NewRFCustomerSaleSummaryDataModel)model).Currency, totalAmt) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalAmt);
                    return;
                }
            }
            // The "c" format uses the current culture, so 1234.5 shows as "$1,234.50" under en-US.
            e.CalculationOutput = totalAmt.ToString("c");
        }

        /// <summary>
        /// Serves both the subtotal and grand total footers and totals LineAmount through every
        /// level of nesting.
        /// </summary>
        private void footerAmtSubTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Sum returns zero for a null or empty group, so an empty group still gets a formatted
            // zero through the fallback below.
            decimal totalAmt = Sum(e.Group, "LineAmount");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Takes the first row, or the first row of the first nested group when the first
                // item is a group.
                RFCustomerSaleDetailDataModel model = e.Group.Items.FirstOrDefault() as RFCustomerSaleDetailDataModel ??
                                                       ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleDetailDataModel;
                if (model != null)
                {
                    // Same currency choice as footerAmtTotal_Calc, with Currency read straight
                    // from the sample row.
                    e.CalculationOutput = model.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, totalAmt) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalAmt);
                    return;
                }
            }
            e.CalculationOutput = totalAmt.ToString("c");
        }

        /// <summary>
        /// Adds one named amount field over a group, recursing into nested groups at any depth.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // Null or empty groups contribute zero, which also ends the recursion at empty leaves.
            if (group == null || group.Items.Count == 0)
                return decimal.Zero;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                // Nested groups add their own recursive totals; for example, subgroups holding
                // rows 10 and 20, and 5, give 35.
                if (item is CollectionViewGroup)
                {
                    total += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFCustomerSaleDetailDataModel)
                {
                    // Only "LineAmount", "LineTaxAmount" and "LineTotalAmount" add anything; any
                    // other field name leaves the total at zero.
                    if (fieldName == "LineAmount")
                        total += (item as RFCustomerSaleDetailDataModel).LineAmount;
                    else if (fieldName == "LineTaxAmount")
                        total += (item as RFCustomerSaleDetailDataModel).LineTaxAmount;
                    else if (fieldName == "LineTotalAmount")
                        total += (item as RFCustomerSaleDetailDataModel).LineTotalAmount;
                }
            }

            // Items that are neither a group nor a sale detail row have added nothing to the
            // total.
            return total;
        }
        #endregion
        
        #region drill row support

        /// <summary>
        /// Report drilldown handling
        /// </summary>
        /// <param name="drillDownArgs"></param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Two types of drilldown are supported: a single cell of a data row, or a group header
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // Filled by GetDrilldownCellDetails together with the clicked column's name.
                RFCustomerSaleDetailDataModel customerSaleDetailDataModel;
                string columnName = string.Empty;
                // Check if it is in drill-able cell context
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out customerSaleDetailDataModel))
                    return;

                // get record ID
                object dataRecordId = customerSaleDetailDataModel.RecordId;
                // These defaults reach the shared ShowUIWindow call only through the two switch
                // cases that break; every other case returns or opens its own window.
                UIViewType viewType = UIViewType.None;
                Type dataModelType = null;
                object[] viewOpenParams = null;

                // The column name selects the target: the sale itself, the customer card, a
                // transaction search, or the item, activity or account behind the line.
                switch (columnName)
                {
                    // Columns in this group all open the sale record, after the no-value checks
                    // below, which largely mirror the first group in IsCellDrilldownEnable.
                    case "EventId":
                    case "DateOccurred":
                    case "ItemOrAccount":
                    case "LineDescription":
                    case "UnitCount":
                    case "LineAmountString":
                    case "TaxCode":
                    case "Status":
                    case "ReferenceForCard":
                    case "Card.CardName":
                    case "CreditTerm":
                    case "AppliedAmountString":
                    case "BalanceDueString":
                    case "ShippingMethod":
                    case "Memo":
                    case "FreightString":
                    case "Comment":
                    case "Job.Identifier":
                    case "Job.SubJobOf":
                    case "Job.Name":
                    case "Job.Description":
                    case "Job.Contact":
                    case "Job.PercentCompleted":
                    case "Job.StartDate":
                    case "Job.EndDate":
                    case "Job.Manager":
                    case "Job.LinkedCustomerName":
                    case "Job.StatusText":
                    case "Job.Reimbursable":
                    case "DueDate":
                    case "DatePromised":
                    case "TotalAmountString":
                    case "ReferralSource":
                    case "ShipToAddress":
                    case "Category":
                    case "LineTaxAmountString":
                    case "LineTotalAmountString":
                    case "FreightTaxCode":
                    case "FreightTaxAmountString":
                    case "Location":
                    // no drilldown when the field has no value
                    if ((columnName == "UnitCount" && !customerSaleDetailDataModel.UnitCount.HasValue)
                        || (columnName == "ItemOrAccount" && string.IsNullOrEmpty(customerSaleDetailDataModel.ItemOrAccount))
                        || (columnName == "LineDescription" && string.IsNullOrEmpty(customerSaleDetailDataModel.LineDescription))
                        || (columnName == "TaxCode" && string.IsNullOrEmpty(customerSaleDetailDataModel.TaxCode))
                        || (columnName == "ReferenceForCard" && string.IsNullOrEmpty(customerSaleDetailDataModel.ReferenceForCard))
                        || (columnName == "ShippingMethod" && string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingMethod))
                        || (columnName == "Memo" && string.IsNullOrEmpty(customerSaleDetailDataModel.Memo))
                        || (columnName == "Comment" && string.IsNullOrEmpty(customerSaleDetailDataModel.Comment))
                        || (columnName == "Job.Identifier" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.Identifier)))
                        || (columnName == "Job.SubJobOf" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.SubJobOf)))
                        || (columnName == "Job.Name" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.Name)))
                        || (columnName == "Job.Description" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.Description)))
                        || (columnName == "Job.Contact" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.Contact)))
                        || (columnName == "Job.PercentCompleted" && customerSaleDetailDataModel.Job == null)
                        || (columnName == "Job.StartDate" && (customerSaleDetailDataModel.Job == null || !customerSaleDetailDataModel.Job.StartDate.HasValue))
                        || (columnName == "Job.EndDate" && (customerSaleDetailDataModel.Job == null || !customerSaleDetailDataModel.Job.EndDate.HasValue))
                        || (columnName == "Job.Manager" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.Manager)))
                        || (columnName == "Job.LinkedCustomerName" && (customerSaleDetailDataModel.Job == null || string.IsNullOrEmpty(customerSaleDetailDataModel.Job.LinkedCustomerName)))
                        || (columnName == "Job.StatusText" && customerSaleDetailDataModel.Job == null)
                        || (columnName == "Job.Reimbursable" && customerSaleDetailDataModel.Job == null)
                        || (columnName == "DueDate" && !customerSaleDetailDataModel.DueDate.HasValue)
                        || (columnName == "DatePromised" && !customerSaleDetailDataModel.DatePromised.HasValue)
                        || (columnName == "Category" && string.IsNullOrEmpty(customerSaleDetailDataModel.Category))
                        || (columnName == "ReferralSource" && string.IsNullOrEmpty(customerSaleDetailDataModel.ReferralSource))
                        || (columnName == "FreightTaxCode" && string.IsNullOrEmpty(customerSaleDetailDataModel.FreightTaxCode))
                        || (columnName == "FreightTaxAmountString" && !customerSaleDetailDataModel.FreightTaxAmount.HasValue)
                        || (columnName == "ShipToAddress" && string.IsNullOrEmpty(customerSaleDetailDataModel.ShipToAddress))
                        || (columnName == "Card.CardName" && string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CardName) || columnName == "Location" && string.IsNullOrEmpty(customerSaleDetailDataModel.Location)))
                        return;

                    // Historical sales open in their own view and pass the row's runtime type as
                    // the data model type.
                    if (customerSaleDetailDataModel.IsHistoricalSale)
                    {
                        viewType = UIViewType.HistoricalSaleView;
                        dataModelType = customerSaleDetailDataModel.GetType();
                    }
                    else
                    {
                        // Live sales pick an interface by status: Quote, Order and Sale map to
                        // ISaleEvent, ActiveOrder to ISaleOrder and ActiveQuote to ISaleQuote.
                        viewType = UIViewType.SalesView;
                        switch (customerSaleDetailDataModel.Status)
                        {
                            case SaleReportStatus.Quote:
                            case SaleReportStatus.Order:
                            case SaleReportStatus.Sale:
                                dataModelType = typeof(ISaleEvent);
                                break;
                            case SaleReportStatus.ActiveOrder:
                                dataModelType = typeof(ISaleOrder);
                                break;
                            case SaleReportStatus.ActiveQuote:
                                dataModelType = typeof(ISaleQuote);
                                break;
                        }
                    }
                    // Breaks out so the shared ShowUIWindow call below opens the chosen sale view.
                    break;

                // Card information columns
                case "Card.CardID":
                case "Card.Notes":
                    case "CreditLimitString":
                    case "VolumeDiscount":
                    case "TaxIdNumber":
                    case "Card.CustomListValue1":
                    case "Card.CustomListValue2":
                    case "Card.CustomListValue3":
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                    case "BillingAddress.Address":
                    case "BillingAddress.Phone1":
                    case "BillingAddress.ContactName":
                    case "ShippingAddress.Address":
                    case "ShippingAddress.Phone1":
                    case "ShippingAddress.Phone2":
                    case "ShippingAddress.Phone3":
                    case "ShippingAddress.Fax":
                    case "ShippingAddress.ContactName":
                    case "Address3.Address":
                    case "Address3.Phone1":
                    case "Address3.Phone2":
                    case "Address3.Phone3":
                    case "Address3.Fax":
                    case "Address3.ContactName":
                    case "Address4.Address":
                    case "Address4.Phone1":
                    case "Address4.Phone2":
                    case "Address4.Phone3":
                    case "Address4.Fax":
                    case "Address4.ContactName":
                    case "Address5.Address":
                    case "Address5.Phone1":
                    case "Address5.Phone2":
                    case "Address5.Phone3":
                    case "Address5.Fax":
                    case "Address5.ContactName":
                    // Every card column needs the row's card; without one the click does nothing.
                    if (customerSaleDetailDataModel.Card == null)
                        return;

                    // The card ID and any non-empty billing, shipping or extra address field open
                    // the customer card on its Profile page.
                    if ((columnName == "Card.CardID" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CardID))
                        || (columnName == "BillingAddress.Address" && customerSaleDetailDataModel.BillingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.BillingAddress.Address))
                        || (columnName == "BillingAddress.Phone1" && customerSaleDetailDataModel.BillingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.BillingAddress.Phone1))
                        || (columnName == "BillingAddress.ContactName" && customerSaleDetailDataModel.BillingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.BillingAddress.ContactName))
                        || (columnName == "ShippingAddress.Address" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.Address))
                        || (columnName == "ShippingAddress.Phone1" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.Phone1))
                        || (columnName == "ShippingAddress.Phone2" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.Phone2))
                        || (columnName == "ShippingAddress.Phone3" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.Phone3))
                        || (columnName == "ShippingAddress.Fax" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.Fax))
                        || (columnName == "ShippingAddress.ContactName" && customerSaleDetailDataModel.ShippingAddress != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.ShippingAddress.ContactName))
                        || (columnName == "Address3.Address" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.Address))
                        || (columnName == "Address3.Phone1" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.Phone1))
                        || (columnName == "Address3.Phone2" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.Phone2))
                        || (columnName == "Address3.Phone3" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.Phone3))
                        || (columnName == "Address3.Fax" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.Fax))
                        || (columnName == "Address3.ContactName" && customerSaleDetailDataModel.Address3 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address3.ContactName))
                        || (columnName == "Address4.Address" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.Address))
                        || (columnName == "Address4.Phone1" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.Phone1))
                        || (columnName == "Address4.Phone2" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.Phone2))
                        || (columnName == "Address4.Phone3" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.Phone3))
                        || (columnName == "Address4.Fax" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.Fax))
                        || (columnName == "Address4.ContactName" && customerSaleDetailDataModel.Address4 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address4.ContactName))
                        || (columnName == "Address5.Address" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.Address))
                        || (columnName == "Address5.Phone1" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.Phone1))
                        || (columnName == "Address5.Phone2" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.Phone2))
                        || (columnName == "Address5.Phone3" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.Phone3))
                        || (columnName == "Address5.Fax" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.Fax))
                        || (columnName == "Address5.ContactName" && customerSaleDetailDataModel.Address5 != null && !string.IsNullOrEmpty(customerSaleDetailDataModel.Address5.ContactName)))
                    {
                        // Uses the row's numeric CardId as the record key, not the CardID text
                        // shown in the column.
                        RFDataViewModelFactory.ShowCardDetailUIView(customerSaleDetailDataModel.CardId, CardType.Customer, CardDetailType.Profile);
                        return;
                    }
                    // Because && binds tighter than ||, TaxIdNumber needs a non-empty Card.CardID
                    // here, while CreditLimitString and VolumeDiscount always open the
                    // SellingDetails page.
                    if (columnName == "TaxIdNumber" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CardID) || columnName == "CreditLimitString" || columnName == "VolumeDiscount")
                    {
                        RFDataViewModelFactory.ShowCardDetailUIView(customerSaleDetailDataModel.CardId, CardType.Customer, CardDetailType.SellingDetails);
                        return;
                    }
                    // Notes and the custom list and custom field columns open the Notes page only
                    // when their value is non-empty.
                    if (columnName == "Card.Notes" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.Notes)
                        || columnName == "Card.CustomListValue1" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomListValue1)
                        || columnName == "Card.CustomListValue2" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomListValue2)
                        || columnName == "Card.CustomListValue3" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomListValue3)
                        || columnName == "Card.CustomField1" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomField1)
                        || columnName == "Card.CustomField2" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomField2)
                        || columnName == "Card.CustomField3" && !string.IsNullOrEmpty(customerSaleDetailDataModel.Card.CustomField3))
                    {
                        RFDataViewModelFactory.ShowCardDetailUIView(customerSaleDetailDataModel.CardId, CardType.Customer, CardDetailType.Notes);
                    }
                    // A card column that met none of the conditions above opens nothing.
                    return;

                // The discount column opens the transaction search filtered to this sale's record
                // ID, in historical view mode.
                case "DiscountAmountString":
                    viewType = UIViewType.FindTransactionsView;
                    dataModelType = customerSaleDetailDataModel.GetType();
                    // The record ID fills the InvoiceID filter, which is a nullable int.
                    FindTransactionsSearchFilter filter = new FindTransactionsSearchFilter {
                        InvoiceID = new int?(customerSaleDetailDataModel.RecordId)
                    };
                    // These parameters pass unchanged to ShowUIWindow as its open arguments.
                    viewOpenParams = new object[] { filter, FindTransactionsType.ViewHistoricalTransaction };
                    break;
                // Items and Accounts columns - they have the same drill down view
                case "ItemOrAccountName":
                case "ItemOrAccountDesc":
                    // Empty name or description cells are not drilled.
                    if ((columnName == "ItemOrAccountName" && string.IsNullOrEmpty(customerSaleDetailDataModel.ItemOrAccountName))
                        || (columnName == "ItemOrAccountDesc" && string.IsNullOrEmpty(customerSaleDetailDataModel.ItemOrAccountDesc)))
                        return;

                    // The row type picks the target: inventory item, ad hoc activity, or account
                    // for every other type.
                    switch (customerSaleDetailDataModel.Type)
                    {
                        // For Inventory Item Drilldown
                        case SaleReportType.TBItem:
                            // The name column opens the item's Detail page and the description
                            // column its Description page.
                            RFDataViewModelFactory.ShowInventoryItemDetailUIView(customerSaleDetailDataModel.Item.Id, columnName == "ItemOrAccountName" ? InventoryItemDetailType.Detail : InventoryItemDetailType.Description);
                            break;
                        // For Sales Activity Adhoc Item Drilldown
                        case SaleReportType.TBAdhoc:
                            // The activity's Id is read through its RFDataModel base and opened in
                            // view mode.
                            RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivityDetailsView, typeof(IActivity), ((RFDataModel)customerSaleDetailDataModel.Activity).Id, EditMode.View, null);
                            break;
                        default:
                            // Rows of any other type open the account, with the page chosen the
                            // same way as for items.
                            RFDataViewModelFactory.ShowAccountDetailUIView(customerSaleDetailDataModel.Account.Id, columnName == "ItemOrAccountName" ? AccountDetailType.Detail : AccountDetailType.Description);
                            break;
                    }
                    // Each of these branches has already opened its own window, so the shared call
                    // below is skipped.
                    return;

                // Unlisted columns have no drilldown.
                default:
                    return;
            }

            // Shared open for the sale-record and discount cases, always in read-only View mode.
            RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, dataRecordId, EditMode.View, viewOpenParams);
                return;
            }
            
            // check whether it's a group header drilldown
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader
                && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFCustomerSaleDetailDataModel model;
                // A false result means the header click is not a drill target; model is then not
                // used, because the || below short-circuits.
                bool isDrilldown = GetDrilldownGroupHeader(drillDownArgs, out model);

                // A SalePersonId of zero means the group has no salesperson card to open.
                if (!isDrilldown || model.SalePersonId == 0)
                    return;

                // Opens the salesperson's employee card on its Profile page.
                RFDataViewModelFactory.ShowCardDetailUIView(model.SalePersonId, CardType.Employee, CardDetailType.Profile);
                return;
            }
        }

        /// <summary>
        /// Overrides base view class method to use derived data model
        /// This is to check if drilldown is possible for given column, for given data model.
        /// </summary>
        /// <param name="columnName">Column name to check for</param>
        /// <param name="dataModel">Data model to check for</param>
        /// <returns></returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Anything other than a sale detail row, including null, cannot be drilled.
            var model = dataModel as RFCustomerSaleDetailDataModel;
            if (model == null)
                return false;

            // Returns true only for listed columns whose value is present, using the same column
            // groups as OnReportDrilldown.
            switch (columnName)
            {
                // Columns with no emptiness check below, such as EventId, Status, CreditTerm,
                // DiscountAmountString and the amount string columns, are always enabled;
                // Job.PercentCompleted, Job.StatusText and Job.Reimbursable need only a non-null
                // Job.
                case "EventId":
                case "DateOccurred":
                case "ItemOrAccount":
                case "LineDescription":
                case "UnitCount":
                case "LineAmountString":
                case "TaxCode":
                case "Status":
                case "ReferenceForCard":
                case "Card.CardName":
                case "CreditTerm":
                case "AppliedAmountString":
                case "BalanceDueString":
                case "ShippingMethod":
                case "Memo":
                case "FreightString":
                case "Comment":
                case "Job.Identifier":
                case "Job.SubJobOf":
                case "Job.Name":
                case "Job.Description":
                case "Job.Contact":
                case "Job.PercentCompleted":
                case "Job.StartDate":
                case "Job.EndDate":
                case "Job.Manager":
                case "Job.LinkedCustomerName":
                case "Job.StatusText":
                case "Job.Reimbursable":
                case "DueDate":
                case "DatePromised":
                case "DiscountAmountString":
                case "TotalAmountString":
                case "ReferralSource":
                case "ShipToAddress":
                case "Category":
                case "LineTaxAmountString":
                case "LineTotalAmountString":
                case "FreightTaxCode":
                case "FreightTaxAmountString":
                case "Location":
                    // drilldown is possible if, the field has value:
                    if ((columnName == "UnitCount" && !model.UnitCount.HasValue)                        
                        || (columnName == "ItemOrAccount" && string.IsNullOrEmpty(model.ItemOrAccount))
                        || (columnName == "LineDescription" && string.IsNullOrEmpty(model.LineDescription))
                        || (columnName == "TaxCode" && string.IsNullOrEmpty(model.TaxCode))
                        || (columnName == "ReferenceForCard" && string.IsNullOrEmpty(model.ReferenceForCard))
                        || (columnName == "ShippingMethod" && string.IsNullOrEmpty(model.ShippingMethod))
                        || (columnName == "Memo" && string.IsNullOrEmpty(model.Memo))
                        || (columnName == "Comment" && string.IsNullOrEmpty(model.Comment))
                        || (columnName == "Job.Identifier" && (model.Job == null || string.IsNullOrEmpty(model.Job.Identifier)))
                        || (columnName == "Job.SubJobOf" && (model.Job == null || string.IsNullOrEmpty(model.Job.SubJobOf)))
                        || (columnName == "Job.Name" && (model.Job == null || string.IsNullOrEmpty(model.Job.Name)))
                        || (columnName == "Job.Description" && (model.Job == null || string.IsNullOrEmpty(model.Job.Description)))
                        || (columnName == "Job.Contact" && (model.Job == null || string.IsNullOrEmpty(model.Job.Contact)))
                        || (columnName == "Job.PercentCompleted" && model.Job == null)
                        || (columnName == "Job.StartDate" && (model.Job == null || !model.Job.StartDate.HasValue))
                        || (columnName == "Job.EndDate" && (model.Job == null || !model.Job.EndDate.HasValue))
                        || (columnName == "Job.Manager" && (model.Job == null || string.IsNullOrEmpty(model.Job.Manager)))
                        || (columnName == "Job.LinkedCustomerName" && (model.Job == null || string.IsNullOrEmpty(model.Job.LinkedCustomerName)))
                        || (columnName == "Job.StatusText" && model.Job == null)
                        || (columnName == "Job.Reimbursable" && model.Job == null)
                        || (columnName == "DueDate" && !model.DueDate.HasValue)
                        || (columnName == "DatePromised" && !model.DatePromised.HasValue)
                        || (columnName == "Category" && string.IsNullOrEmpty(model.Category))
                        || (columnName == "ReferralSource" && string.IsNullOrEmpty(model.ReferralSource))
                        || (columnName == "ShippingMethod" && string.IsNullOrEmpty(model.ShippingMethod))
                        || (columnName == "FreightTaxCode" && string.IsNullOrEmpty(model.FreightTaxCode))
                        || (columnName == "FreightTaxAmountString" && !model.FreightTaxAmount.HasValue)
                        || (columnName == "ShipToAddress" && string.IsNullOrEmpty(model.ShipToAddress))
                        || (columnName == "Card.CardName" && string.IsNullOrEmpty(model.Card.CardName))
                        || (columnName == "Location" && string.IsNullOrEmpty(model.Location)))
                        return false;
                    else
                        return true;

                // Card information columns
                case "Card.CardID":
                case "Card.Notes":
                case "CreditLimitString":
                case "VolumeDiscount":
                case "TaxIdNumber":
                case "Card.CustomListValue1":
                case "Card.CustomListValue2":
                case "Card.CustomListValue3":
                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "BillingAddress.Address":
                case "BillingAddress.Phone1":
                case "BillingAddress.ContactName":
                case "ShippingAddress.Address":
                case "ShippingAddress.Phone1":
                case "ShippingAddress.Phone2":
                case "ShippingAddress.Phone3":
                case "ShippingAddress.Fax":
                case "ShippingAddress.ContactName":
                case "Address3.Address":
                case "Address3.Phone1":
                case "Address3.Phone2":
                case "Address3.Phone3":
                case "Address3.Fax":
                case "Address3.ContactName":
                case "Address4.Address":
                case "Address4.Phone1":
                case "Address4.Phone2":
                case "Address4.Phone3":
                case "Address4.Fax":
                case "Address4.ContactName":
                case "Address5.Address":
                case "Address5.Phone1":
                case "Address5.Phone2":
                case "Address5.Phone3":
                case "Address5.Fax":
                case "Address5.ContactName":
                    // Once the card exists, CreditLimitString and VolumeDiscount have no further
                    // check and always return true.
                    if (model.Card == null)
                        return false;

                    // drilldown is possible if, the field has value:
                    if ((columnName == "Card.CardID" && string.IsNullOrEmpty(model.Card.CardID))
                        || (columnName == "Card.Notes" && (model.Card == null || string.IsNullOrEmpty(model.Card.Notes)))                        
                        || (columnName == "TaxIdNumber" && string.IsNullOrEmpty(model.TaxIdNumber))
                        || (columnName == "Card.CustomListValue1" && string.IsNullOrEmpty(model.Card.CustomListValue1))
                        || (columnName == "Card.CustomListValue2" && string.IsNullOrEmpty(model.Card.CustomListValue2))
                        || (columnName == "Card.CustomListValue3" && string.IsNullOrEmpty(model.Card.CustomListValue3))
                        || (columnName == "Card.CustomField1" && string.IsNullOrEmpty(model.Card.CustomField1))
                        || (columnName == "Card.CustomField2" && string.IsNullOrEmpty(model.Card.CustomField2))
                        || (columnName == "Card.CustomField3" && string.IsNullOrEmpty(model.Card.CustomField3))
                        || (columnName == "BillingAddress.Address" && (model.BillingAddress == null || string.IsNullOrEmpty(model.BillingAddress.Address)))
                        || (columnName == "BillingAddress.Phone1" && (model.BillingAddress == null || string.IsNullOrEmpty(model.BillingAddress.Phone1)))
                        || (columnName == "BillingAddress.ContactName" && (model.BillingAddress == null || string.IsNullOrEmpty(model.BillingAddress.ContactName)))
                        || (columnName == "ShippingAddress.Address" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.Address)))
                        || (columnName == "ShippingAddress.Phone1" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.Phone1)))
                        || (columnName == "ShippingAddress.Phone2" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.Phone2)))
                        || (columnName == "ShippingAddress.Phone3" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.Phone3)))
                        || (columnName == "ShippingAddress.Fax" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.Fax)))
                        || (columnName == "ShippingAddress.ContactName" && (model.ShippingAddress == null || string.IsNullOrEmpty(model.ShippingAddress.ContactName)))
                        || (columnName == "Address3.Address" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.Address)))
                        || (columnName == "Address3.Phone1" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.Phone1)))
                        || (columnName == "Address3.Phone2" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.Phone2)))
                        || (columnName == "Address3.Phone3" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.Phone3)))
                        || (columnName == "Address3.Fax" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.Fax)))
                        || (columnName == "Address3.ContactName" && (model.Address3 == null || string.IsNullOrEmpty(model.Address3.ContactName)))
                        || (columnName == "Address4.Address" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.Address)))
                        || (columnName == "Address4.Phone1" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.Phone1)))
                        || (columnName == "Address4.Phone2" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.Phone2)))
                        || (columnName == "Address4.Phone3" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.Phone3)))
                        || (columnName == "Address4.Fax" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.Fax)))
                        || (columnName == "Address4.ContactName" && (model.Address4 == null || string.IsNullOrEmpty(model.Address4.ContactName)))
                        || (columnName == "Address5.Address" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.Address)))
                        || (columnName == "Address5.Phone1" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.Phone1)))
                        || (columnName == "Address5.Phone2" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.Phone2)))
                        || (columnName == "Address5.Phone3" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.Phone3)))
                        || (columnName == "Address5.Fax" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.Fax)))
                        || (columnName == "Address5.ContactName" && (model.Address5 == null || string.IsNullOrEmpty(model.Address5.ContactName))))
                        return false;
                    else
                        return true;

                // Items and Accounts columns - they have the same drill down view
                case "ItemOrAccountName":
                case "ItemOrAccountDesc":
                    // Enabled whenever the item or account name or description is non-empty,
                    // whatever the row type.
                    if ((columnName == "ItemOrAccountName" && string.IsNullOrEmpty(model.ItemOrAccountName))
                        || (columnName == "ItemOrAccountDesc" && string.IsNullOrEmpty(model.ItemOrAccountDesc)))
                        return false;
                    else
                        return true;

                // Column names not listed above are never drillable.
                default:
                    // by default, not enabled
                    return false;
            }
        }

        #endregion
        
        #region Set Report View Fields

        /// <summary>
        /// Set base report view fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // The view model can be null before a matching data context is set, so the date range
            // is skipped then.
            if (DataViewModel != null)
            {
                // The range is set only when both ends are present; one missing date leaves the
                // date field as it was.
                if (DataViewModel.StartDate != null && DataViewModel.EndDate != null)
                {
                    base.SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                }
            }

            // Get custom list label from session.
            CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(2, 0).ListName;
            // The three custom list columns take label indexes 0, 1 and 2 in order, all with the
            // same first argument.
            CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(2, 1).ListName;
            CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(2, 2).ListName;

            // Get custom field label from header
            CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 0);
            // The custom field columns follow the same index order as the custom list columns.
            CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 1);
            CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(2, 2);
        }

        /// <summary>
        /// Re-applies footer visibility whenever the data context changes, so a new view model's
        /// settings take effect.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first, ahead of the view model reads below.
            base.OnViewDataContextChanged(e);

            // Only properties of the salesperson sale detail type are applied; any other type
            // leaves footers as they are.
            var viewModel = this.DataViewModel != null ? this.DataViewModel.ReportDataViewProperties as SalesPersonSaleDetailDataViewProperties : null;
            if (viewModel != null)
            {
                // Grand Total
                ReportGroup grandTotalGroup = Groups.SingleOrDefault(g => g.PropertyName == "GrandTotal");
                // SingleOrDefault yields null when no group has that name and throws if two groups
                // share it.
                if (grandTotalGroup != null)
                {
                    // ShowGrandTotal toggles only the group named GrandTotal.
                    grandTotalGroup.GroupFooterVisiblity = viewModel.ShowGrandTotal ? Visibility.Visible : Visibility.Collapsed;
                }

                // For any group also touched by the ShowGrandTotal step, the assignments below run
                // later, so HideFooterTotal decides its footer.
                var hideFooterTotal = viewModel.HideFooterTotal;
                // These assignments also replace the multi-currency collapsing done in the
                // constructor.
                this.groupGrandTotal.GroupFooterVisiblity = hideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                this.groupSubTotal.GroupFooterVisiblity = hideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                this.groupSubTotalGroupBy.GroupFooterVisiblity = hideFooterTotal ? Visibility.Collapsed : Visibility.Visible;

                // Called only after every footer visibility above has been set.
                UpdateGroupStyles(false);
            }
        }
        #endregion
    }
}
