/*
 * Drives a grouped payables ageing summary report that can show amounts either in local currency
 * or in each transaction's originating currency. The constructor adds a bold subheader and wires
 * group-footer calculation handlers. When the data context changes, the view reads the currency
 * filter state to decide which footers and headers are visible and which model properties the
 * amount columns bind to. During layout it writes the currency subheader and shifts the date range
 * down to make room for it. The footer handlers sum RFPayablesAgeingSummaryDataModel properties by
 * reflection across nested CollectionViewGroups and format the results to two decimals.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class PayablesReconciliationSummaryMulticurrencyView : ReportView
    {
        /// <summary>
        /// Is null whenever DataViewModel is not a PayablesReconciliationSummaryDataViewModel, so
        /// each access re-casts the current DataViewModel rather than caching it.
        /// </summary>
        private PayablesReconciliationSummaryDataViewModel PayablesDataViewModel =>
            DataViewModel as PayablesReconciliationSummaryDataViewModel;

        /// <summary>
        /// The date range margin before this view shifted it. It is the base for every
        /// recalculation, so the shift is applied only once.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// The margin this view last gave the date range field. UpdateBaseReportControlsLayout
        /// compares the field against it to tell its own shift apart from a margin set elsewhere.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        public PayablesReconciliationSummaryMulticurrencyView()
        {
            InitializeComponent();

            // Adds the subheader with a fixed control id. UpdateBaseReportControlsLayout finds it
            // by that id to fill in its text and position it.
            HeaderItems.Add(new RFTextBlock
            {
                CanDelete = false, RFControlId = "TITLE_SUBHEADER",
                FontWeight = FontWeights.Bold
            });

            // This is the initial visibility for the grand total, percentage, balance and supplier
            // groups. OnViewDataContextChanged overwrites all of them once a data context with
            // payables properties arrives.
            var groupFooterVisiblity = RFDataViewModelFactory.UseMultiCurrency
                ? Visibility.Visible
                : Visibility.Collapsed;

            groupGrandTotal.GroupFooterVisiblity = groupFooterVisiblity;
            groupGrandPercent.GroupFooterVisiblity = groupFooterVisiblity;

            groupAccountBalance.GroupFooterVisiblity = groupFooterVisiblity;
            groupOutOfBalance.GroupFooterVisiblity = groupFooterVisiblity;

            SupplierTotal.GroupFooterVisiblity = groupFooterVisiblity;
            SupplierTotal.GroupHeaderVisiblity = groupFooterVisiblity;

            // Each footer cell gets its own handler, and each handler only supplies the property
            // name to sum. The supplier handlers also collapse their footer row for single-item
            // groups.
            TotalAmount.Calc += TotalAmount_Calc;
            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;

            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;

            footerBalance.Calc += footerBalance_Calc;
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;

            SupplierAmount.Calc += SupplierAmount_Calc;
            SupplierPeriod1.Calc += SupplierPeriod1_Calc;
            SupplierPeriod2.Calc += SupplierPeriod2_Calc;
            SupplierPeriod3.Calc += SupplierPeriod3_Calc;
            SupplierPeriod4.Calc += SupplierPeriod4_Calc;
        }

        protected override void UpdateBaseReportControlsLayout()
        {
            base.UpdateBaseReportControlsLayout();

            if (ReportDateRangeField != null)
            {
                // SingleOrDefault throws if more than one header item carries this id. The
                // constructor adds exactly one.
                var subHeader = HeaderItems.OfType<RFTextBlock>().SingleOrDefault(a => a.RFControlId == "TITLE_SUBHEADER");
                if (subHeader != null)
                {
                    if (PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency)
                    {
                        subHeader.Text = "Transactions shown in originating currency";
                    }
                    else
                    {
                        var currencyCode = PayablesDataViewModel.LocalCurrencyFormat.CurrencyCode;
                        var currencyName = PayablesDataViewModel.LocalCurrencyFormat.CurrencyName;
                        subHeader.Text = $"Transactions shown in {currencyName} ({currencyCode})";
                    }

                    // On the first pass shiftedDateRangeMargin is null, so the field's margin
                    // always differs from it and is captured. This ensures originalDateRangeMargin
                    // has a value before the next line reads it. Later passes recapture only if
                    // something other than this method changed the margin.
                    if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
                    {
                        originalDateRangeMargin = ReportDateRangeField.Margin;
                    }
                    var reportTop = originalDateRangeMargin.Value.Top;
                    var reportBottom = originalDateRangeMargin.Value.Bottom;
                    var subLeft = originalDateRangeMargin.Value.Left;
                    var subRight = originalDateRangeMargin.Value.Right;

                    // Moves the date range down by 13 and puts the subheader 5 above the date
                    // range's old top, so the subheader sits above the date range. The unshifted
                    // margin is kept while the field still has the margin set here, so repeated
                    // layout passes do not shift it again.
                    ReportDateRangeField.Margin = new Thickness(ReportDateRangeField.Margin.Left, (reportTop + 13), ReportDateRangeField.Margin.Right, ReportDateRangeField.Margin.Bottom);
                    shiftedDateRangeMargin = ReportDateRangeField.Margin;
                    // With an original top of 20, the date range moves to a top of 33 and the
                    // subheader gets a top of 15. The subheader takes the original left, right and
                    // bottom margins.
                    subHeader.Margin = new Thickness(subLeft, reportTop - 5, subRight, reportBottom);
                }
            }
        }

        protected override void SetBaseReportFields()
        {
            if (PayablesDataViewModel != null)
            {
                //set dynamic fields
                SetReportDateField(PayablesDataViewModel.AsOf.Value);
                // GetPeriodTitle and the custom title getters are zero-based. Index 0 supplies the
                // first period column's header, and so on.
                colperiod1.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(0);
                colperiod2.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(1);
                colperiod3.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(2);
                colperiod4.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(3);

                colCustomList1.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(0);
                colCustomList2.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(1);
                colCustomList3.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(2);

                colCustomField1.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(2);
            }
        }
        //Supplier
        #region GroupFooter Calc for Supplier Summary
        private void CalculateSupplierGroupOutput(GroupFooterTextCalcEventArgs e, string propertyName)
        {
            // not display the Supplier footer if multicurrency filter is Originating or only one supplier
            if (PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency || e.Group.ItemCount <= 1)
            {
                return;
            }

            e.CalculationOutput = CollectionViewGroupTotalCalc(e.Group, propertyName).ToString("n2");
        }

        /// <summary>
        /// Sums the same property as the grand total, which includes the Originating suffix when
        /// that currency mode is on. It then hides the whole footer row for groups with one item or
        /// none.
        /// </summary>
        private void SupplierAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "TotalAmountDue");
            ShowHideReportFooter(e);
        }

        private void SupplierPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period1");
            ShowHideReportFooter(e);
        }

        private void SupplierPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period2");
            ShowHideReportFooter(e);
        }

        private void SupplierPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period3");
            ShowHideReportFooter(e);
        }

        private void SupplierPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period4");
            ShowHideReportFooter(e);
        }
        #endregion

        //Grand Total
        #region GroupFooter Calc for Grand Total
        private void CalculateTotalOutput(GroupFooterTextCalcEventArgs e, string propertyName)
        {
            // As the total amount due column are label as originating when showOriginatingCurrency is true we need to sum up Originating property
            if (PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency)
            {
                propertyName += "Originating";
            }
            var total = CollectionViewGroupTotalCalc(e.Group, propertyName);
            // The "n2" format gives group separators and two decimals, so 1234.5 becomes
            // "1,234.50" under a culture that uses those separators.
            e.CalculationOutput = total.ToString("n2");
        }

        private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "TotalAmountDue");
        }

        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period1");
        }

        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period2");
        }

        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period3");
        }

        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateTotalOutput(e, "Period4");
        }
        #endregion

        //Grand Percentage
        #region GroupFooter Calc for Grand Percentage
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period1");
        }
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period2");
        }

        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period3");
        }
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = CalcPeriodPercentageString(e.Group, "Period4");
        }
        /// <summary>
        /// Both sums are taken over the same group, including nested subgroups. The percentage
        /// string itself comes from CalculationUtility.CalcPercentage.
        /// </summary>
        private string CalcPeriodPercentageString(CollectionViewGroup group, string period)
        {
            var periodAmount = CollectionViewGroupTotalCalc(group, period);
            var totalAmount = CollectionViewGroupTotalCalc(group, "TotalAmountDue");

            return CalculationUtility.CalcPercentage(periodAmount, totalAmount);
        }
        #endregion

        //Calc
        #region private method - CollectionViewGroupTotalCalc
        private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, string propertyName)
        {
            // The lookup is by exact, case-sensitive property name on
            // RFPayablesAgeingSummaryDataModel, so the names passed in must match that model's
            // public properties.
            var pi = typeof(RFPayablesAgeingSummaryDataModel).GetProperty(propertyName);

            return CollectionViewGroupTotalCalc(group, pi);
        }

        /// <summary>
        /// Recurses through nested groups and adds the property value of every data model leaf.
        /// Items that are neither a group nor an RFPayablesAgeingSummaryDataModel are skipped. A
        /// null or empty group yields 0.
        /// </summary>
        private decimal CollectionViewGroupTotalCalc(CollectionViewGroup group, System.Reflection.PropertyInfo pi)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            var sum = 0.0M;

            foreach (var item in group.Items)
            {
                var subGroup = item as CollectionViewGroup;
                if (subGroup != null)
                {
                    sum += CollectionViewGroupTotalCalc(subGroup, pi);
                }
                else if (item is RFPayablesAgeingSummaryDataModel summaryDataModel)
                {
                    // The cast unboxes the reflected value, so it works only if the property's
                    // runtime type is decimal.
                    sum += (decimal)pi.GetValue(item, null);
                }
            }

            return sum;
        }

        /// <summary>
        /// Unlike the summed columns, this does not add balances together. Within a group, it
        /// returns the AccountBalance of the first data model item it reaches directly.
        /// </summary>
        private decimal AmountBalanceCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            var sum = 0.0M;

            foreach (var item in group.Items)
            {
                var subGroup = item as CollectionViewGroup;
                if (subGroup != null)
                {
                    sum = AmountBalanceCalc(subGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel model)
                {
                    return model.AccountBalance;
                }
            }

            return sum;
        }

        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The account balance footer shows a single model's balance from the group, formatted
            // to two decimals.
            e.CalculationOutput = AmountBalanceCalc(e.Group).ToString("n2");
        }

        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Out of balance is the group's summed TotalAmountDue minus the balance taken from
            // AmountBalanceCalc. For example, a total of 1,500.00 against a balance of 1,200.00
            // shows "300.00".
            var totalAmount = AmountBalanceCalc(e.Group);
            var totalAmountDueForGroup = CollectionViewGroupTotalCalc(e.Group, "TotalAmountDue");

            var outOfbalance = totalAmountDueForGroup - totalAmount;
            e.CalculationOutput = outOfbalance.ToString("n2");
        }
        #endregion

        //Drilldown
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Returns false for any non-model row, such as a group item, before any column is
            // checked.
            var currentModel = dataModel as RFPayablesAgeingSummaryDataModel;
            if (currentModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                // The name column and all amount columns, in both local and Originating form, are
                // always drillable. The remaining columns are drillable only when the row has a
                // value for them.
                case "CardName":
                case "TotalAmountDue":
                case "TotalAmountDueOriginating":
                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "Period1Originating":
                case "Period2Originating":
                case "Period3Originating":
                case "Period4Originating":
                case "AvgDaysToPay":
                case "HighestBillAmount":
                case "HighestPayablesBalance":
                    return true;
                case "CardIdentifier":
                    return !string.IsNullOrEmpty(currentModel.CardIdentifier);
                case "SupplierSince":
                    return currentModel.SupplierSince.HasValue;
                case "LastPurchaseDate":
                    return currentModel.LastPurchaseDate.HasValue;
                case "LastPaymentDate":
                    return currentModel.LastPaymentDate.HasValue;
                case "CustomList1":
                    return !string.IsNullOrEmpty(currentModel.CustomList1);
                case "CustomList2":
                    return !string.IsNullOrEmpty(currentModel.CustomList2);
                case "CustomList3":
                    return !string.IsNullOrEmpty(currentModel.CustomList3);
                case "CustomField1":
                    return !string.IsNullOrEmpty(currentModel.CustomField1);
                case "CustomField2":
                    return !string.IsNullOrEmpty(currentModel.CustomField2);
                case "CustomField3":
                    return !string.IsNullOrEmpty(currentModel.CustomField3);
                case "Address1Contact":
                    return !string.IsNullOrEmpty(currentModel.Address1Contact);
                case "Address1Phone1":
                    return !string.IsNullOrEmpty(currentModel.Address1Phone1);
                case "Address1Address":
                    return !string.IsNullOrEmpty(currentModel.Address1Address);
                case "Address1Email":
                    return !string.IsNullOrEmpty(currentModel.Address1Email);
                case "Address2Contact":
                    return !string.IsNullOrEmpty(currentModel.Address2Contact);
                case "Address2Phone1":
                    return !string.IsNullOrEmpty(currentModel.Address2Phone1);
                case "Address2Address":
                    return !string.IsNullOrEmpty(currentModel.Address2Address);
                case "Address2Email":
                    return !string.IsNullOrEmpty(currentModel.Address2Email);
                case "TaxIdNumber":
                    return !string.IsNullOrEmpty(currentModel.TaxIdNumber);
                case "LastPurchaseIdentifier":
                    return !string.IsNullOrEmpty(currentModel.LastPurchaseIdentifier);
                case "LastPaymentIdentifier":
                    return !string.IsNullOrEmpty(currentModel.LastPaymentIdentifier);
                // Any column name not listed here, including bound columns absent from this
                // switch, is not drillable.
                default:
                    break;
            }

            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both the drilldown type and the runtime args class must agree. Args whose class does
            // not match their declared type are ignored.
            var isDataRecordDrilldown = drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs;
            var isGroupHeaderDrilldown = drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                                        drillDownArgs is ReportGroupHeaderDrilldownEventArgs;

            if (!isDataRecordDrilldown && !isGroupHeaderDrilldown)
            {
                return;
            }

            string cellName;
            RFPayablesAgeingSummaryDataModel dataModel;

            if (isDataRecordDrilldown)
            {
                if (!this.GetDrilldownCellDetails(drillDownArgs, out cellName, out dataModel))
                {
                    return;
                }
            }
            else
            {
                if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                {
                    return;
                }

                // A group header has no clicked cell, so it is handled as a click on the supplier
                // name. That name then goes through the same enable check as a data cell.
                cellName = "CardName";
            }

            // The enable check runs again here, so a drilldown request for a disabled or empty
            // cell never reaches the data view model.
            if (!IsCellDrilldownEnable(cellName, dataModel))
            {
                return;
            }

            PayablesDataViewModel.DrillDown(cellName, dataModel);
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // Without payables-specific view properties, all visibility and binding settings from
            // the constructor or an earlier context stay as they were.
            var payablesReportDataViewProperties = PayablesDataViewModel.ReportDataViewProperties as PayablesReconciliationSummaryDataViewProperties;
            if (payablesReportDataViewProperties == null)
            {
                return;
            }

            #region setting up Visiblity of group footers

            var hideFooterTotal = payablesReportDataViewProperties.HideFooterTotal;
            var showOriginatingCurrency = PayablesDataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
            // A null currency filter list counts as zero currencies.
            var noOfCurrencyFiltered = PayablesDataViewModel.FilterPropertyProvider.CurrencyFilters?.Count() ?? 0;

            // In originating mode, the grand total and percentage footers stay visible only when
            // exactly one currency is filtered. With zero or several currencies they collapse,
            // because the Originating amounts they would sum are not all in a single currency.
            // HideFooterTotal collapses them in every mode.
            if (hideFooterTotal || (showOriginatingCurrency && noOfCurrencyFiltered != 1))
            {
                groupGrandTotal.GroupFooterVisiblity = Visibility.Collapsed;
                groupGrandPercent.GroupFooterVisiblity = Visibility.Collapsed;
            }
            else
            {
                groupGrandTotal.GroupFooterVisiblity = Visibility.Visible;
                groupGrandPercent.GroupFooterVisiblity = Visibility.Visible;
            }

            #endregion

            #region Changing Group Headers

            // Originating mode hides the balance and out-of-balance footers and the supplier group
            // header and footer. It also points the amount columns at the Originating properties
            // that CalculateTotalOutput sums in that mode.
            if (showOriginatingCurrency)
            {
                groupOutOfBalance.GroupFooterVisiblity = Visibility.Collapsed;
                groupAccountBalance.GroupFooterVisiblity = Visibility.Collapsed;

                //Supplier Summary Footer Hide, Grouping Name Hide and Header Hide
                SupplierTotal.GroupFooterVisiblity = Visibility.Collapsed;
                SupplierTotal.GroupHeaderVisiblity = Visibility.Collapsed;

                //Only one currency banner Show originating Column
                SupplierNameColumn.BindingPathName = "CardName";
                colTotalAmountDue.BindingPathName = "TotalAmountDueOriginating";

                colperiod1.BindingPathName = "Period1Originating";
                colperiod2.BindingPathName = "Period2Originating";
                colperiod3.BindingPathName = "Period3Originating";
                colperiod4.BindingPathName = "Period4Originating";
            }
            else
            {
                groupOutOfBalance.GroupFooterVisiblity = Visibility.Visible;
                groupAccountBalance.GroupFooterVisiblity = Visibility.Visible;

                //Supplier Summary Footer Show, Header Show
                SupplierTotal.GroupFooterVisiblity = Visibility.Visible;
                SupplierTotal.GroupHeaderVisiblity = Visibility.Visible;

                // In local currency mode the name column binds to BlankCardName instead of
                // CardName, while the supplier group header is shown.
                SupplierNameColumn.BindingPathName = "BlankCardName";
                colTotalAmountDue.BindingPathName = "TotalAmountDue";

                colperiod1.BindingPathName = "Period1";
                colperiod2.BindingPathName = "Period2";
                colperiod3.BindingPathName = "Period3";
                colperiod4.BindingPathName = "Period4";
            }

            // Runs after every visibility and binding change above, so the group styles are
            // rebuilt from the final settings.
            UpdateGroupStyles(false);

            #endregion
        }

        //Hide report footer
        private void ShowHideReportFooter(GroupFooterTextCalcEventArgs e)
        {
            // The footer's visual parent is collapsed, not the footer item itself, so the whole
            // row disappears. If the source is not a FooterItem or has no parent, nothing changes.
            var visualParent = (e.Source as FooterItem)?.GetVisualParent();
            if (visualParent != null)
            {
                // A group with one supplier row or none has its footer row collapsed. Two or more
                // rows make it visible again, so the setting tracks each recalculation.
                visualParent.Visibility = e.Group.ItemCount > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
