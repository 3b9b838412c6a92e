/*
 * Renders a cash-basis profit and loss report both in a data grid and in print output, and shares
 * its row-hiding, footer and drilldown rules through ProfitAndLossHelper. The constructor hooks
 * grid row loading and two group footer calc events. Row items that the helper marks for hiding
 * are collapsed; subtotal rows get rule lines and other level-1 rows get a group gap. Footer
 * labels and amounts are chosen by casting the group name to ProfitAndLossType, and amounts use a
 * rounding flag cached when the data context changes. Drilldown opens the account edit window only
 * from the account name or number column.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.SBE;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts.SBE
{
    /// <summary>
    /// Interaction logic for ProfitAndLossCashView.xaml
    /// </summary>
    public partial class ProfitAndLossCashView : ReportView 
    {
        /// <summary>
        /// Cast of the base DataViewModel; it is null when no data view model is set or when it has
        /// another type.
        /// </summary>
        ProfitAndLossCashDataViewModel PNLDataViewModel { get { return this.DataViewModel as ProfitAndLossCashDataViewModel; } } 
        /// <summary>
        /// Set only in OnViewDataContextChanged; until a profit and loss data view model arrives it
        /// stays false and is passed to FormatCurrency as false.
        /// </summary>
        bool roundToWholeDollar;

        public ProfitAndLossCashView()
        {
            InitializeComponent();
            // Row loading styles grid rows on screen; the two footer handlers fill, per group, the
            // label cell and the amount cell separately.
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            this.ProfitTextFooter.Calc += ProfitTextFooter_Calc;
            this.ProfitFooter.Calc += ProfitFooter_Calc;
        }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Items of any other type fall through with no hiding and no styling.
            RFProfitAndLossAccrualDataModel dataModel = e.Row.Item as RFProfitAndLossAccrualDataModel;
            if (dataModel != null)
            {
                //Auto hide header if there is no detail records
                if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel,
                    dataModel))
                {
                    // Collapsing hides the row but leaves the item in the bound data; the return
                    // also skips the subtotal and gap styling below.
                    e.Row.Visibility = Visibility.Collapsed;//this dataModel shoud not be showed
                    return;
                }

                // The subtotal test comes first, so a level-1 row that is also a subtotal gets the
                // subtotal line and not the group gap.
                if (dataModel is ISubTotal)
                    StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
                else if (dataModel.Level == 1)
                    StyleHelper.Instance.InsertGroupGap(e.Row);
            }
        }

        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
          
            // Only Row items are tested for hiding; the subtotal border step below runs for any
            // printed item that is a subtotal model.
            if (pe.ReportDataItemType == ReportDataItemType.Row)
            {
                RFProfitAndLossAccrualDataModel dataObj = pe.ReportDataItem as RFProfitAndLossAccrualDataModel;

                if (dataObj != null)
                {
                    //Auto hide header if there is no detail records
                    if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, dataObj))
                    {
                        pe.Container.Visibility = Visibility.Collapsed;//this dataObj shoud not be showed
                        return;
                    }
                }
            }

            // Rows hidden above have already returned and never reach this step.
            if (pe.ReportDataItem is RFProfitAndLossAccrualSubTotalModel)
            {
                // Lines are drawn only when the print container is a Border; any other container
                // gets no lines.
                RFProfitAndLossAccrualSubTotalModel dataObj = pe.ReportDataItem as RFProfitAndLossAccrualSubTotalModel;

                //Draw top and bottom lines for SumUp row for print preview.
                if (pe.Container is Border)
                    StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(pe.Container as Border, dataObj.Level);
            }

        }

        private void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // A group name outside these three profit types leaves CalculationOutput unchanged.
            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.GrossProfit:
                    e.CalculationOutput = "Gross Profit";
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = "Operating Profit";
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = "Net Profit/(Loss)";
                    break;
            }
        }

        private void ProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // When the helper reports the group as hidden, no amount is written for it.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(PNLDataViewModel, e))
                return;

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.GrossProfit:
                    // The same cached rounding flag applies to all three profit totals, so they
                    // round consistently.
                    e.CalculationOutput = PNLDataViewModel.GrossProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = PNLDataViewModel.OperatingProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = PNLDataViewModel.NetProfit.FormatCurrency(roundToWholeDollar);
                    break;
            }
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling runs first; if the new context has no profit and loss data view
            // model, the previous rounding flag is kept.
            base.OnViewDataContextChanged(e);
            if (PNLDataViewModel != null)
                this.roundToWholeDollar = PNLDataViewModel.DataViewProperties.RoundToWholeDollar;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFProfitAndLossAccrualDataModel dataModel;
            string columnName = string.Empty;
            // Accepts header and detail account rows; the helper supplies the clicked column name
            // and the row, and a false result ends the drilldown.
            if (!ProfitAndLossHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.HeaderAccount | AcceptableType.DetailAccount, out columnName, out dataModel))
                return;

            if (dataModel.IsRawMaterialAccount)
            {
                //SBE approach, raw material account will be ignored.
                //Because it does not belong to the chart of account
                return;
            }

            object[] arguments = null;
            // Clicks on any other column do nothing; the row's Id selects the account opened in
            // edit mode, and arguments stays null.
            if (columnName == "PaddedAccountName" || columnName == "PaddedAccountNumber")
                RFDataViewModelFactory.ShowUIWindow(UIViewType.EditWindow, typeof(VALNEVIK.Huxley.API.Entities.IAccount), dataModel.Id, EditMode.Edit, arguments);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFProfitAndLossAccrualDataModel rowObject = dataModel as RFProfitAndLossAccrualDataModel;
            // Applies the same raw-material and column tests as OnReportDrilldown, and also
            // refuses subtotal rows, so cells that cannot open an account are not shown as
            // drillable.
            if (rowObject == null || rowObject is ISubTotal || rowObject.IsRawMaterialAccount)
                return false;

            if (columnName == "PaddedAccountName" || columnName == "PaddedAccountNumber")
                return true;

            return false;
        }

        protected override void SetBaseReportFields()
        {
            // With no profit and loss data view model, neither the date range nor the period 13
            // note is set.
            if (PNLDataViewModel != null)
            {
                SetReportDateRangeField(PNLDataViewModel.StartDate, PNLDataViewModel.EndDate);
                // Passes true for every period 13 option except Include.
                SetPeriod13Note(PNLDataViewModel.SelectedPeriod13Option != Period13Options.Include);
            }
        }

        /// <summary>
        /// Hands page separation for this report to the shared helper with no changes of its own.
        /// </summary>
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            ProfitAndLossHelper.OnPreSeparatePages(e);
        }


    }
}
