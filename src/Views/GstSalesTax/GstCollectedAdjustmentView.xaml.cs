/*
 * Totals GST collected adjustment rows in each report group footer and opens related windows when
 * the user drills into the report. The constructor attaches four footer Calc handlers, and each
 * one passes a field key to the recursive Sum, which walks nested groups and formats the total as
 * currency. OnLoaded sets column headers from the view model's localisation and subscribes to
 * TaxInclusionChanged, which switches the sale-value column and footer between tax-inclusive and
 * tax-exclusive bindings. Every view-model access goes through CollectedDataViewModel, an `as`
 * cast of DataViewModel, so it is null unless DataViewModel is a GstCollectedDataViewModel.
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
    /// Interaction logic for GstCollectedAdjustmentView.xaml
    /// </summary>
    public partial class GstCollectedAdjustmentView : ReportView
    {
        #region Constructor

        /// <summary>
        /// The footer fields are assigned by InitializeComponent, so the Calc handlers can only be
        /// attached after it runs.
        /// </summary>
        public GstCollectedAdjustmentView()
        {
            InitializeComponent();

            ftrSaleValue.Calc += new GroupFooterTextCalcEventHandler(ftrSaleValue_Calc);
            ftrTaxCollected.Calc += new GroupFooterTextCalcEventHandler(ftrTaxCollected_Calc);
            ftrGstReported.Calc += new GroupFooterTextCalcEventHandler(ftrGstReported_Calc);
            ftrGstDifference.Calc += new GroupFooterTextCalcEventHandler(ftrGstDifference_Calc);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A missing or empty group leaves CalculationOutput untouched. Otherwise the "c" format
        /// uses the current culture's currency pattern, so a total of 1234.5 shows as "$1,234.50"
        /// under en-US.
        /// </summary>
        private void ftrTaxCollected_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "TaxCollected");
            e.CalculationOutput = totalValue.ToString("c");
        }


        /// <summary>
        /// The tax-exclusion adjustment for sale values is applied inside Sum, not here.
        /// </summary>
        private void ftrSaleValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var totalValue = Sum(e.Group, "SaleValue");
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
        /// Recurses into subgroups and adds one value per RFGstAdjustmentDataModel row. Items of
        /// any other type, and any fieldName other than the four keys, add zero. For example, a
        /// group holding a subgroup with rows 10 and 20 plus a row of 5 returns 35.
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

                    // Keys are compared as exact strings and must match the literals passed by the
                    // footer handlers.
                    if (fieldName == "SaleValue")
                    {
                        value = (dataModel.GSTDetail as IRptGSTSummary).SaleValue ?? decimal.Zero;

                        // When the filter says sale values exclude tax, TaxCollected is subtracted
                        // from the stored SaleValue: 115 sale and 15 tax give 100. A null on
                        // either side counts as zero.
                        if (!CollectedDataViewModel.FilterProperties.SaleValuesIncludeTax)
                        {
                            value -= (dataModel.GSTDetail as IRptGSTSummary).TaxCollected ?? decimal.Zero;
                        }
                    }
                    else if (fieldName == "TaxCollected")
                    {
                        value = (dataModel.GSTDetail as IRptGSTSummary).TaxCollected ?? decimal.Zero;
                    }
                    else if (fieldName == "GstReported")
                    {
                        // TaxCollectedCalculated is read directly, with no null fallback, unlike
                        // the other three fields.
                        value = dataModel.TaxCollectedCalculated;
                    }
                    else if (fieldName == "GstDifference")
                    {
                        value = dataModel.GSTCollectedDifference ?? decimal.Zero;
                    }

                    total += value;
                }
            }

            return total;
        }

        #endregion


        /// <summary>
        /// The localised headers replace whatever the XAML declares, so the view model must be set
        /// before the view loads.
        /// </summary>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            clmSaleValue.Header = CollectedDataViewModel.Localisation.SaleValues;
            clmTaxCollected.Header = CollectedDataViewModel.Localisation.TaxCollected;

            CollectedDataViewModel.TaxInclusionChanged += OnTaxInclusionChanged;
        }

        #region Properties

        /// <summary>
        /// Both binding paths are taken from property expressions rather than literals.
        /// OnTaxInclusionChanged picks one of them for the column and the footer.
        /// </summary>
        private static readonly string FieldName_SaleValue =
            ObjectDescriber.GetName<RFGstDetailDataModel, decimal?>(dm => dm.SaleValue);

        private static readonly string FieldName_SaleValueExcludeTax =
            ObjectDescriber.GetName<RFGstDetailDataModel, decimal?>(dm => dm.SaleValueExcludeTax);


        /// <summary>
        /// Evaluates to null when DataViewModel is missing or of another type, and every caller
        /// dereferences it.
        /// </summary>
        private GstCollectedDataViewModel CollectedDataViewModel
        {
            get { return DataViewModel as GstCollectedDataViewModel; }
        }

        #endregion

        #region Overriden Methods

        #region Base Report Methods

        /// <summary>
        /// Fills in the shared report header. The Period 13 note is switched on for any P13 option
        /// other than IgnorePeriod13.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            this.SetReportDateRangeField(CollectedDataViewModel.FilterProperties.DatedFrom,
                CollectedDataViewModel.FilterProperties.DatedTo);
            this.SetPeriod13Note(CollectedDataViewModel.FilterProperties.P13 !=
                                  Enums.Period13Options.IgnorePeriod13);
        }

        #endregion


        /// <summary>
        /// Points both the column and the footer at the same property, so the displayed rows and
        /// the footer's data property stay in step when tax inclusion flips.
        /// </summary>
        private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
        {
            var bindingPath = e.IncludeTax ? FieldName_SaleValue : FieldName_SaleValueExcludeTax;
            clmSaleValue.BindingPathName = bindingPath;
            ftrSaleValue.DataProperty = bindingPath;

            ftrTaxCollected_Calc(sender, new GroupFooterTextCalcEventArgs());
        }

        #region Drill Down

        /// <summary>
        /// A group-header drilldown opens MaintainTaxCodeView in full edit mode for the row's
        /// TaxId. A data-record drilldown opens the business event view for the row's Id, but only
        /// if IsCellDrilldownEnable allows that column. When a Get helper returns false, nothing
        /// opens.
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
                // The initial value is replaced by the out argument in the call below.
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
        /// Returns true only for the listed column paths, and only when the row's value behind that
        /// column is present. Any other column, or a model that is not an RFGstAdjustmentDataModel,
        /// returns false. "GSTDetail.Date" has no value check, so it is always enabled for an
        /// adjustment row.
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
                case "GSTDetail.SaleValue":
                case "GSTDetail.TaxCollected":
                case "GSTCollectedCalculated":
                case "GSTCollectedDifference":
                    // Strings count as absent when null or empty, and nullable values when null.
                    // TaxCollectedCalculated is non-nullable, so a zero counts as absent: a row
                    // with 0 there returns false for "GSTCollectedCalculated".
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
                        (columnName == "GSTCollectedCalculated" &&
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
