/*
 * Code-behind for a supplier payments report that decides which row cells can be drilled into and
 * what each drill-down opens. OnReportDrilldown handles only data-record drill-downs and sorts the
 * columns into three sets. Name, address, phone and contact open the supplier card. Credit limit,
 * tax ID, balance and terms open its FinanceAndTerms page, and the custom lists and fields open
 * its Notes page. IsCellDrilldownEnable applies matching emptiness checks so that cells with a
 * missing value are disabled, and SetBaseReportFields sets the date range and the six custom
 * column headers.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentsView.xaml
    /// </summary>
    public partial class SupplierPaymentsView : ReportView
    {
        /// <summary>
        /// Gets the data view model.
        /// </summary>
        /// <value>The data view model.</value>
        protected new SupplierPaymentsDataViewModel DataViewModel => base.DataViewModel as SupplierPaymentsDataViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierPaymentsView" /> class.
        /// </summary>
        public SupplierPaymentsView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Called when [report drilldown].
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs are handled; group header and footer drill-downs pass
            // through with no action.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPaymentsDataModel dataModel = null;
                var cellName = string.Empty;

                // GetDrilldownCellDetails yields the column name and the row; if it fails, nothing
                // opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out cellName, out dataModel))
                {
                    return;
                }

                // A column not named in any case opens nothing.
                switch (cellName)
                {
                    case "Supplier.CardName":
                    case "ViewAddress1":
                    case "Address1.Phone1":
                    case "Address1.ContactName":
                        // Each column opens the card only when its own value exists. ViewAddress1
                        // needs only a non-null Address1, and Phone1 and ContactName check
                        // Address1 before reading it; for example, a row whose Address1 is null
                        // ignores clicks on all three address columns.
                        if (
                            (cellName == "Supplier.CardName" && !string.IsNullOrEmpty(dataModel.Supplier.CardName)) ||
                            (cellName == "ViewAddress1" && dataModel.Address1 != null) ||
                            (cellName == "Address1.Phone1" && dataModel.Address1 != null && !string.IsNullOrEmpty(dataModel.Address1.Phone1)) ||
                            (cellName == "Address1.ContactName" && dataModel.Address1 != null && !string.IsNullOrEmpty(dataModel.Address1.ContactName))
                           )
                        {
                            // The card is opened by the row's own Id, with no CardDetailType
                            // argument.
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, VALNEVIK.Huxley.API.Entities.CardType.Supplier);
                        }
                        break;
                    case "ViewCreditLimit":
                    case "TaxIdNumber":
                    case "ViewBalance":
                    case "Terms":
                        // ViewCreditLimit and ViewBalance always open, while TaxIdNumber and Terms
                        // open only when their text is non-empty.
                        if ((cellName == "TaxIdNumber" && !string.IsNullOrEmpty(dataModel.TaxIdNumber)) ||
                            (cellName == "Terms" && !string.IsNullOrEmpty(dataModel.Terms)) ||
                            cellName == "ViewCreditLimit" || cellName == "ViewBalance"
                            )
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, VALNEVIK.Huxley.API.Entities.CardType.Supplier, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.FinanceAndTerms);
                        break;

                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                        // Each custom list or field column opens the Notes page only when the
                        // matching value on dataModel.Supplier is non-empty.
                        if ((cellName == "Supplier.CustomListValue1" && !String.IsNullOrEmpty(dataModel.Supplier.CustomListValue1)) ||
                            (cellName == "Supplier.CustomListValue2" && !String.IsNullOrEmpty(dataModel.Supplier.CustomListValue2)) ||
                            (cellName == "Supplier.CustomListValue3" && !String.IsNullOrEmpty(dataModel.Supplier.CustomListValue3)) ||
                            (cellName == "Supplier.CustomField1" && !String.IsNullOrEmpty(dataModel.Supplier.CustomField1)) ||
                            (cellName == "Supplier.CustomField2" && !String.IsNullOrEmpty(dataModel.Supplier.CustomField2)) ||
                            (cellName == "Supplier.CustomField3" && !String.IsNullOrEmpty(dataModel.Supplier.CustomField3)))
                        {
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, VALNEVIK.Huxley.API.Entities.CardType.Supplier, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.Notes);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A null row, or one of another type, disables every column. A column not named in the
        /// switch defaults to enabled, which covers ViewCreditLimit and ViewBalance.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rowDataModel = dataModel as RFSupplierPaymentsDataModel;
            if (rowDataModel == null)
                return false;

            switch (columnName)
            {
                case "Supplier.CardName":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                    // Supplier is null-checked before any of its fields are read, so a row without
                    // a supplier disables all seven supplier columns.
                    if (rowDataModel.Supplier == null)
                        return false;
                    if ((columnName == "Supplier.CardName" && string.IsNullOrEmpty(rowDataModel.Supplier.CardName))
                        || (columnName == "Supplier.CustomListValue1" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomListValue1))
                        || (columnName == "Supplier.CustomListValue2" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomListValue2))
                        || (columnName == "Supplier.CustomListValue3" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomListValue3))
                        || (columnName == "Supplier.CustomField1" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomField1))
                        || (columnName == "Supplier.CustomField2" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomField2))
                        || (columnName == "Supplier.CustomField3" && String.IsNullOrEmpty(rowDataModel.Supplier.CustomField3)))
                        return false;
                    else
                        return true;
                case "ViewAddress1":
                case "TaxIdNumber":
                case "Terms":
                case "ViewAmountPaid":
                    // ViewAmountPaid is always disabled because its condition tests no value; the
                    // other three are disabled only when their value is missing.
                    if ((columnName == "ViewAddress1" && rowDataModel.Address1 == null)
                        || (columnName == "TaxIdNumber" && string.IsNullOrEmpty(rowDataModel.TaxIdNumber))
                        || (columnName == "Terms" && string.IsNullOrEmpty(rowDataModel.Terms))
                        || columnName == "ViewAmountPaid")
                        return false;
                    else
                        return true;
                case "Address1.Phone1":
                case "Address1.ContactName":
                    // Address1 is checked first, so Phone1 and ContactName are read only when an
                    // address is present.
                    if (rowDataModel.Address1 == null)
                        return false;
                    else if ((columnName == "Address1.Phone1" && string.IsNullOrEmpty(rowDataModel.Address1.Phone1))
                        || (columnName == "Address1.ContactName" && string.IsNullOrEmpty(rowDataModel.Address1.ContactName)))
                        return false;
                    else
                        return true;
            }
            return true;
        }


        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // Both dates must be present before the casts to DateTime; otherwise the date
                // range is left unset.
                if (DataViewModel.StartDate != null)
                {
                    if (DataViewModel.EndDate != null)
                    {
                        SetReportDateRangeField((DateTime)DataViewModel.StartDate, (DateTime)DataViewModel.EndDate);
                    }
                }
            }

            //Custom List and Field titles
            this.CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(3, 0).ListName;
            // The list headers take ListName from GetCustomLabel with indexes 1 and 2 here,
            // alongside index 0 on the line above; these headers are set even when DataViewModel
            // is null.
            this.CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(3, 1).ListName;
            this.CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(3, 2).ListName;
            // Field headers use the string that GetCustomFieldLabel returns, for indexes 0 to 2,
            // with the same first argument 3 as the list headers.
            this.CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 0);
            this.CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 1);
            this.CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 2);
        }
    }
}
