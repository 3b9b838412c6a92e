/*
 * Builds a WPF supplier purchase summary report view that sets up its groups, group footers, a
 * currency sub-header and click-through drill-downs. When the data context changes, it rebuilds
 * the group list from the report's view properties. That list holds an optional grand total, the
 * supplier group, and a currency group when original currency is in use; footer visibility is then
 * switched to match. Footer cells get their text from Calc handlers that sum the models of the
 * group raising the event. Cell and group-header clicks go through OnReportDrilldown, which
 * applies the same column and blank-value rules as IsCellDrilldownEnable before opening a purchase
 * form, a discount search or the supplier card. After each base layout pass the sub-header text is
 * refreshed and the date range field's margin is adjusted.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using RFReport.Controls.Base.ExtensionMethods;
using FontWeights = System.Windows.FontWeights;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPurchaseSummaryListMultiPeroidView.xaml
    /// </summary>
    public partial class SupplierPurchaseSummaryListMultiPeroidView : ReportView
    {
        /// <summary>
        /// Id used to find the sub-header again among HeaderItems in UpdateSubHeader; it must match
        /// the RFControlId given to the text block in the constructor.
        /// </summary>
        private const string SubHeaderId = "TITLE_SUBHEADER";

        /// <summary>
        /// Margin of the date range field before this view shifted it; stays null until
        /// UpdateSubHeader first gets past its guards.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// Margin this view last assigned to the date range field, compared with the field's
        /// current margin to tell whether something else has reset it since.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        /// <summary>
        /// Hides the base property with a typed cast, which yields null for any other view model
        /// type; UpdateSubHeader, OnViewDataContextChanged and AddGroups dereference it directly,
        /// so they rely on the data view model being this type.
        /// </summary>
        protected new SupplierPurchaseSummaryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SupplierPurchaseSummaryDataViewModel; }
        }

        #region - Constructors -

        public SupplierPurchaseSummaryListMultiPeroidView()
        {
            this.InitializeComponent();

            // The sub-header is added with no text or margin; UpdateSubHeader fills both on each
            // layout pass. CanDelete is false so it stays in the header.
            this.HeaderItems.Add(new RFTextBlock
                                     {
                                         CanDelete = false,
                                         RFControlId = SubHeaderId,
                                         FontWeight = FontWeights.Bold
                                     });

            this.InitializeReportColumnHeaders();

            // Starting footer visibility from the global multi-currency flag; RefreshGroupFooter
            // overwrites this as soon as a data context arrives.
            this.groupGrandTotal.GroupFooterVisiblity = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency
                                                            ? Visibility.Collapsed
                                                            : Visibility.Visible;

            // The three sum handlers are shared by the supplier, currency and grand-total footers;
            // each sums over whichever group raised the event, so one handler serves every level.
            this.footerSaleAmount.Calc += footerSaleAmount_Calc;
            this.footerTaxAmount.Calc += footerTaxAmount_Calc;
            this.footerBalanceDue.Calc += footerBalanceDue_Calc;

            // for original currency
            this.originalCurrencyFooterSaleAmount.Calc += footerSaleAmount_Calc;
            this.originalCurrencyFooterTaxAmount.Calc += footerTaxAmount_Calc;
            this.originalCurrencyFooterBalanceDue.Calc += footerBalanceDue_Calc;

            // The currency group's label cell uses the handler that prints the supplier name and
            // currency code.
            this.currencyTotal.Calc += footerCurrencyLabel_Calc;

            // grand total
            this.footerGrandSaleAmount.Calc += footerSaleAmount_Calc;
            this.footerGrandTaxAmount.Calc += footerTaxAmount_Calc;
            this.footerGrandBalanceDue.Calc += footerBalanceDue_Calc;
        }

        /// <summary>
        /// Replaces the tax and tax ID column headers only when the localised lookup returns
        /// non-empty text; otherwise the headers set in XAML remain.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            //Get Custom Header Label for Tax;
            var tmpTaxLabel = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            if (!string.IsNullOrEmpty(tmpTaxLabel))
            {
                this.taxColumn.Header = tmpTaxLabel;
            }

            var taxId = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxId))
            {
                this.taxIdColumn.Header = taxId;
            }
        }

        #endregion - Constructors -

        /// <summary>
        /// The base layout runs first so the date range field is already positioned when the
        /// sub-header is placed relative to it.
        /// </summary>
        protected override void UpdateBaseReportControlsLayout()
        {
            base.UpdateBaseReportControlsLayout();
            UpdateSubHeader();                              
        }

        /// <summary>
        /// Does nothing when there is no date range field or no sub-header with SubHeaderId;
        /// SingleOrDefault throws if more than one text block carries that id.
        /// </summary>
        private void UpdateSubHeader()
        {
            if (this.ReportDateRangeField == null)
            {                 
                return;
            }

            var subHeader = this.HeaderItems.OfType<RFTextBlock>().SingleOrDefault(a => a.RFControlId == SubHeaderId);
            if (subHeader == null)
            {
                return;
            }

            // Both margins are derived from the original margin, read once. The date field grows
            // by 13 at the bottom, and the sub-header sits 5 higher than the date field's original
            // bottom, so it fits into the gap that was made. The unshifted margin is kept while
            // the field still has the margin set here, so repeated layout passes do not shift it
            // again.
            if (this.ReportDateRangeField.Margin != this.shiftedDateRangeMargin)
            {
                // On the first pass shiftedDateRangeMargin is null and so differs from the field's
                // margin, which means the starting margin is always captured and the Value read
                // below has a value.
                this.originalDateRangeMargin = this.ReportDateRangeField.Margin;
            }
            var borderMargin = this.originalDateRangeMargin.Value;
            this.ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(borderMargin, bottomDelta: 13);
            this.shiftedDateRangeMargin = this.ReportDateRangeField.Margin;
            // The text depends on whether original currency is in use and on the local currency
            // format, both read from the data view model.
            subHeader.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency, this.DataViewModel.LocalCurrencyFormat);
            subHeader.Margin = MultiCurrencyViewHelper.IncreaseBounding(borderMargin, bottomDelta: -5);
        }

        #region Group Footer Calculations

        /// <summary>
        /// Labels a group footer from the first model in the group as name, code and "total:", e.g.
        /// card name "Supplier A" and code "AUD" give "Supplier A AUD total:". For a null or empty
        /// group the output is left unset. A first model whose Supplier is null would throw here.
        /// </summary>
        private void footerCurrencyLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var firstDataModel = e.Group.FirstDataModel<RFSupplierPurchasesSummaryDataModel>();
            var currencyCode = firstDataModel.CurrencyCode;
            var currencyLabel = firstDataModel.Supplier.CardName;

            e.CalculationOutput = string.Format("{0} {1} total:", currencyLabel, currencyCode);
        }

        /// <summary>
        /// Sums BalanceDue over the group's models and formats with "n2", e.g. 1200.5 and 300 give
        /// "1,500.50" under a culture that uses comma group separators; null or empty groups leave
        /// the output unset.
        /// </summary>
        private void footerBalanceDue_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            var sum = e.Group.Sum<RFSupplierPurchasesSummaryDataModel>(x => x.BalanceDue);
            e.CalculationOutput = sum.ToString("n2");
        }

        /// <summary>
        /// Same pattern as the balance footer, summing TaxAmount.
        /// </summary>
        private void footerTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            var sum = e.Group.Sum<RFSupplierPurchasesSummaryDataModel>(x => x.TaxAmount);
            e.CalculationOutput = sum.ToString("n2");
        }

        /// <summary>
        /// Same pattern, but sums PurchaseAmount for the amount columns.
        /// </summary>
        private void footerSaleAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            var sum = e.Group.Sum<RFSupplierPurchasesSummaryDataModel>(x => x.PurchaseAmount);
            e.CalculationOutput = sum.ToString("n2");
        }
        #endregion

        /// Handles Click Event within Report
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // A branch runs only when both the drill-down type and the runtime type of the
            // arguments match; any other click is ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPurchasesSummaryDataModel selectedDataModel;
                var columnName = string.Empty;
                // The helper supplies the clicked column name and the typed row model; when it
                // returns false nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out selectedDataModel))
                {
                    return;
                }

                // The boxed record id is what ShowUIWindow opens. The switch below fills the view
                // type, form type and parameters. A column matching no case still reaches
                // ShowUIWindow, with the Default view, a null form type and no parameters.
                var recordId = (object) selectedDataModel.RecordId;
                Type formType = null;
                var uiViewType = UIViewType.Default;
                object[] paramList = null;
                switch (columnName)
                {
                    case "EventId":
                    case "DueDate":
                    case "DateOccurred":
                    case "CurrencyCode":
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

                        // Mirrors the blank-value checks in IsCellDrilldownEnable, so a click on
                        // an empty optional cell opens nothing.
                        if ((columnName == "DueDate" && !selectedDataModel.DueDate.HasValue) ||
                            (columnName == "DatePromised" && !selectedDataModel.DatePromised.HasValue) ||
                            (columnName == "SupplierInvNo" && string.IsNullOrEmpty(selectedDataModel.SupplierInvNo)) ||
                            (columnName == "TaxIdNumber" && string.IsNullOrEmpty(selectedDataModel.TaxIdNumber)) ||
                            (columnName == "Term" && !selectedDataModel.TermId.HasValue)||
                            (columnName == "ShipToAddress" && string.IsNullOrEmpty(selectedDataModel.ShipToAddress)) ||
                            (columnName == "Memo" && string.IsNullOrEmpty(selectedDataModel.Memo)))
                        {
                            return;
                        }

                        // Time billing rows open the service bill view with the model's runtime
                        // type as form type and no extra parameters.
                        if (selectedDataModel.Type == PurchaseReportType.StandardTimeBilling)
                        {
                            uiViewType = UIViewType.ServiceBill;
                            formType = selectedDataModel.GetType();
                        }
                        else
                        {
                            uiViewType = UIViewType.EnterPurchases;
                            var formSelection = EnterPurchasesFormType.BuyingDetails;

                            // The status picks the purchase form layout and entity interface:
                            // open, closed and completed go to buying details, ordered to
                            // ordering, quoted to quoting. Any other status keeps BuyingDetails
                            // with formType still null.
                            switch (selectedDataModel.Status)
                            {
                                case PurchaseReportStatus.Open:
                                case PurchaseReportStatus.Closed:
                                case PurchaseReportStatus.Completed:
                                    formSelection = EnterPurchasesFormType.BuyingDetails;
                                    formType = typeof (VALNEVIK.Huxley.API.Entities.IPurchaseEvent);
                                    break;
                                case PurchaseReportStatus.Ordered:
                                    formSelection = EnterPurchasesFormType.Ordering;
                                    formType = typeof (VALNEVIK.Huxley.API.Entities.IPurchaseOrder);
                                    break;
                                case PurchaseReportStatus.Quoted:
                                    formSelection = EnterPurchasesFormType.Quoting;
                                    formType = typeof (VALNEVIK.Huxley.API.Entities.IPurchaseQuote);
                                    break;
                            }

                            paramList = new object[] {formSelection};
                        }
                        break;
                    // The discount column opens a transaction search filtered to this bill's
                    // record id and set to list discounts, rather than the purchase form; it has
                    // no blank-value check.
                    case "DiscountAmountString":
                        uiViewType = UIViewType.FindTransactions;
                        formType = selectedDataModel.GetType();                        

                        var transactionsfilter = new FindTransactionsSearchFilter
                        {
                            BillID = selectedDataModel.RecordId
                        };
                        paramList = new object[]
                        {
                            transactionsfilter,
                            FindTransactionsType.Discounts
                        };
                        break;
                    case "Supplier.CardID":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":

                        // Supplier columns need a supplier id, and blank custom list or custom
                        // field values are treated as not clickable.
                        if (!selectedDataModel.SupplierId.HasValue)
                        {
                            return;
                        }

                        if ((columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue1)) ||
                            (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue2)) ||
                            (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue3)) ||
                            (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField1)) ||
                            (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField2)) ||
                            (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField3)))    
                        {
                            return;
                        }

                        // CardID opens the supplier card's general page, while custom lists and
                        // fields open its category page; the early return keeps ShowUIWindow from
                        // also running.
                        RFDataViewModelFactory.ShowCardDetailUIView(selectedDataModel.SupplierId.Value,
                                                                    CardType.Supplier,
                                                                    columnName == "Supplier.CardID" ? CardDetailType.General : CardDetailType.Category);

                        return;
                }

                // Reached by the purchase columns, the discount column and any column no case
                // matched.
                RFDataViewModelFactory.ShowUIWindow(uiViewType, formType, recordId, EditMode.View, paramList);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // A group-header click opens the supplier card's general page, but only when the
                // header resolves to a model that has a supplier id.
                RFSupplierPurchasesSummaryDataModel selectedDataModel;
                if (!GetDrilldownGroupHeader(drillDownArgs, out selectedDataModel) ||
                    !selectedDataModel.SupplierId.HasValue)
                {
                    return;
                }

                RFDataViewModelFactory.ShowCardDetailUIView(selectedDataModel.SupplierId.Value, CardType.Supplier,
                                                            CardDetailType.General);
            }
        }

        /// Handles the Cell Drilldown Enable 
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Decides whether a cell is shown as clickable. The column list and blank-value rules
            // must stay in step with OnReportDrilldown so enabled cells always lead somewhere.
            // Another model type, or a column not listed, gives false.
            var selectedDataModel = dataModel as RFSupplierPurchasesSummaryDataModel;
            if (selectedDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "EventId":
                case "DueDate":
                case "DateOccurred":
                case "CurrencyCode":
                case "DatePromised":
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

                    if ((columnName == "DueDate" && !selectedDataModel.DueDate.HasValue) ||
                        (columnName == "DatePromised" && !selectedDataModel.DatePromised.HasValue) ||
                        (columnName == "SupplierInvNo" && string.IsNullOrEmpty(selectedDataModel.SupplierInvNo)) ||
                        (columnName == "TaxIdNumber" && string.IsNullOrEmpty(selectedDataModel.TaxIdNumber)) ||
                        (columnName == "Term" && !selectedDataModel.TermId.HasValue) ||
                        (columnName == "ShipToAddress" && string.IsNullOrEmpty(selectedDataModel.ShipToAddress)) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(selectedDataModel.Memo)))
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

                    if (!selectedDataModel.SupplierId.HasValue)
                    {
                        return false;
                    }

                    if ((columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue1)) ||
                        (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue2)) ||
                        (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomListValue3)) ||
                        (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField1)) ||
                        (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField2)) ||
                        (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(selectedDataModel.Supplier.CustomField3)))
                    {
                        return false;
                    }
                    return true;
            }
            return false;
        }

        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                #region - Dates -

                // The date range is set only when both start and end dates have values; a missing
                // either leaves the field as it was.
                if (this.DataViewModel.StartDate != null)
                {
                    if (this.DataViewModel.EndDate != null)
                    {
                        this.SetReportDateRangeField((DateTime) this.DataViewModel.StartDate,
                                                     (DateTime) this.DataViewModel.EndDate);
                    }
                }

                #endregion - Dates -
            }

            // Custom list headers come from the card custom labels at indices 0 to 2, and custom
            // field headers from the matching field labels.
            this.CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(FileType.Cards, 0).ListName;
            this.CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(FileType.Cards, 1).ListName;
            this.CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(FileType.Cards, 2).ListName;

            this.CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(FileType.Cards, 0);
            this.CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(FileType.Cards, 1);
            this.CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(FileType.Cards, 2);
        }

        /// <summary>
        /// Groups are rebuilt before the base handling so it works on the new group list; footer
        /// visibility and group styles are applied after it.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            var isOriginalCurrency = this.DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            AddGroups();

            base.OnViewDataContextChanged(e);
            RefreshGroupFooter(isOriginalCurrency);

            base.UpdateGroupStyles(false);
        }

        /// <summary>
        /// Rebuilds groups only when the view properties are
        /// SupplierPurchaseDetailDataViewProperties; otherwise the existing list is left untouched.
        /// The order is grand total first (if shown), then supplier, then currency (if original
        /// currency). With both optional groups the indices are 0, 1, 2; without the grand total
        /// the supplier group is 0 and the currency group 1.
        /// </summary>
        private void AddGroups()
        {
            var isOriginalCurrency = DataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
            var reportViewProps = this.DataViewModel.ReportDataViewProperties as SupplierPurchaseDetailDataViewProperties;
            if (reportViewProps != null)
            {
                var groupCount = 0;
                this.Groups.Clear();

                if (reportViewProps.ShowGrandTotal)
                {
                    AppendGroups(groupCount++, reportViewProps.ShowGrandTotal, this.groupGrandTotal);
                }

                AppendGroups(groupCount++, true, this.groupSupplier);

                if (isOriginalCurrency)
                {
                    AppendGroups(groupCount++, isOriginalCurrency, this.groupCurrency);
                }
            }
        }

        /// <summary>
        /// Inserts at the given index only when visible; callers advance the index only for groups
        /// they actually add, so the indices stay contiguous.
        /// </summary>
        private void AppendGroups(int indx, bool isVisible, ReportGroup group)
        {
            if (isVisible)
            {
                this.Groups.Insert(indx, group);
            }
        }

        /// <summary>
        /// In original currency only the per-currency footers show, since sums across currencies
        /// would mix amounts; otherwise the supplier and grand-total footers show and the currency
        /// footer is hidden.
        /// </summary>
        private void RefreshGroupFooter(bool showOriginatingCurrency)
        {
            groupSupplier.GroupFooterVisiblity = groupGrandTotal.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
            groupCurrency.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Visible : Visibility.Collapsed;
        }        
    }
}
