/*
 * Code-behind for a currency list report view that opens a currency card for a clicked row.
 * IsCellDrilldownEnable decides which cells look clickable, and OnReportDrilldown repeats the
 * empty-text checks on Code, Description and Symbol before asking the factory for a CurrencyCard
 * window with the row's runtime type and Id.
 */
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for CurrencyListView.xaml
    /// </summary>
    public partial class CurrencyListView : ReportView
    {
        public CurrencyListView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only data-record drilldowns are handled. ExchangeRate always opens the card, an empty
        /// Code, Description or Symbol stops it, and any other column returns through the default
        /// case.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCurrencyDataModel dataModel = null;
                string columnName = string.Empty;

                if (!GetDrilldownCellDetails<RFCurrencyDataModel>(drillDownArgs, out columnName, out dataModel))
                    return;

                switch (columnName)
                {
                    case "Code":
                        // A null or empty Code stops the drilldown.
                        if (dataModel.Code == null || dataModel.Code == string.Empty) { return; }
                        break;
                    case "Description":
                        if (dataModel.Description == null || dataModel.Description == string.Empty) { return; }
                        break;
                    case "Symbol":
                        if (dataModel.Symbol == null || dataModel.Symbol == string.Empty) { return; }
                        break;
                    case "ExchangeRate":
                        break;
                    default:
                        return;
                }
                // The card is looked up by the row's runtime type and Id.
                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.CurrencyCard, dataModel.GetType(), dataModel.Id);


            }
        }
        /// <summary>
        /// A model of another type is never drillable, and a row with Id 0 is never drillable,
        /// whatever the column.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (dataModel is RFCurrencyDataModel)
            {
                RFCurrencyDataModel viewModel = dataModel as RFCurrencyDataModel;
                if (viewModel.Id == 0)
                {
                    return false;
                }
                switch (columnName)
                {
                    case "Code":
                        if (viewModel.Code == null || viewModel.Code == string.Empty) { return false; }
                        break;
                    case "Description":
                        if (viewModel.Description == null || viewModel.Description == string.Empty) { return false; }
                        break;
                    case "Symbol":
                        if (viewModel.Symbol == null || viewModel.Symbol == string.Empty) { return false; }
                        break;
                    // Any column other than the three text columns, ExchangeRate included, is
                    // enabled without a value check.
                    default:
                        return true;
                }
                return true;
            }

            return false;
        }
    }
}
