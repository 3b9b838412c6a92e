/*
 * Builds a supplier purchase detail report view on top of ReportView. It sets localised column
 * headers, adds a bold subheader above the date range, fills group footers with summed quantities
 * and amounts, and opens related windows when a report cell or group header is clicked. When the
 * data context changes, the group list is rebuilt (optional grand total, supplier, optional
 * group-by, then a currency group when original currency is in use), and footer visibility is
 * switched to match. The footer handlers share one recursive Sum over nested CollectionViewGroup
 * items. IsCellDrilldownEnable and OnReportDrilldown apply the same per-column emptiness rules, so
 * cells that cannot drill down stay inert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class SupplierPurchaseDetailListMultiPeroidView : ReportView
    {
        /// <summary>
        /// Control id of the subheader text block added in the constructor. UpdateSubHeader finds
        /// that block again by this id, so both uses must match, and only one header text block may
        /// carry it because the lookup uses SingleOrDefault.
        /// </summary>
        private const string SubHeaderId = "TITLE_SUBHEADER";

        /// <summary>
        /// The date range field's margin as it was before this view shifted it. It is captured on
        /// the first layout pass and reused, so each later pass shifts from the same starting
        /// point.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// The margin UpdateSubHeader last assigned to the date range field. While the field still
        /// has this value, the captured original is kept. It is null until the first pass, so the
        /// first comparison is always unequal.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        /// <summary>
        /// The base view model cast to the purchase-detail type. The as-cast yields null when the
        /// base holds another type, and SetBaseReportFields checks for that case before using it.
        /// </summary>
        protected SupplierPurchaseDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SupplierPurchaseDetailDataViewModel; }
        }

        /// <summary>
        /// returns FilterPropertyProvider.IsUsingOriginalCurrency
        /// </summary>
        private bool IsUsingOriginalCurrency
        {
            // The filter provider is cast directly, so it must implement
            // ISupplierPurchaseFilterProperties whenever this property is read: from footer text,
            // the subheader and data-context changes.
            get { return ((ISupplierPurchaseFilterProperties)DataViewModel.FilterPropertyProvider).IsUsingOriginalCurrency; }
        }

        #region -   Construction   -

        /// <summary>
        /// Wires every footer's Calc event once, for the life of the view; the handlers are never
        /// detached here.
        /// </summary>
        public SupplierPurchaseDetailListMultiPeroidView()
        {
            // Must run first, because the header collection, the columns and the footer controls
            // used below all come from the XAML it loads.
            InitializeComponent();

            // Add SubHeader placement and subheader summary
            this.HeaderItems.Add(new RFTextBlock {CanDelete = false, RFControlId = SubHeaderId, FontWeight = FontWeight.FromOpenTypeWeight(700)});
            // Column headers are set once here; custom list and custom field headers are set later
            // in SetBaseReportFields, once a view model exists.
            this.InitializeReportColumnHeaders();
            // The grand total footer is shown only when multi-currency is off.
            // OnViewDataContextChanged later resets this value from the original-currency filter
            // through RefreshGroupFooter, so it holds only until the first data context arrives.
            this.groupGrandTotal.GroupFooterVisiblity = !DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            // Each footer receives its group in the event args, and that group decides what is
            // summed. This lets one handler be shared by several footer controls at different
            // grouping levels.
            this.footerQtyTotal.Calc += footerQtyTotal_Calc;
            // The amount, tax and amount-with-tax footers each get their matching handler. The
            // same three handlers repeat for the subtotal and grand total footers below.
            this.footerAmtTotal.Calc += this.GetTotalOfAmount;
            this.footerCardTotal.Calc += this.footerCardTotal_Calc;
            this.footerTaxTotal.Calc += this.GetTotalOfTaxAmount;
            this.footerAmtTaxTotal.Calc += this.GetTotalOfPurchaseAmount;
            this.footerAmtSubTotal.Calc += this.GetTotalOfAmount;
            this.footerTaxSubTotal.Calc += this.GetTotalOfTaxAmount;
            this.footerAmtTaxSubTotal.Calc += this.GetTotalOfPurchaseAmount;
            this.footerAmtGrandTotal.Calc += this.GetTotalOfAmount;
            this.footerTaxGrandTotal.Calc += this.GetTotalOfTaxAmount;
            this.footerAmtTaxGrandTotal.Calc += this.GetTotalOfPurchaseAmount;

            //Original Currency footers
            this.OriginalCurrencyFooterCardTotal.Calc += this.footerCardTotal_Calc;
            // These original-currency footers reuse the same handlers. In multi-currency mode,
            // each handler formats its sum with the first line's currency when that line reports
            // original currency.
            this.OriginalCurrencyFooterAmtSubTotal.Calc += this.GetTotalOfAmount;
            this.OriginalCurrencyFooterTaxSubTotal.Calc += this.GetTotalOfTaxAmount;
            this.OriginalCurrencyFooterAmtTaxSubTotal.Calc += this.GetTotalOfPurchaseAmount;
        }
        
        /// <summary>
        /// Overrides column headers with localised text from the resource keys below. When a lookup
        /// returns null or empty, the header keeps whatever the XAML set, so a missing key never
        /// blanks a column.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            // Each of the seven columns follows the same look-up-then-assign pattern; a further
            // column needs one more pair in the same form.
            string taxLabel = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            if (!string.IsNullOrEmpty(taxLabel))
            {
                this.taxColumn.Header = taxLabel;
            }
            string taxAmtLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
            if (!string.IsNullOrEmpty(taxAmtLabel))
            {
                this.taxAmtColumn.Header = taxAmtLabel;
            }

            string amtTaxLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Amount_Tax");
            if (!string.IsNullOrEmpty(amtTaxLabel))
            {
                this.amtTaxColumn.Header = amtTaxLabel;
            }

            string taxIdLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxIdLabel))
            {
                this.taxIdColumn.Header = taxIdLabel;
            }

            string freightTaxCodeLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxCode");
            if (!string.IsNullOrEmpty(freightTaxCodeLabel))
            {
                this.freightTaxCodeColumn.Header = freightTaxCodeLabel;
            }

            string freightTaxAmtLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(freightTaxAmtLabel))
            {
                this.freightTaxAmtColumn.Header = freightTaxAmtLabel;
            }

            string incFreightTaxAmtLabel = RFLocalisationUtil.GetRFLocalisedText("Report_SupplierPurchase_Inc_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(incFreightTaxAmtLabel))
            {
                incFreightTaxAmtColumn.Header = incFreightTaxAmtLabel;
            }
        }
        #endregion

        #region -   View Layout and Filters   -
        
        /// <summary>
        /// Runs UpdateSubHeader after the base layout work on every pass. UpdateSubHeader keeps its
        /// own margin state, so being called repeatedly does not keep pushing the field down.
        /// </summary>
        protected override void UpdateBaseReportControlsLayout()
        {
            base.UpdateBaseReportControlsLayout();
            this.UpdateSubHeader();
        }

        /// <summary>
        /// Update the headers and subheaders for this report
        /// </summary>
        private void UpdateSubHeader()
        {
            // With no date range field or no subheader, nothing is moved or written, and the
            // stored margins stay untouched.
            if (this.ReportDateRangeField == null)
            {
                return;
            }

            // Finds the subheader text block created in the constructor. SingleOrDefault throws if
            // more than one header text block shares the id, and returns null if none does.
            var subHeader = this.HeaderItems.OfType<RFTextBlock>().SingleOrDefault(a => a.RFControlId == SubHeaderId);
            if (subHeader == null)
            {
                return;
            }

            // Both new margins are derived from the field's margin as read here. The field moves
            // down by 13 on top, and the subheader sits 5 above that original top so it appears
            // between the title and the date range. The unshifted margin is kept while the field
            // still has the margin set here, so repeated layout passes do not shift it again.
            if (this.ReportDateRangeField.Margin != this.shiftedDateRangeMargin)
            {
                // Example: on the first pass the field's top margin is 20. shiftedDateRangeMargin
                // is null, so 20 is captured here, the field becomes 33, and 33 is stored as the
                // shifted margin. On the next pass the field still reads 33, so this line is
                // skipped and the shift is computed from 20 again, giving 33 rather than 46.
                this.originalDateRangeMargin = this.ReportDateRangeField.Margin;
            }
            // originalDateRangeMargin always has a value here. On the first pass the shifted
            // margin is null, the comparison is true, and the assignment above runs.
            var sourceMargin = this.originalDateRangeMargin.Value;
            this.ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(sourceMargin, 0, 13, 0, 0);
            // Stores the exact margin just assigned, so the next pass can tell whether something
            // else has changed the field's margin since. If it has, that new margin is taken as
            // the original.
            this.shiftedDateRangeMargin = this.ReportDateRangeField.Margin;
            // The text depends on whether original currency is in use and on the local currency
            // format. It is recomputed on every pass rather than set once.
            subHeader.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(((ISupplierPurchaseFilterProperties)this.DataViewModel.FilterPropertyProvider).IsUsingOriginalCurrency, this.DataViewModel.LocalCurrencyFormat);
            // The subheader uses the unshifted margin, not the field's new one. With an original
            // top of 20, the subheader gets 15 while the field moves to 33.
            subHeader.Margin = MultiCurrencyViewHelper.IncreaseBounding(sourceMargin, 0, -5, 0, 0);
        }

        #endregion

        #region -   Group Footer 計算処理   -

        /// <summary>
        /// Writes a quantity total only for groups whose Name is an
        /// RFSupplierPurchasesGroupDataModel. Null groups, empty groups and other group kinds leave
        /// the output unset.
        /// </summary>
        private void footerQtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (!(e.Group.Name is RFSupplierPurchasesGroupDataModel))
            {
                return;
            }
            // The cast expects every item in such a group to be a detail line, not a nested group.
            // Cast is deferred, so Any and Sum below each walk the items.
            var purchasesDetail = e.Group.Items.Cast<RFSupplierPurchasesDetailDataModel>();

            // Output is written only if at least one line has a unit count. If every count is
            // null, the footer stays empty rather than showing 0.
            if (purchasesDetail.Any(s => s.Line.UnitCount.HasValue))
            {
                // Example: counts of 2, null and 3 give 5, with the null taken as 0.
                var totalQty = purchasesDetail.Sum(s => s.Line.UnitCount.GetValueOrDefault()); //there is a least 1 lines which has UnitCount.
                // The summed quantity is formatted by QuantityConverter with no converter
                // parameter.
                e.CalculationOutput = QuantityConverter.Convert(totalQty, null);
            }
        }

        // 仕入先ごとのフッター
        private void footerCardTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Null or empty groups produce no text. Otherwise the label comes from the group's
            // first detail model, and nothing is written if there is none.
            if (e.Group == null || e.Group.Items.Count == 0) return;

            var dataModel = e.Group.FirstDataModel<RFSupplierPurchasesDetailDataModel>();
            if (dataModel != null)
            {
                // The currency code is added only when the report shows original currency.
                // Otherwise it is empty, which leaves two spaces between the card name and
                // "Total:".
                var currencyCode = this.IsUsingOriginalCurrency ? dataModel.CurrencyCode : "";

                // Example: a card named N with currency code EUR gives "N EUR Total:"; without
                // original currency it gives "N  Total:".
                e.CalculationOutput = string.Format("{0} {1} Total:",   dataModel.Supplier.CardName, currencyCode);
            }
        }

        // Amount 合計処理の計算
        private void GetTotalOfAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Sums Line.Amount over every detail line in the group, including lines inside nested
            // subgroups. Subtotal and grand total footers therefore get the full sum of all lines
            // beneath them.
            var totalAmount = this.Sum(e.Group, "Amount");
            // In multi-currency mode, the factory formats the sum instead of "n2", using the
            // currency taken from the first detail line found.
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // Looks for a detail line at up to three levels: the group's first item, else the
                // first item of its first subgroup, else one level deeper. The explicit casts
                // expect any non-detail item at these positions to be a CollectionViewGroup.
                var firstDataModel = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                                     ?? (((CollectionViewGroup) e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel
                                         ?? ((CollectionViewGroup) ((CollectionViewGroup) e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel);
                // If no detail line is reached within three levels, control falls through to the
                // plain "n2" format below.
                if (firstDataModel != null)
                {
                    // Only the first line's IsUsingOriginalCurrency flag and Currency are used for
                    // the whole group's total. When the flag is off, the factory is given a null
                    // currency.
                    e.CalculationOutput = firstDataModel.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(firstDataModel.Currency, totalAmount)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalAmount);
                    return;
                }
            }

            // Single-currency output. For example, a sum of 1234.5 gives "1,234.50" under an
            // English culture; "n2" always shows two decimals with the current culture's group
            // separators.
            e.CalculationOutput = totalAmount.ToString("n2");
        }

        // TaxAmount 合計処理の計算
        private void GetTotalOfTaxAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Works like GetTotalOfAmount but sums Line.TaxAmount; the first-line lookup and
            // formatting rules are identical.
            var taxAmount = this.Sum(e.Group, "TaxAmount");

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // Same three-level search for a detail line as in GetTotalOfAmount, with the same
                // cast expectations.
                var firstDataModel = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                                     ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel
                                         ?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel);
                if (firstDataModel != null)
                {
                    e.CalculationOutput = firstDataModel.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(firstDataModel.Currency, taxAmount)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, taxAmount);
                    return;
                }
            }

            e.CalculationOutput = taxAmount.ToString("n2");
        }

        // TotalAmount 合計処理の計算
        private void GetTotalOfPurchaseAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Sums Line.TotalAmount and formats it with the same first-line currency rules as the
            // two handlers above.
            var taxAmount = this.Sum(e.Group, "TotalAmount");

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var firstDataModel = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                                     ?? (((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel
                                         ?? ((CollectionViewGroup)((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault()).Items.FirstOrDefault() as
                                         RFSupplierPurchasesDetailDataModel);
                if (firstDataModel != null)
                {
                    e.CalculationOutput = firstDataModel.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(firstDataModel.Currency, taxAmount)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, taxAmount);
                    return;
                }
            }

            // Reached when multi-currency is off, or when no detail line was found within three
            // levels.
            e.CalculationOutput = taxAmount.ToString("n2");
        }

        /// <summary>
        /// Recursive sum. Nested CollectionViewGroup items are summed by calling this method again,
        /// detail lines add the field named by fieldName, and any other item is ignored. Example: a
        /// group holding a subgroup with amounts 10 and 5, plus a direct line of 2, gives 17.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // A null or empty group returns 0, which also ends the recursion at empty subgroups.
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal totalAmount = 0;
            // Items at one level may mix subgroups and detail lines; both kinds are handled in the
            // same pass.
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    totalAmount += this.Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFSupplierPurchasesDetailDataModel)
                {
                    // fieldName is matched exactly against "Amount", "TaxAmount" and
                    // "TotalAmount". Any other name adds nothing, so the method returns 0 for it.
                    if (fieldName == "Amount")
                    {
                        totalAmount += (item as RFSupplierPurchasesDetailDataModel).Line.Amount;
                    }
                    else if (fieldName == "TaxAmount")
                    {
                        totalAmount += (item as RFSupplierPurchasesDetailDataModel).Line.TaxAmount;
                    }
                    else if (fieldName == "TotalAmount")
                    {
                        totalAmount += (item as RFSupplierPurchasesDetailDataModel).Line.TotalAmount;
                    }
                }
            }

            return totalAmount;
        }

        #endregion

        #region -   Report Drilldown Support   -
        /// <summary>
        /// Handle the click event on report data cells to drilldown to related views via ReportViewModel
        /// </summary>
        /// <param name="drillDownArgs">information about what has been selected for drilldown</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Handles two kinds of click: a data cell, which opens the record behind that cell,
            // and a group header, which opens the supplier card or the item. Any other drilldown
            // type does nothing.
            if (DrilldownType.DataRecord == drillDownArgs.DrilldownType && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPurchasesDetailDataModel dataModel;
                string columnName;
                // データレコード列をどのフィールドを対象にクリックされたかを調べている
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // The default target id is the purchase record; the location and item cases
                // replace it with their own ids.
                var recordId = (object)dataModel.RecordId;
                UIViewType uIViewType = UIViewType.None;
                Type uIEntityType = null;
                object[] parameters = null;
                // Columns fall into four sets. Purchase fields open the purchase window, the
                // location column opens the location, item columns open the item, and supplier
                // custom columns open the supplier card. Unlisted columns do nothing.
                switch (columnName)
                {
                    case "EventId":
                    case "TaxCode":
                    case "Comment":
                    case "DueDate":
                    case "DateOccurred":
                    case "CurrencyCode":
                    case "DatePromised":
                    case "Line.UnitCount":
                    case "Supplier.Notes":
                    case "VolumeDiscount":
                    case "FreightTaxCode":
                    case "GroupBy.ItemOrAccount":
                    case "Line.Job.Reimbursable":
                    case "Line.Description":
                    case "Address1.Address":
                    case "BalanceDueString":
                    case "Line.Job.Contact":
                    case "Line.Job.EndDate":
                    case "Line.Job.Manager":
                    case "FreightTaxAmount":
                    case "Line.AmountString":
                    case "Line.Job.SubJobOf":
                    case "CreditLimitString":
                    case "TotalAmountString":
                    case "Status":
                    case "SupplierInvNo":
                    case "FreightString":
                    case "Line.Job.Name":
                    case "ShipToAddress":
                    case "Address1.Phone1":
                    case "Address1.ContactName":
                    case "Line.TaxAmountString":
                    case "Line.Job.Description":
                    case "DiscountAmountString":
                    case "Supplier.Identifier":
                    case "AppliedAmountString":
                    case "Line.Job.Identifier":
                    case "Line.Job.StatusText":
                    case "Term":
                    case "Memo":
                    case "Line.TotalAmountString":
                    case "ShippingMethod.Description":
                    case "Line.Job.PercentCompleted":
                    case "IncFreightTaxAmountString":
                    case "Line.Job.StartDate":
                    case "Line.Job.LinkedCustomerName":
                    case "Line.ImportDutyAmountString":
                    case "TaxIdNumber":
                    case "Category.CategoryNumber":
                    case "FreightImportDutyAmountString":
                        // Clicking a cell whose value is empty does nothing, matching
                        // IsCellDrilldownEnable. The broad "Line.Job" test comes before the
                        // specific job checks, so when the line has no job the || chain stops
                        // there and Job properties are never read. Columns with no test here, such
                        // as EventId or DateOccurred, always drill down.
                        if ((columnName == "Line.UnitCount" && dataModel.Line.UnitCount == null)
                            || (columnName == "GroupBy.ItemOrAccount" && string.IsNullOrEmpty(dataModel.GroupBy.ItemOrAccount))
                            || (columnName == "Line.Description" && string.IsNullOrEmpty(dataModel.Line.Description))
                            || (columnName == "TaxCode" && string.IsNullOrEmpty(dataModel.TaxCode))
                            || (columnName == "SupplierInvNo" && string.IsNullOrEmpty(dataModel.SupplierInvNo))
                            || (columnName == "Address1.Address" && string.IsNullOrEmpty(dataModel.Address1.Address))
                            || (columnName == "Address1.Phone1" && string.IsNullOrEmpty(dataModel.Address1.Phone1))
                            || (columnName == "Address1.ContactName" && string.IsNullOrEmpty(dataModel.Address1.ContactName))
                            || (columnName == "Supplier.Identifier" && string.IsNullOrEmpty(dataModel.Supplier.Identifier))
                            || (columnName == "Supplier.Notes" && string.IsNullOrEmpty(dataModel.Supplier.Notes))
                            || (columnName == "Term" && dataModel.TermId == null)
                            || (columnName == "ShippingMethod.Description" && dataModel.ShippingMethodId == null)
                            || (columnName == "Memo" && string.IsNullOrEmpty(dataModel.Memo))
                            || (columnName == "Comment" && string.IsNullOrEmpty(dataModel.Comment))
                            || (columnName.StartsWith("Line.Job") && dataModel.Line.JobId == null)
                            || (columnName == "Line.Job.Identifier" && string.IsNullOrEmpty(dataModel.Line.Job.Identifier))
                            || (columnName == "Line.Job.SubJobOf" && string.IsNullOrEmpty(dataModel.Line.Job.SubJobOf))
                            || (columnName == "Line.Job.Name" && string.IsNullOrEmpty(dataModel.Line.Job.Name))
                            || (columnName == "Line.Job.Description" && string.IsNullOrEmpty(dataModel.Line.Job.Description))
                            || (columnName == "Line.Job.Contact" && string.IsNullOrEmpty(dataModel.Line.Job.Contact))
                            || (columnName == "Line.Job.PercentCompleted" && dataModel.Line.JobId == null)
                            || (columnName == "Line.Job.StartDate" && dataModel.Line.Job.StartDate == null)
                            || (columnName == "Line.Job.EndDate" && dataModel.Line.Job.EndDate == null)
                            || (columnName == "Line.Job.Manager" && string.IsNullOrEmpty(dataModel.Line.Job.Manager))
                            || (columnName == "Line.Job.LinkedCustomerName" && string.IsNullOrEmpty(dataModel.Line.Job.LinkedCustomerName))
                            || (columnName == "Line.Job.StatusText" && dataModel.Line.JobId == null)
                            || (columnName == "Line.Job.Reimbursable" && dataModel.Line.JobId == null)
                            || (columnName == "DueDate" && dataModel.DueDate == null)
                            || (columnName == "DatePromised" && dataModel.DatePromised == null)
                            || (columnName == "TaxIdNumber" && string.IsNullOrEmpty(dataModel.TaxIdNumber))
                            || (columnName == "Category.CategoryNumber" && string.IsNullOrEmpty(dataModel.Category.CategoryNumber))
                            || (columnName == "ShipToAddress" && string.IsNullOrEmpty(dataModel.ShipToAddress))
                            || (columnName == "FreightTaxCode" && string.IsNullOrEmpty(dataModel.FreightTaxCode)))
                        {
                            // Returning here also skips ShowUIWindow, so an empty cell opens no
                            // window.
                            return;
                        }

                        // Service purchases open the service entry window, with the data model's
                        // runtime type as the entity type and no parameters.
                        if (dataModel.Type == PurchaseReportType.Service)
                        {
                            uIViewType = UIViewType.EnterPurchasesService;
                            uIEntityType = dataModel.GetType();
                        }
                        else
                        {
                            // Every non-service type opens the item purchase entry window, with a
                            // form type chosen from the status.
                            uIViewType = UIViewType.EnterPurchasesItem;
                            EnterPurchasesFormType formType = EnterPurchasesFormType.Invoice;
                            // Uninvoiced, transferred and partially transferred statuses open an
                            // invoice, Order opens an order, and Quote opens a quote. A status
                            // outside these keeps the Invoice form type but leaves the entity type
                            // null.
                            switch (dataModel.Status)
                            {
                                case PurchaseReportStatus.Uninvoice:
                                case PurchaseReportStatus.Transferred:
                                case PurchaseReportStatus.PartialTransferred:
                                    formType = EnterPurchasesFormType.Invoice;
                                    uIEntityType = typeof (IPurchaseEvent);
                                    break;
                                case PurchaseReportStatus.Order:
                                    formType = EnterPurchasesFormType.Order;
                                    uIEntityType = typeof (IPurchaseOrder);
                                    break;
                                case PurchaseReportStatus.Quote:
                                    formType = EnterPurchasesFormType.Quote;
                                    uIEntityType = typeof (IPurchaseQuote);
                                    break;
                            }
                            // The form type is passed to the window as its only parameter.
                            parameters = new object[] { formType };
                        }
                        break;
                    case "Line.Location.Identifier":
                        // Location drilldown works only under ProductCode.Premier, and only when
                        // the line has a location. The location id, not the purchase id, is then
                        // sent.
                        if ((DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode != VALNEVIK.Huxley.API.Configuration.ProductCode.Premier) || dataModel.Line.LocationId == null)
                        {
                            return;
                        }
                        uIViewType = UIViewType.EnterLocation;
                        uIEntityType = typeof (ILocation);
                        recordId = (object)dataModel.Line.LocationId.Value;
                        break;
                    case "Line.Item.Description":
                    case "Line.Item.CustomList1":
                    case "Line.Item.CustomList2":
                    case "Line.Item.CustomList3":
                    case "Line.Item.CustomField1":
                    case "Line.Item.CustomField2":
                    case "Line.Item.CustomField3":
                        // ItemId is checked first, so Item properties are read only when the line
                        // has an item. An empty value for the clicked column also stops the
                        // drilldown.
                        if (dataModel.Line.ItemId == null || (columnName == "Line.Item.Description" && string.IsNullOrEmpty(dataModel.Line.Item.Description))
                            || (columnName == "Line.Item.CustomList1" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList1))
                            || (columnName == "Line.Item.CustomList2" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList2))
                            || (columnName == "Line.Item.CustomList3" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList3))
                            || (columnName == "Line.Item.CustomField1" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField1))
                            || (columnName == "Line.Item.CustomField2" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField2))
                            || (columnName == "Line.Item.CustomField3" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField3)))
                        {
                            return;
                        }
                        uIViewType = UIViewType.EnterItem;
                        uIEntityType = typeof (IItem);
                        // The item window opens on Line.Item.Id rather than the purchase record
                        // id.
                        recordId = (object)dataModel.Line.Item.Id;
                        break;
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                        // Supplier custom columns need a supplier id and a non-empty value for the
                        // clicked column.
                        if (!dataModel.SupplierId.HasValue || (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue1))
                            || (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue2))
                            || (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue3))
                            || (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(dataModel.Supplier.CustomField1))
                            || (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(dataModel.Supplier.CustomField2))
                            || (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(dataModel.Supplier.CustomField3)))
                        {
                            return;
                        }

                        // Opens the supplier card on its financial page and returns directly,
                        // skipping ShowUIWindow below. The supplier group header, by contrast,
                        // opens the contact page.
                        DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SupplierId.Value, CardType.Supplier, CardDetailType.Financial);
                        return;
                    default:
                        return;
                }

                // Reached only by the purchase, location and item cases; every window opens in
                // view mode.
                DataModelsService.RFDataViewModelFactory.ShowUIWindow(uIViewType, uIEntityType, recordId, EditMode.View, parameters);
            }
            else if (DrilldownType.GroupHeader == drillDownArgs.DrilldownType && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Group header clicks branch on the type of the grouped-by item. A card group
                // opens the supplier's card on its contact page, and a purchases group opens the
                // item of its line.
                ReportGroupHeaderDrilldownEventArgs groupHeaderDrilldownEventArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                RFSupplierPurchasesDetailDataModel dataModel;
                if (groupHeaderDrilldownEventArgs != null && groupHeaderDrilldownEventArgs.GroupByItem is RFCardDataModel)
                {
                    // Nothing opens if GetDrilldownGroupHeader reports no detail model, or if that
                    // model has no supplier id.
                    if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    {
                        return;
                    }

                    if (!dataModel.SupplierId.HasValue)
                    {
                        return;
                    }

                    DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SupplierId.Value, CardType.Supplier, CardDetailType.Contact);
                }
                else if (groupHeaderDrilldownEventArgs != null && groupHeaderDrilldownEventArgs.GroupByItem is RFSupplierPurchasesGroupDataModel)
                {
                    if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    {
                        return;
                    }

                    // A purchases group opens only when the detail model has a line with an item;
                    // a null Line is checked before ItemId.
                    if (dataModel.Line == null || dataModel.Line.ItemId == null)
                    {
                        return;
                    }

                    // Opens the item window in view mode by the line's item id, with no
                    // parameters.
                    DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterItem, typeof(IItem), dataModel.Line.ItemId.Value, EditMode.View, null);
                }
            }
        }

        /// <summary>
        /// Determine if a cell is within drilldown range.
        /// </summary>
        /// <param name="columnName">column of the selected cell</param>
        /// <param name="dataModel">datamodel of the selected cell</param>
        /// <returns>true if non-empty cell is selected as indicated by the columnName/dataModel combination</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // The cases here must stay in step with OnReportDrilldown: a column enabled here but
            // not handled there gives a clickable cell that opens nothing. Anything that is not a
            // detail model is never drillable.
            RFSupplierPurchasesDetailDataModel detailDataModel = dataModel as RFSupplierPurchasesDetailDataModel;
            if (detailDataModel == null)
            {
                return false;
            }

            // 各列に対して空か空でないか判断し、空でない場合はTrueを返却する。
            switch (columnName)
            {
                case "EventId":
                case "TaxCode":
                case "Comment":
                case "DueDate":
                case "DateOccurred":
                case "CurrencyCode":
                case "DatePromised":
                case "Line.UnitCount":
                case "Supplier.Notes":
                case "VolumeDiscount":
                case "FreightTaxCode":
                case "GroupBy.ItemOrAccount":
                case "Line.Job.Reimbursable":
                case "Line.Description":
                case "Address1.Address":
                case "BalanceDueString":
                case "Line.Job.Contact":
                case "Line.Job.EndDate":
                case "Line.Job.Manager":
                case "FreightTaxAmount":
                case "Line.AmountString":
                case "Line.Job.SubJobOf":
                case "CreditLimitString":
                case "TotalAmountString":
                case "Status":
                case "SupplierInvNo":
                case "FreightString":
                case "Line.Job.Name":
                case "ShipToAddress":
                case "Address1.Phone1":
                case "Address1.ContactName":
                case "Line.TaxAmountString":
                case "Line.Job.Description":
                case "DiscountAmountString":
                case "Supplier.Identifier":
                case "AppliedAmountString":
                case "Line.Job.Identifier":
                case "Line.Job.StatusText":
                case "Term":
                case "Memo":
                case "Line.TotalAmountString":
                case "ShippingMethod.Description":
                case "Line.Job.PercentCompleted":
                case "IncFreightTaxAmountString":
                case "Line.Job.StartDate":
                case "Line.Job.LinkedCustomerName":
                case "Line.ImportDutyAmountString":
                case "TaxIdNumber":
                case "Category.CategoryNumber":
                case "FreightImportDutyAmountString":
                    // The prefix tests for "Address1." and "Line.Job" come before the specific
                    // field tests. A missing Address1 or job therefore returns false before any of
                    // its properties are read.
                    if (   (columnName == "Line.UnitCount"          && !detailDataModel.Line.UnitCount.HasValue                         )
                        || (columnName == "GroupBy.ItemOrAccount"   &&  string.IsNullOrEmpty(detailDataModel.GroupBy.ItemOrAccount)     )
                        || (columnName == "Line.Description"        &&  string.IsNullOrEmpty(detailDataModel.Line.Description)          )
                        || (columnName == "TaxCode"                 &&  string.IsNullOrEmpty(detailDataModel.TaxCode)                   )
                        || (columnName == "SupplierInvNo"           &&  string.IsNullOrEmpty(detailDataModel.SupplierInvNo)             )
                        || (columnName.StartsWith("Address1.")      && (detailDataModel.Address1 == null)                               )
                        || (columnName == "Address1.Address"        &&  string.IsNullOrEmpty(detailDataModel.Address1.Address)          )
                        || (columnName == "Address1.Phone1"         &&  string.IsNullOrEmpty(detailDataModel.Address1.Phone1)           )
                        || (columnName == "Address1.ContactName"    &&  string.IsNullOrEmpty(detailDataModel.Address1.ContactName)      )
                        || (columnName == "Supplier.Identifier"     &&  string.IsNullOrEmpty(detailDataModel.Supplier.Identifier)       )
                        || (columnName == "Supplier.Notes"          &&  string.IsNullOrEmpty(detailDataModel.Supplier.Notes)            )
                        || (columnName == "Term"                    && (detailDataModel.TermId == null)                                 )
                        || (columnName == "ShippingMethod.Description" && (detailDataModel.ShippingMethodId == null)                    )
                        || (columnName == "Memo"                    &&  string.IsNullOrEmpty(detailDataModel.Memo)                      )
                        || (columnName == "Comment"                 &&  string.IsNullOrEmpty(detailDataModel.Comment)                   )
                        || (columnName.StartsWith("Line.Job")       && (detailDataModel.Line.JobId == null)                             )
                        || (columnName == "Line.Job.Identifier"     &&  string.IsNullOrEmpty(detailDataModel.Line.Job.Identifier)       )
                        || (columnName == "Line.Job.SubJobOf"       &&  string.IsNullOrEmpty(detailDataModel.Line.Job.SubJobOf)         )
                        || (columnName == "Line.Job.Name"           &&  string.IsNullOrEmpty(detailDataModel.Line.Job.Name)             )
                        || (columnName == "Line.Job.Description"    &&  string.IsNullOrEmpty(detailDataModel.Line.Job.Description)      )
                        || (columnName == "Line.Job.Contact"        &&  string.IsNullOrEmpty(detailDataModel.Line.Job.Contact)          )
                        || (columnName == "Line.Job.PercentCompleted" && (detailDataModel.Line.JobId == null)                           )
                        || (columnName == "Line.Job.StartDate"      &&  (detailDataModel.Line.Job.StartDate == null)                    )
                        || (columnName == "Line.Job.EndDate"        &&  (detailDataModel.Line.Job.EndDate == null)                      )
                        || (columnName == "Line.Job.Manager"        &&  string.IsNullOrEmpty(detailDataModel.Line.Job.Manager)          )
                        || (columnName == "Line.Job.LinkedCustomerName" && string.IsNullOrEmpty(detailDataModel.Line.Job.LinkedCustomerName))
                        || (columnName == "Line.Job.StatusText"     && (detailDataModel.Line.JobId == null)                             )
                        || (columnName == "Line.Job.Reimbursable"   && (detailDataModel.Line.JobId == null)                             )
                        || (columnName == "DueDate"                 && (detailDataModel.DueDate == null)                                )
                        || (columnName == "DatePromised"            && (detailDataModel.DatePromised == null)                           )
                        || (columnName == "TaxIdNumber"             &&  string.IsNullOrEmpty(detailDataModel.TaxIdNumber)               )
                        || (columnName == "Category.CategoryNumber" &&  string.IsNullOrEmpty(detailDataModel.Category.CategoryNumber)   )
                        || (columnName == "ShipToAddress"           &&  string.IsNullOrEmpty(detailDataModel.ShipToAddress)             )
                        || (columnName == "FreightTaxCode"          &&  string.IsNullOrEmpty(detailDataModel.FreightTaxCode)            ))
                    {
                        return false;
                    }
                    // Columns such as EventId, DateOccurred and Status have no emptiness test, so
                    // they are always enabled for a detail model.
                    return true;
                case "Line.Location.Identifier":
                    // Same rule as in OnReportDrilldown: Premier product code and a line with a
                    // location.
                    return DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == VALNEVIK.Huxley.API.Configuration.ProductCode.Premier && detailDataModel.Line.LocationId != null;
                case "Line.Item.Description":
                case "Line.Item.CustomList1":
                case "Line.Item.CustomList2":
                case "Line.Item.CustomList3":
                case "Line.Item.CustomField1":
                case "Line.Item.CustomField2":
                case "Line.Item.CustomField3":
                     // Same item rule as in OnReportDrilldown: no item id, or an empty value for
                     // the clicked column, disables the cell.
                     if (   detailDataModel.Line.ItemId == null
                         || (columnName == "Line.Item.Description"    && string.IsNullOrEmpty(detailDataModel.Line.Item.Description))
                         || (columnName == "Line.Item.CustomList1"    && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomList1))
                         || (columnName == "Line.Item.CustomList2"    && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomList2))
                         || (columnName == "Line.Item.CustomList3"    && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomList3))
                         || (columnName == "Line.Item.CustomField1"   && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomField1))
                         || (columnName == "Line.Item.CustomField2"   && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomField2))
                         || (columnName == "Line.Item.CustomField3"   && string.IsNullOrEmpty(detailDataModel.Line.Item.CustomField3)))
                     {
                         return false;
                     }
                     return true;
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                     // Supplier custom columns need a supplier id and a non-empty value for the
                     // clicked column.
                     if (   !detailDataModel.SupplierId.HasValue
                         || (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(detailDataModel.Supplier.CustomListValue1))
                         || (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(detailDataModel.Supplier.CustomListValue2))
                         || (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(detailDataModel.Supplier.CustomListValue3))
                         || (columnName == "Supplier.CustomField1"     && string.IsNullOrEmpty(detailDataModel.Supplier.CustomField1))
                         || (columnName == "Supplier.CustomField2"     && string.IsNullOrEmpty(detailDataModel.Supplier.CustomField2))
                         || (columnName == "Supplier.CustomField3"     && string.IsNullOrEmpty(detailDataModel.Supplier.CustomField3)))
                     {
                         return false;
                     }
                     return true;
                default:
                     // Any column not listed above is not drillable.
                     return false;
            }
        }
        #endregion

        /// <summary>
        /// Fills the headers of the three item and three contact custom list and custom field
        /// columns (indexes 0 to 2) and sets the date range. Returns early when the view model is
        /// not the purchase-detail type.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
            {
                return;
            }

            // Custom list labels and custom field labels are set independently. If either data
            // model is missing, those headers keep their XAML text.
            if (DataViewModel.CustomListDataModel != null)
            {
                ItemCustomList1.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 0);
                ItemCustomList2.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 1);
                ItemCustomList3.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 2);
                CardCustomList1.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Contact, 0);
                CardCustomList2.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Contact, 1);
                CardCustomList3.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Contact, 2);
            }

            if (DataViewModel.CustomFieldDataModel != null)
            {
                ItemCustomField1.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 0);
                ItemCustomField2.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 1);
                ItemCustomField3.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 2);
                CardCustomField1.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Contact, 0);
                CardCustomField2.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Contact, 1);
                CardCustomField3.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Contact, 2);
            }

            // Both dates must be set; with either one null, the date range field is left
            // unchanged.
            if (DataViewModel.StartDate != null)
            {
                if (DataViewModel.EndDate != null)
                {
                    this.SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                }
            }
        }

        // グループ表示のON/OFF, 各ラベルの表示などを行う関数
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // Order matters: AddGroups clears the group list, so the currency group must be
            // appended after it or it would be wiped out. The groups are in place before the base
            // handler runs, and footer visibility and group styles are set after it.
            this.AddGroups();                                   // Purchases固有のグループの追加
            // The same original-currency flag decides footer visibility two calls below.
            this.AppendOrRemoveCurrencyGroup(this.IsUsingOriginalCurrency);
            base.OnViewDataContextChanged(e);                   // 上位View.cs の OnViewDataContextChanged()を呼ぶ
            this.RefreshGroupFooter(this.IsUsingOriginalCurrency);
            this.UpdateGroupStyles(false);
        }

        /// <summary>
        /// With original currency on, the currency group is appended last, after any grand total,
        /// supplier and group-by groups. The Contains check keeps it from being added twice. With
        /// it off, the group is removed.
        /// </summary>
        private void AppendOrRemoveCurrencyGroup(bool showOriginatingCurrency)
        {
            if (showOriginatingCurrency)
            {
				 if (!this.Groups.Contains(this.groupCurrency))       
                    this.Groups.Add(this.groupCurrency);
            }
            else
                this.Groups.Remove(this.groupCurrency);
        }

        // Purchasesの固有データの追加依頼を行う関数
        private void AddGroups()
        {
            // Runs only when the view properties are SupplierPurchaseDetailDataViewProperties;
            // otherwise the existing group list is left as it is.
            var detailListDataViewProperties = DataViewModel.ReportDataViewProperties as SupplierPurchaseDetailDataViewProperties;
            if (detailListDataViewProperties != null)
            {
                int index = 0;
                // Rebuilds from empty each time, so groups are not duplicated across data context
                // changes.
                Groups.Clear();
                if (detailListDataViewProperties.ShowGrandTotal)
                {
                    // Example: with grand total and item totals on, the list becomes grand total
                    // at 0, supplier at 1 and group-by at 2. With both off, it holds only the
                    // supplier at 0.
                    this.AppendGroups(index++, detailListDataViewProperties.ShowGrandTotal, this.groupGrandTotal);
                }
                // Supplier grouping is always present.
                this.AppendGroups(index++, true, this.grpSupplier);
                // Group-by sits under the supplier and is added only when item totals are printed.
                this.AppendGroups(index++, detailListDataViewProperties.PrintItemTotals, this.grpGroupBy);
            }
        }

        private void RefreshGroupFooter(bool showOriginatingCurrency)
        {
            // Original currency moves the totals to the currency group: the supplier and grand
            // total footers collapse and the currency footer shows. Otherwise the reverse holds.
            // This replaces the constructor's multi-currency choice for the grand total footer.
            this.grpSupplier.GroupFooterVisiblity = this.groupGrandTotal.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
            this.groupCurrency.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Visible : Visibility.Collapsed;
        }
        
        // グループの追加
        private void AppendGroups(int indx, bool isVisible, ReportGroup group)
        {
            // Inserts at indx only when visible, so indx must not exceed the current group count.
            // AddGroups meets this by advancing its index only for groups it adds, or only for the
            // last one.
            if (isVisible)
            {
                Groups.Insert(indx, group);
            }
        }
    }
}
