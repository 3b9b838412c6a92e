/*
 * Totals GST paid adjustment rows in each report group footer and opens related windows when the
 * user drills into the report. The constructor attaches four footer Calc handlers, and each one
 * passes a field key to the recursive Sum, which walks nested groups and formats the total as
 * currency. OnLoaded sets the purchase and tax-paid headers from localisation and subscribes to
 * TaxInclusionChanged, which rebinds the purchase-value column and footer between tax-inclusive
 * and tax-exclusive properties. View-model access goes through PaidDataViewModel, an `as` cast of
 * DataViewModel, which is null unless DataViewModel is a GstPaidDataViewModel.
 */
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities.Reflection;
using Enums = VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
    /// <summary>
    /// Interaction logic for GstPaidAdjustmentView.xaml
    /// </summary>
    public partial class GstPaidAdjustmentView : ReportView
    {
        #region Constructor

        /// <summary>
        /// The handlers are attached after InitializeComponent, because that call assigns the named
        /// footer fields.
        /// </summary>
        public GstPaidAdjustmentView()
        {
            InitializeComponent();

            ftrPurchaseValue.Calc += new GroupFooterTextCalcEventHandler(ftrPurchaseValue_Calc);
            ftrTaxPaid.Calc += new GroupFooterTextCalcEventHandler(ftrTaxPaid_Calc);
            ftrGstReported.Calc += new GroupFooterTextCalcEventHandler(ftrGstReported_Calc);
            ftrGstDifference.Calc += new GroupFooterTextCalcEventHandler(ftrGstDifference_Calc);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// An absent or empty group returns without setting CalculationOutput. Otherwise the total
        /// is formatted with the culture's currency pattern.
        /// </summary>
        private void ftrTaxPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "TaxPaid");
            e.CalculationOutput = totalValue.ToString("c");
        }


        /// <summary>
        /// Whether tax is removed from purchase values is decided inside Sum from the filter.
        /// </summary>
        private void ftrPurchaseValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "PurchaseValue");
            e.CalculationOutput = totalValue.ToString("c");
        }


        private void ftrGstReported_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "GstReported");
            e.CalculationOutput = totalValue.ToString("c");
        }


        private void ftrGstDifference_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "GstDifference");
            e.CalculationOutput = totalValue.ToString("c");
        }

        /// <summary>
        /// Recurses through nested CollectionViewGroups and adds the keyed value of each
        /// RFGstAdjustmentDataModel row. Other item types and unknown keys add nothing. For
        /// example, rows of 40 and 60 in one subgroup and 25 in another return 125.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFGstAdjustmentDataModel)
                {
                    var dataModel = item as RFGstAdjustmentDataModel;
                    decimal value = decimal.Zero;

                    // The key literals here must match those passed by the four footer handlers.
                    if (fieldName == "PurchaseValue")
                    {
                        value = (dataModel.GSTDetail as IRptGSTSummary).PurchaseValue ?? decimal.Zero;

                        // When the filter excludes tax from purchase values, TaxPaid is subtracted
                        // from PurchaseValue: 230 and 30 give 200. A null on either side is
                        // treated as zero.
                        if (!PaidDataViewModel.FilterProperties.PurchaseValuesIncludeTax)
                        {
                            value -= (dataModel.GSTDetail as IRptGSTSummary).TaxPaid ?? decimal.Zero;
                        }
                    }
                    else if (fieldName == "TaxPaid")
                    {
                        value = (dataModel.GSTDetail as IRptGSTSummary).TaxPaid ?? decimal.Zero;
                    }
                    else if (fieldName == "GstReported")
                    {
                        // TaxPaidCalculated is non-nullable, so it is added without a fallback.
                        value = dataModel.TaxPaidCalculated;
                    }
                    else if (fieldName == "GstDifference")
                    {
                        value = dataModel.GSTPaidDifference ?? decimal.Zero;
                    }

                    total += value;
                }
            }

            return total;
        }

        #endregion


        /// <summary>
        /// The headers overwrite the XAML text and need PaidDataViewModel, so the data view model
        /// must be in place before loading.
        /// </summary>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            clmPurchaseValue.Header = PaidDataViewModel.Localisation.PurchaseValues;
            clmTaxPaid.Header = PaidDataViewModel.Localisation.TaxPaid;

            PaidDataViewModel.TaxInclusionChanged += OnTaxInclusionChanged;
        }

        #region Properties


        /// <summary>
        /// These paths come from property expressions. OnTaxInclusionChanged assigns one of them to
        /// both the column and the footer.
        /// </summary>
        private static readonly string FieldName_PurchaseValue =
            ObjectDescriber.GetName<RFGstAdjustmentDataModel, decimal>(dm => dm.PurchaseValue);

        private static readonly string FieldName_PurchaseValueExcludeTax =
            ObjectDescriber.GetName<RFGstAdjustmentDataModel, decimal?>(dm => dm.PurchaseValueExcludeTax);


        /// <summary>
        /// Evaluates to null when DataViewModel is missing or of another type.
        /// </summary>
        private GstPaidDataViewModel PaidDataViewModel
        {
            get { return DataViewModel as GstPaidDataViewModel; }
        }

        #endregion

        #region Overriden Methods

        #region Base Report Methods

        /// <summary>
        /// Sets the report date range from the filter. The Period 13 note shows for every P13
        /// option except IgnorePeriod13.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            this.SetReportDateRangeField(PaidDataViewModel.FilterProperties.DatedFrom,
                PaidDataViewModel.FilterProperties.DatedTo);
            this.SetPeriod13Note(PaidDataViewModel.FilterProperties.P13 !=
                                  Enums.Period13Options.IgnorePeriod13);
        }

        #endregion


        /// <summary>
        /// Swaps the column's and the footer's binding path together, so both show the same
        /// tax-inclusive or tax-exclusive property.
        /// </summary>
        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            var bindingPath = e.IncludeTax ? FieldName_PurchaseValue : FieldName_PurchaseValueExcludeTax;
            clmPurchaseValue.BindingPathName = bindingPath;
            ftrPurchaseValue.DataProperty = bindingPath;
        }

        #region Drill Down

        /// <summary>
        /// A group-header drilldown opens MaintainTaxCodeView for the row's TaxId in full edit
        /// mode. A data-record drilldown opens the row's business event view, but only after
        /// IsCellDrilldownEnable approves the column. A failed Get helper stops without opening
        /// anything.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFGstAdjustmentDataModel adjustments;
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                if (!GetDrilldownGroupHeader(drillDownArgs, out adjustments))
                {
                    return;
                }

                RFDataViewModelFactory.ShowUIWindow(UIViewType.MaintainTaxCodeView, adjustments.GetType(), adjustments.TaxId, EditMode.Full, null);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                     drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // This empty string is overwritten by the out argument.
                string columnName = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out adjustments))
                {
                    return;
                }

                if (!IsCellDrilldownEnable(columnName, adjustments))
                {
                    return;
                }

                VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(adjustments.Id);
            }
        }

        /// <summary>
        /// Returns false for any non-adjustment model or any column outside the listed cases.
        /// Listed columns are enabled unless their matching condition finds the value absent.
        /// "GSTDetail.Date" and "GSTDetail.PurchaseValue" have no matching condition, so they are
        /// always enabled for an adjustment row.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rfGstAdjustmentDataModel = dataModel as RFGstAdjustmentDataModel;
            if (rfGstAdjustmentDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "GSTDetail.Date":
                case "GSTDetail.Name":
                case "GSTDetail.Rate":
                case "GSTDetail.IDNumber":
                case "GSTDetail.PurchaseValue":
                case "GSTDetail.TaxCollected":
                case "TaxCollectedCalculated":
                case "GSTCollectedDifference":
                    // Empty strings and null nullable values count as absent.
                    // TaxCollectedCalculated is non-nullable, so it counts as absent when it
                    // equals zero.
                    if ((columnName == "GSTDetail.IDNumber" &&
                         string.IsNullOrEmpty(rfGstAdjustmentDataModel.GSTDetail.IDNumber)) ||
                        (columnName == "GSTDetail.Name" &&
                         string.IsNullOrEmpty(rfGstAdjustmentDataModel.GSTDetail.Name)) ||
                        (columnName == "GSTDetail.Rate" &&
                         (rfGstAdjustmentDataModel.GSTDetail as IRptGSTSummary).Rate == null) ||
                        (columnName == "GSTDetail.SaleValue" &&
                         (rfGstAdjustmentDataModel.GSTDetail as IRptGSTSummary).SaleValue == null) ||
                        (columnName == "GSTDetail.TaxCollected" &&
                         (rfGstAdjustmentDataModel.GSTDetail as IRptGSTSummary).TaxCollected == null) ||
                        (columnName == "TaxCollectedCalculated" &&
                         rfGstAdjustmentDataModel.TaxCollectedCalculated == decimal.Zero) ||
                        (columnName == "GSTCollectedDifference" &&
                         rfGstAdjustmentDataModel.GSTCollectedDifference == null))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }

        #endregion

        #endregion
    }
}
