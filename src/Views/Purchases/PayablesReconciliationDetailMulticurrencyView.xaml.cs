/*
 * Builds a multicurrency payables reconciliation report view. It groups payable records, fills
 * group footers with totals, period percentages, account balance and out-of-balance figures, and
 * opens related windows when a cell or group header is drilled into. Footer controls raise Calc
 * events that are wired in the constructor, and the handlers walk the WPF CollectionViewGroup
 * tree, summing decimal properties read by reflection from RFPayablesReconciliationDetailDataModel
 * items. When the data context changes, the originating-currency filter decides whether a currency
 * group is added and which footers are visible. Layout passes then shift the report date field
 * down and place a currency sub header above it, remembering the unshifted margin between passes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class PayablesReconciliationDetailMulticurrencyView : ReportView
    {
        #region Constants

        /// <summary>
        /// Control id of the sub header text block added in the constructor; UpdateSubHeader finds
        /// that block again by this id.
        /// </summary>
        private const string SubHeaderId = "TITLE_SUBHEADER";
        /// <summary>
        /// Name of the record property used both as a drilldown column name and as the denominator
        /// total for period percentages and the out-of-balance figure.
        /// </summary>
        private const string BalanceDuePropertyName = "BalanceDue";
        #endregion

        #region Property
        /// <summary>
        /// Null when DataViewModel is not a PayablesReconciliationDetailDataViewModel, because the
        /// value is obtained with an as cast.
        /// </summary>
        private PayablesReconciliationDetailDataViewModel PayablesDataViewModel
        {
            get { return DataViewModel as PayablesReconciliationDetailDataViewModel; }
        }

        /// <summary>
        /// Date range field margin before this view shifts it. UpdateSubHeader captures it and uses
        /// it as the base for both shifted margins.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// Margin this view last assigned to the date range field. It is compared against the
        /// field's current margin to tell whether a later layout pass has reset it.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        #endregion

        #region Constructors

        public PayablesReconciliationDetailMulticurrencyView()
        {
            InitializeComponent();
            // The user cannot delete the sub header, and it starts with no text; UpdateSubHeader
            // fills in its text and margin during layout.
            this.HeaderItems.Add(new RFTextBlock { CanDelete = false, RFControlId = SubHeaderId, FontWeight = FontWeights.Bold });

            // Every total footer shares CalcTotal, which reads the footer item's DataProperty to
            // decide which record property to sum, so one handler serves all amount and period
            // columns.
            TotalAmount.Calc += CalcTotal;
            TotalPeriod1.Calc += CalcTotal;
            TotalPeriod2.Calc += CalcTotal;
            TotalPeriod3.Calc += CalcTotal;
            TotalPeriod4.Calc += CalcTotal;

            GrandTotalAmount.Calc += CalcTotal;
            GrandTotalPeriod1.Calc += CalcTotal;
            GrandTotalPeriod2.Calc += CalcTotal;
            GrandTotalPeriod3.Calc += CalcTotal;
            GrandTotalPeriod4.Calc += CalcTotal;

            // Each percent footer relates its own period property total to the BalanceDue total of
            // the same group.
            PercentPeriod1.Calc += CalcPercentage;
            PercentPeriod2.Calc += CalcPercentage;
            PercentPeriod3.Calc += CalcPercentage;
            PercentPeriod4.Calc += CalcPercentage;

            // Balance footers do not sum. They take the AccountBalance stored on a record, and the
            // out-of-balance footer compares it with the BalanceDue total.
            footerBalance.Calc += CalcFooterBalance;
            footerOutOfBalance.Calc += CalcFooterOutOfBalance;

            // Originating-currency totals use the same summing handler; their footers belong to
            // the currency group, which is only present when originating currency is shown.
            OriginalCurrencyTotalAmount.Calc += CalcTotal;
            OriginalCurrencyTotalPeriod1.Calc += CalcTotal;
            OriginalCurrencyTotalPeriod2.Calc += CalcTotal;
            OriginalCurrencyTotalPeriod3.Calc += CalcTotal;
            OriginalCurrencyTotalPeriod4.Calc += CalcTotal;
        }

        #endregion

        #region Base Method

        /// <summary>
        /// Does nothing when the data view model is not the payables type. Otherwise it sets the
        /// report date from AsOf and names the period, custom list and custom field columns.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (PayablesDataViewModel != null)
            {
                this.SetReportDateField(PayablesDataViewModel.AsOf.Value);

                // Title indexes are zero-based, so colperiod1 takes title 0 through colperiod4
                // with title 3; custom lists and custom fields follow the same offset.
                this.colperiod1.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(0);
                this.colperiod2.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(1);
                this.colperiod3.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(2);
                this.colperiod4.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(3);

                this.colCustomList1.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(0);
                this.colCustomList2.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(1);
                this.colCustomList3.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(2);

                this.colCustomField1.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(2);
            }
        }


        #endregion

        #region Calculation Method

        /// <summary>
        /// Sums the footer's bound property over the group and formats it with two decimals. A
        /// group whose records hold 10.5 and 20 shows 30.50, with culture-specific separators.
        /// </summary>
        private void CalcTotal(object sender, GroupFooterTextCalcEventArgs e)
        {
            string propertyName = ((FooterItem) e.Source).DataProperty;
            var totalAmount = CollectionViewGroupOriginatingTotalCalc(e.Group, propertyName);
            e.CalculationOutput = To2DigitsAmount(totalAmount);
        }

        /// <summary>
        /// Returns the plain group total from CollectionViewGroupTotalCalc; the total and
        /// percentage footers call through this method.
        /// </summary>
        private decimal CollectionViewGroupOriginatingTotalCalc(System.Windows.Data.CollectionViewGroup group, string propertyName)
        {

            return CollectionViewGroupTotalCalc(group, propertyName);
        }

        /// <summary>
        /// Resolves the property by name on the record type before recursing. The name must match a
        /// public property there, and its value must be a decimal, because each value is unboxed
        /// with a decimal cast.
        /// </summary>
        private decimal CollectionViewGroupTotalCalc(System.Windows.Data.CollectionViewGroup group, string propertyName)
        {
            var pi = typeof(RFPayablesReconciliationDetailDataModel).GetProperty(propertyName);

            return CollectionViewGroupTotalCalc(group, pi);
        }


        /// <summary>
        /// Adds up the property over every record in the group, descending into nested groups. For
        /// a group holding subgroup A with records 10 and 20 and subgroup B with a record of 5, the
        /// result is 35. Items that are neither groups nor records are skipped, and a null or empty
        /// group yields 0.
        /// </summary>
        private decimal CollectionViewGroupTotalCalc(System.Windows.Data.CollectionViewGroup group, PropertyInfo pi)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0M;
            }

            decimal total = 0M;
            foreach (var item in group.Items)
            {
                var collectionViewGroup = item as System.Windows.Data.CollectionViewGroup;
                if (collectionViewGroup != null)
                {
                    total += CollectionViewGroupTotalCalc(collectionViewGroup, pi);
                    continue;
                }

                if (!(item is RFPayablesReconciliationDetailDataModel))
                {
                    continue;
                }

                total += (decimal)pi.GetValue(item);
            }

            return total;
        }

        /// <summary>
        /// Produces the footer's percentage text through CalcPeriodPercentageString, which computes
        /// both totals for the group itself.
        /// </summary>
        private void CalcPercentage(object sender, GroupFooterTextCalcEventArgs e)
        {
            string propertyName = ((FooterItem)e.Source).DataProperty;

            var amountValue = CollectionViewGroupOriginatingTotalCalc(e.Group, propertyName);
            var balanceValue = CollectionViewGroupOriginatingTotalCalc(e.Group, BalanceDuePropertyName);
            e.CalculationOutput = CalcPeriodPercentageString(e.Group, ((FooterItem)e.Source).DataProperty);
        }

        /// <summary>
        /// Passes the group's total for the named period property and its BalanceDue total to
        /// CalculationUtility.CalcPercentage, which returns the text shown in the footer.
        /// </summary>
        private string CalcPeriodPercentageString(System.Windows.Data.CollectionViewGroup group, string period)
        {
            decimal amountValue = CollectionViewGroupOriginatingTotalCalc(group, period);

            decimal balanceValue = CollectionViewGroupOriginatingTotalCalc(group, BalanceDuePropertyName);

            return CalculationUtility.CalcPercentage(amountValue, balanceValue);
        }

        /// <summary>
        /// Finds a single AccountBalance rather than a sum. In a group of records it returns the
        /// first record's AccountBalance, so records holding 800 then 900 yield 800. In a group of
        /// subgroups, each subgroup's result replaces the previous one, so the last subgroup
        /// decides. Null or empty groups yield 0.
        /// </summary>
        private decimal AmountBalanceCalc(System.Windows.Data.CollectionViewGroup group)
        {

            if (group == null || group.Items.Count == 0)
            {
                return 0M;
            }

            decimal total = 0M;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                {
                    total = AmountBalanceCalc(item as System.Windows.Data.CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    total = (item as RFPayablesReconciliationDetailDataModel).AccountBalance;
                    return total;
                }
            }

            return total;
        }

        /// <summary>
        /// Shows the group's account balance with two decimals.
        /// </summary>
        private void CalcFooterBalance(object sender, GroupFooterTextCalcEventArgs e)
        {
            var balance = AmountBalanceCalc(e.Group);

            e.CalculationOutput = To2DigitsAmount(balance);
        }

        /// <summary>
        /// The out-of-balance figure is the BalanceDue total minus the account balance. BalanceDue
        /// totals of 1200 against an AccountBalance of 1150 show 50.00, and a balance above the
        /// total gives a negative figure.
        /// </summary>
        private void CalcFooterOutOfBalance(object sender, GroupFooterTextCalcEventArgs e)
        {
            var balance = AmountBalanceCalc(e.Group);
            var totalAmount = CollectionViewGroupTotalCalc(e.Group, BalanceDuePropertyName);

            e.CalculationOutput = To2DigitsAmount(totalAmount - balance);
        }

        #endregion

        #region Drilldown

        /// <summary>
        /// Decides whether a cell can be drilled into. Only payables records qualify. Numeric
        /// balance and period columns need a non-zero value, nullable values need a value, and text
        /// columns need non-empty text. Date, VolumeDiscount and AvgDaysToPay are always enabled,
        /// and any column not named here is disabled.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var item = dataModel as RFPayablesReconciliationDetailDataModel;
            if (item == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Bill":
                    return !string.IsNullOrEmpty(item.Bill);

                case "Date":
                    return true;

                case BalanceDuePropertyName:
                    return item.BalanceDue != 0;

                case "Period1Detail":
                    return item.Period1Detail != 0;

                case "Period2Detail":
                    return item.Period2Detail != 0;

                case "Period3Detail":
                    return item.Period3Detail != 0;

                case "Period4Detail":
                    return item.Period4Detail != 0;

                case "OriginalAmountString":
                    return !string.IsNullOrEmpty(item.OriginalAmountString);

                case "PaidToDateString":
                    return !string.IsNullOrEmpty(item.PaidToDateString);

                case "Summary.VolumeDiscount":
                    return true;

                case "Summary.AvgDaysToPay":
                    return true;

                case "HighestBillAmount":
                    return item.HighestBillAmount.HasValue;

                case "HighestPayablesBalance":
                    return item.HighestPayablesBalance.HasValue;

                case "Summary.CardName":
                    return !string.IsNullOrEmpty(item.Summary.CardName);

                case "Summary.CardIdentifier":
                    return !string.IsNullOrEmpty(item.Summary.CardIdentifier);

                case "Summary.SupplierTerms":
                    return !string.IsNullOrEmpty(item.Summary.SupplierTerms);

                case "PromisedDate":
                    return item.PromisedDate.HasValue;

                case "Summary.SupplierSince":
                    return item.Summary.SupplierSince.HasValue;

                case "Summary.LastPurchaseDate":
                    return item.Summary.LastPurchaseDate.HasValue;

                case "Summary.LastPaymentDate":
                    return item.Summary.LastPaymentDate.HasValue;

                case "ReferenceForCard":
                    return !string.IsNullOrEmpty(item.ReferenceForCard);

                case "FormattedDueDate":
                    return !string.IsNullOrEmpty(item.FormattedDueDate);

                case "BillTerms":
                    return !string.IsNullOrEmpty(item.BillTerms);

                case "Category":
                    return !String.IsNullOrEmpty(item.Category);

                case "CustomList1":
                    return !string.IsNullOrEmpty(item.CustomList1);

                case "CustomList2":
                    return !string.IsNullOrEmpty(item.CustomList2);

                case "CustomList3":
                    return !string.IsNullOrEmpty(item.CustomList3);

                case "Summary.CustomField1":
                    return !string.IsNullOrEmpty(item.Summary.CustomField1);

                case "Summary.CustomField2":
                    return !string.IsNullOrEmpty(item.Summary.CustomField2);

                case "Summary.CustomField3":
                    return !string.IsNullOrEmpty(item.Summary.CustomField3);

                case "Summary.Address1Contact":
                    return !string.IsNullOrEmpty(item.Summary.Address1Contact);

                case "Summary.Address1Phone1":
                    return !string.IsNullOrEmpty(item.Summary.Address1Phone1);

                case "Summary.Address1Address":
                    return !string.IsNullOrEmpty(item.Summary.Address1Address);

                case "Summary.Address1Email":
                    return !string.IsNullOrEmpty(item.Summary.Address1Email);

                case "Summary.Address2Contact":
                    return !string.IsNullOrEmpty(item.Summary.Address2Contact);

                case "Summary.Address2Phone1":
                    return !string.IsNullOrEmpty(item.Summary.Address2Phone1);

                case "Summary.Address2Address":
                    return !string.IsNullOrEmpty(item.Summary.Address2Address);

                case "Summary.Address2Email":
                    return !string.IsNullOrEmpty(item.Summary.Address2Email);

                case "Summary.TaxIdNumber":
                    return !String.IsNullOrEmpty(item.Summary.TaxIdNumber);

                case "Summary.LastPurchaseIdentifier":
                    return !string.IsNullOrEmpty(item.Summary.LastPurchaseIdentifier);

                case "Summary.LastPaymentIdentifier":
                    return !string.IsNullOrEmpty(item.Summary.LastPaymentIdentifier);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Handles drilldown on data cells and on group headers; other drilldown types, or
        /// arguments of a different class, are ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName;
                RFPayablesReconciliationDetailDataModel dataModel;
                // Stops when the cell's column or record cannot be resolved.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // Repeats the enable check, so a click on a disabled cell, such as a zero
                // Period2Detail, opens nothing.
                if (!IsCellDrilldownEnable(columnName, dataModel))
                {
                    return;
                }

                UIViewType viewType;
                Type dataModelType = dataModel.GetType();
                // Defaults to the record id; card columns replace it with the supplier CardId
                // below.
                int id = dataModel.Id;
                object[] args;

                switch (columnName)
                {
                    case "Summary.VolumeDiscount":
                    case "HighestPayablesBalance":
                    case "Summary.Address1Phone1":
                    case "Summary.Address2Phone1":
                    case "Summary.AvgDaysToPay":
                    case "Summary.CustomField1":
                    case "Summary.CustomField2":
                    case "Summary.CustomField3":
                    case "HighestBillAmount":
                    case "Summary.SupplierSince":
                    case "Summary.Address1Email":
                    case "Summary.Address2Email":
                    case "Summary.LastPurchaseDate":
                    case "Summary.LastPaymentDate":
                    case "Summary.Address1Contact":
                    case "Summary.Address1Address":
                    case "Summary.Address2Contact":
                    case "Summary.Address2Address":
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "Summary.TaxIdNumber":
                        // Supplier columns open the purchase card of the supplier rather than the
                        // transaction, with a tab chosen by column.
                        viewType = UIViewType.PURCHASECARD;
                        id = dataModel.CardId;
                        // Statistics columns go to the statistics tab, custom lists and fields go
                        // to notes, and the tax id goes to payment details. The remaining contact,
                        // address, phone, email and VolumeDiscount columns go to the general tab.
                        if (columnName == "Summary.SupplierSince" ||
                            columnName == "Summary.AvgDaysToPay" ||
                            columnName == "Summary.LastPurchaseDate" ||
                            columnName == "Summary.LastPaymentDate" ||
                            columnName == "HighestBillAmount" ||
                            columnName == "HighestPayablesBalance")
                        {
                            args = new object[] { CardType.Supplier, CardDetailType.Statistics };
                        }
                        else if (columnName == "CustomList1" ||
                                 columnName == "CustomList2" ||
                                 columnName == "CustomList3" ||
                                 columnName == "Summary.CustomField1" ||
                                 columnName == "Summary.CustomField2" ||
                                 columnName == "Summary.CustomField3")
                        {
                            args = new object[] { CardType.Supplier, CardDetailType.Notes };
                        }
                        else if (columnName == "Summary.TaxIdNumber")
                        {
                            args = new object[] { CardType.Supplier, CardDetailType.Payment };
                        }
                        else
                        {
                            args = new object[] { CardType.Supplier, CardDetailType.General };
                        }
                        VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, id, EditMode.Update, args);
                        break;
                    case "Bill":
                    case "Date":
                    case "ReferenceForCard":
                    case "FormattedDueDate":
                    case "PromisedDate":
                    case "Category":
                    case BalanceDuePropertyName:
                    case "Period1Detail":
                    case "Period2Detail":
                    case "Period3Detail":
                    case "Period4Detail":
                        // Transaction columns open the business event of the record's own id.
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
                        break;
                    case "Summary.LastPurchaseIdentifier":
                        // The last purchase and last payment columns open the event referenced in
                        // the summary instead of the record's own event.
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Summary.LastPurchaseId);
                        break;
                    case "Summary.LastPaymentIdentifier":
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Summary.LastPaymentId);
                        break;
                    // Among enabled columns, this branch covers OriginalAmountString,
                    // PaidToDateString, BillTerms and the summary CardName, CardIdentifier and
                    // SupplierTerms columns. It opens a purchase transactions search filtered on
                    // the record id as BillID, but only when the business event check returns a
                    // result for that id.
                    default:
                        if (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CheckAvailableBusinessEvent(dataModel.Id) == null)
                        {
                            break;
                        }

                        viewType = UIViewType.TRANSACTIONSINSIGHT;
                        var filter = new FindTransactionsSearchFilter
                        {
                            BillID = dataModel.Id
                        };
                        args = new object[] { filter, FindTransactionsType.Purchase };
                        VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, id, EditMode.Update, args);
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFPayablesReconciliationDetailDataModel dataModel;
                // Opens the supplier card for the header's record in update mode, passing only the
                // card type and no tab argument.
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                {
                    return;
                }

                Type dataModelType = dataModel.GetType();
                int id = dataModel.CardId;
                var args = new object[] { CardType.Supplier };

                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.PURCHASECARD, dataModelType, id, EditMode.Update, args);
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Adds or removes the currency group before the base handler runs, so the group list
        /// already matches the ShowOriginatingCurrency filter. Footer visibility is set after the
        /// base handler, and group styles are refreshed only when view properties exist.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            var showOriginatingCurrency = PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            AppendCurrencyGroup(showOriginatingCurrency);
            base.OnViewDataContextChanged(e);
            RefreshGroupFooter(showOriginatingCurrency);

            if (PayablesDataViewModel.ReportDataViewProperties != null)
            {
                this.UpdateGroupStyles(false);
            }
        }

        /// <summary>
        /// The Contains check keeps repeated data context changes from adding the currency group
        /// twice.
        /// </summary>
        private void AppendCurrencyGroup(bool showOriginatingCurrency)
        {
            if (showOriginatingCurrency)
            {
                if (!Groups.Contains(groupCurrency))
                {
                    Groups.Add(groupCurrency);
                }
            }
            else
            {
                Groups.Remove(groupCurrency);
            }
        }

        /// <summary>
        /// Showing originating currency collapses the five local total and balance footers and
        /// shows only the currency group's footer; hiding it reverses this.
        /// </summary>
        private void RefreshGroupFooter(bool showOriginatingCurrency)
        {
            var originatingCurrencyHidden = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
            groupOutOfBalance.GroupFooterVisiblity = originatingCurrencyHidden;
            groupAccountBalance.GroupFooterVisiblity = originatingCurrencyHidden;
            groupGrandPercent.GroupFooterVisiblity = originatingCurrencyHidden;
            groupGrandTotal.GroupFooterVisiblity = originatingCurrencyHidden;
            groupTotal.GroupFooterVisiblity = originatingCurrencyHidden;
            groupCurrency.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Formats with the n2 standard format in the current culture, so 1234.5 becomes 1,234.50
        /// under an English culture.
        /// </summary>
        private string To2DigitsAmount(decimal value)
        {
            return value.ToString("n2");
        }

        /// <summary>
        /// Places the sub header after the base layout, so it works from the date field margin that
        /// the base layout has set.
        /// </summary>
        protected override void UpdateBaseReportControlsLayout()
        {
            base.UpdateBaseReportControlsLayout();
            UpdateSubHeader();
        }

        private void UpdateSubHeader()
        {
            // Nothing moves when the report has no date range field or the sub header block cannot
            // be found.
            if (ReportDateRangeField != null)
            {
                var headerEle = HeaderItems.OfType<RFTextBlock>()
                           .SingleOrDefault(a => a.RFControlId == SubHeaderId);

                if (headerEle != null)
                {
                    // On the first pass shiftedDateRangeMargin is null, so the comparison is true
                    // and the original margin is captured before Value is read below. A later
                    // mismatch means the margin was set elsewhere, and that margin becomes the new
                    // original.
                    if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
                    {
                        originalDateRangeMargin = ReportDateRangeField.Margin;
                    }
                    var reportDateMargin = originalDateRangeMargin.Value;
                    // The date field is moved down 13 units to make room, and the subheader is
                    // placed 5 units above the original margin, both measured from the margin
                    // captured before the change. The unshifted margin is kept while the field
                    // still has the margin set here, so repeated layout passes do not shift it
                    // again.
                    ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(reportDateMargin, 0.0, 13.0, 0.0, 0);
                    shiftedDateRangeMargin = ReportDateRangeField.Margin;
                    // The text depends on whether originating currency is shown and on the local
                    // currency format.
                    headerEle.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency, PayablesDataViewModel.LocalCurrencyFormat);
                    headerEle.Margin = MultiCurrencyViewHelper.IncreaseBounding(reportDateMargin, 0.0, -5, 0.0, 0);
                }
            }
        }

        #endregion
    }
}
