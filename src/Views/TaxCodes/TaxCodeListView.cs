using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.TaxCodes
{
    /// <summary>
    /// Shows all Tax codes in <see cref="View"/> as a table list of Data <see cref="DataModel"/>s
    /// </summary>
    [global::System.Serializable]
    public partial class TaxCodeListView : ReportView
    {
        public TaxCodeListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Headers and bindings are set after base initialisation, so they override the column
        /// definitions from the markup.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            //Replace the column header with the related localisation string of this report
            var colTaxCodeColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxCode_Text");
            if (!string.IsNullOrEmpty(colTaxCodeColumnHeader))
            {
                this.colTaxCode.Header = colTaxCodeColumnHeader;
            }

            //Replace the column header with the related localisation string of this report
            var colTaxTypeColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxType_Text");
            if (!string.IsNullOrEmpty(colTaxTypeColumnHeader))
            {
                this.colTaxType.Header = colTaxTypeColumnHeader;
            }

            //Replace the column header with the related localisation string of this report
            var colTaxCollectedColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxCollected_Text");
            if (!string.IsNullOrEmpty(colTaxCollectedColumnHeader))
            {
                this.colTaxCollected.Header = colTaxCollectedColumnHeader;
            }

            //Replace the column header with the related localisation string of this report
            var colTaxPaidColumnHeader = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxPaid_Text");
            if (!string.IsNullOrEmpty(colTaxPaidColumnHeader))
            {
                this.colTaxPaid.Header = colTaxPaidColumnHeader;
            }

            // Outside Australia the reporting flag column is disabled and left without a binding,
            // so it shows no Y/N values; only the Australian region binds it to
            // IncludeInGstReturn.
            if (RFResourcesProductInfo.Current.ComplianceRegion != VALNEVIK.Huxley.API.Configuration.ComplianceRegion.Australia)
            {
                this.colIsReported.IsEnabled = false;
            }
            else
            {
                // The converter shows true as "Y", false as "N" and a null value as an empty cell.
                var columnIsReportedBinding = new Binding("IncludeInGstReturn") { Converter = new IsReportedFieldValueConverter() };
                this.colIsReported.Binding = columnIsReportedBinding;
            }

            // Rates are bound through the converter so a NaN rate shows as "Cons" instead of a
            // number; every other value is formatted as a percentage.
            var columnsBinding = new Binding("RatePercent") { Converter = new RateFieldValueConverter() };
            this.colTaxRate.Binding = columnsBinding;
        }
        /// <summary>
        /// Opens the clicked tax code read-only. Only data-record clicks on an RFTaxCodeDataModel
        /// row do anything; other drilldowns are ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                var selectedValue = (drillDownArgs as ReportDataRecordDrilldownEventArgs).DataObject;
                RFTaxCodeDataModel taxCodeDataModel = selectedValue as RFTaxCodeDataModel;

                if (taxCodeDataModel != null)
                {
                    var uiViewType = Huxley.UI.API.Base.UIViewType.TaxCode;

                    //By default use the type of the row
                    System.Type businessObjectType = taxCodeDataModel.GetType();
                    var id = taxCodeDataModel.Id;
                    object[] additionalPropertyValues = null;

                    // For the listed text columns an empty cell stops the drilldown, matching
                    // IsCellDrilldownEnable. Columns not listed, such as RatePercent, always open
                    // the tax code.
                    switch ((drillDownArgs as ReportDataRecordDrilldownEventArgs).Column.BindingPathName)
                    {
                        case "Code":
                            if (string.IsNullOrEmpty(taxCodeDataModel.Code)) { return; }
                            break;
                        case "Description":
                            if (string.IsNullOrEmpty(taxCodeDataModel.Description)) { return; }
                            break;
                        case "CodeTypeText":
                            if (string.IsNullOrEmpty(taxCodeDataModel.CodeTypeText)) { return; }
                            break;
                        case "CollectedAccountId":
                            if (string.IsNullOrEmpty(taxCodeDataModel.CollectedAccountId)) { return; }
                            break;
                        case "CollectedAccountName":
                            if (string.IsNullOrEmpty(taxCodeDataModel.CollectedAccountName)) { return; }
                            break;
                        case "PaidAccountID":
                            if (string.IsNullOrEmpty(taxCodeDataModel.PaidAccountID)) { return; }
                            break;
                        case "PaidAccountName":
                            if (string.IsNullOrEmpty(taxCodeDataModel.PaidAccountName)) { return; }
                            break;
                        case "CardRecordID":
                            if (string.IsNullOrEmpty(taxCodeDataModel.CardRecordID)) { return; }
                            break;
                    }

                    // The window is always opened read-only, whichever column was clicked, with
                    // the row's own runtime type and Id.
                    RFDataViewModelFactory.ShowUIWindow(uiViewType, businessObjectType,
                                                id, Huxley.UI.API.Base.EditMode.ReadOnly, additionalPropertyValues);
                }
            }
        }



        /// <summary>
        /// Determines whether the celllink on the cell for the specified column is drilldown enable.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataModel">The data model.</param>
        /// <returns>
        ///   <c>true</c> if [is cell drilldown enable] [the specified column name]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var taxCode = dataModel as RFTaxCodeDataModel;
            if (taxCode != null)
            {
                switch (columnName)
                {
                    case "Code":
                        return !string.IsNullOrEmpty(taxCode.Code);
                    case "Description":
                        return !string.IsNullOrEmpty(taxCode.Description);
                    case "CodeTypeText":
                        return !string.IsNullOrEmpty(taxCode.CodeTypeText);
                    case "RatePercent":
                        return true;
                    case "CollectedAccountId":
                        return !string.IsNullOrEmpty(taxCode.CollectedAccountId);
                    case "CollectedAccountName":
                        return !string.IsNullOrEmpty(taxCode.CollectedAccountName);
                    case "PaidAccountID":
                        return !string.IsNullOrEmpty(taxCode.PaidAccountID);
                    case "PaidAccountName":
                        return !string.IsNullOrEmpty(taxCode.PaidAccountName);
                    case "CardRecordID":
                        return !string.IsNullOrEmpty(taxCode.CardRecordID);
                }
            }
            
            return false;
        }
    }

    /// <summary>
    /// The valueconverter that converts the boolean value to string (Y/N).
    /// </summary>
    public class IsReportedFieldValueConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value must be a bool; any other non-null type throws on the cast.
                return (bool)value ? "Y" : "N";
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the display string unchanged; it is not turned back into a bool.
            return value;
        }

        #endregion
    }

    /// <summary>
    /// The valueconverter that converts the double value to percent.
    /// </summary>
    public class RateFieldValueConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value must be a double. "P4" multiplies by 100 and keeps four decimals in
                // the current culture, so 0.1 shows as about "10.0000 %".
                return Double.IsNaN((double)value) ? "Cons" : ((double)value).ToString("P4");
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the display text unchanged; it is not parsed back into a rate.
            return value;
        }

        #endregion
    }
}
