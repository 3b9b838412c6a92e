/*
 * Code-behind for a card detail report that shows card fields without ever showing the rows of its
 * data grid. The constructor hides the grid's headers and collapses each row as it loads.
 * OnReportDataItemPrinting collapses each printed item container in the same way. Column headers
 * for the two tax-code columns come from localised text when a lookup returns any. A drill-down on
 * a group footer field opens the company information window for three company-level fields, and
 * the card's profile window for every other field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    /// <summary>
    /// Interaction logic for CardDetailListView.xaml
    /// </summary>
    [Serializable]
    public partial class CardDetailListView : ReportView, INonTableReportView
    {
        #region Constructor

        public CardDetailListView()
        {
            InitializeComponent();

            // Header suppression and the LoadingRow handler work together, so the grid keeps its
            // bound items but none of them is visible on screen.
            ReportDataListView.HeadersVisibility = DataGridHeadersVisibility.None;
            ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

            // If the localised lookup returns null or empty, the header defined in XAML is kept
            // rather than being blanked.
            string freightTaxCodeHeader = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxCode");
            if (!string.IsNullOrEmpty(freightTaxCodeHeader))
                col_FreightTaxCode.Header = freightTaxCodeHeader;

            string taxCodeHeader = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCode_String");
            if (!string.IsNullOrEmpty(taxCodeHeader))
                col_TaxCode.Header = taxCodeHeader;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Hides every row of the underlying data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Applied to every row, with no check on the row's item, so the grid never shows a
            // data row.
            e.Row.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Hides the printed data item container
        /// </summary>
        /// <param name="pe"></param>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // Mirrors the row collapsing for printing, so printed output also shows no per-item
            // containers.
            pe.Container.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the company or card window for the drilled down footer field
        /// </summary>
        /// <param name="drillDownArgs"></param>
        internal override void OnReportFooterDrilldown(ReportGroupFooterDrilldownEventArgs drillDownArgs)
        {
            // Both checks must pass or nothing opens: the clicked text block must be present and
            // the group item must be a card detail model.
            if (drillDownArgs.TextBlockExObject != null && drillDownArgs.GroupByItem is RFCardDetailDataModel)
            {
                RFCardDetailDataModel cardDetail = (RFCardDetailDataModel)drillDownArgs.GroupByItem;
                object[] uiParameters;
                string dataProperty = drillDownArgs.TextBlockExObject.DataProperty;

                // These three bound properties are treated as company data rather than card data,
                // so they open the company information window instead of the card.
                if (dataProperty == "UseTaxCodeText" || dataProperty == "ABNNumber" || dataProperty == "ABNBranch")
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.CompanyInformation, typeof(ICompany), 1, EditMode.View, null);
                    return;
                }

                // The card's type and the Profile detail tab are passed as UI parameters, and the
                // card's Id selects which card the window opens.
                uiParameters = new object[] { cardDetail.Type, CardDetailType.Profile };
                RFDataViewModelFactory.ShowUIWindow(UIViewType.CardDetail, typeof(ICard), cardDetail.Id, EditMode.View, uiParameters);
            }
        }

        #endregion
    }
}
