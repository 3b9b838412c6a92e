/*
 * Shows an employment details report whose grid rows are never displayed. Headers are turned off,
 * each row is collapsed as it is generated, and each printed item container is collapsed too. The
 * header text is bound to an employment payment details string on the view model. Drill-down from
 * a group footer opens the employment details window for that footer's model id. A long per-column
 * switch decides which cells can be drilled into: a cell qualifies only when its field holds a
 * value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class EmploymentDetailsView : Base.ReportView, INonTableReportView
    {

        /// <summary>
        /// Hides the base property behind a cast. The result is null when the base view model is
        /// absent or of another type, and then SetBaseReportFields leaves the date range field
        /// untouched.
        /// </summary>
        protected EmploymentDetailsDataViewModel DataViewModel => base.DataViewModel as EmploymentDetailsDataViewModel;

        public EmploymentDetailsView()
        {
            InitializeComponent();

            // With headers hidden, the grid shows no column or row header area.
            ReportDataListView.HeadersVisibility = DataGridHeadersVisibility.None;

            // The handler is attached once in the constructor, so every row the grid generates
            // from then on passes through it.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
        }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Only the row container is collapsed; the item stays in the bound collection, so
            // grouping, footers and drill-down data still see it.
            e.Row.Visibility = Visibility.Collapsed;
        }

        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // This is the print counterpart of the LoadingRow handler: each printed item container
            // is collapsed, so printed output matches the screen.
            pe.Container.Visibility = Visibility.Collapsed;
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                // The path string is matched by name against the view model property. It must keep
                // exactly this spelling, or the field shows no text, because WPF binding failures
                // do not throw.
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("EmployementPaymentDetails") { Source = DataViewModel });
            }
        }

        override internal void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFEmploymentDetailsDataModel groupmployeeFooter;

            // When the helper cannot supply a footer model for this drill-down, no window is
            // opened.
            if (!GetDrilldownGroupFooter(drillDownArgs, out groupmployeeFooter))
                return;

            UIViewType ViewType = UIViewType.Employment_Details;
            // This is the runtime type of the footer model, so a derived model type is passed as
            // itself rather than as the declared base type.
            Type DataModelType = groupmployeeFooter.GetType();
            int id = groupmployeeFooter.Id;
            object[] args = null;
            // These arguments tell the window to open on the payroll card at its summary detail.
            args = new object[] { CardType.Payroll, CardDetailType.Summary };
            // Opens the employment details window in view mode for the footer model's id.
            RFDataViewModelFactory.ShowUIWindow(
                ViewType,
                DataModelType,
                id,
                EditMode.View,
                args);
        }

        /// <summary>
        /// Returns true only when the row is an employment details model and the named column's
        /// field has a value. Null or other model types, and column names not listed, return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFEmploymentDetailsDataModel employee = dataModel as RFEmploymentDetailsDataModel;

            if (employee == null)
                return false;

            switch (columnName)
            {
                case "Name":
                    return !string.IsNullOrEmpty(employee.Name);
                case "StatusText":
                    return !string.IsNullOrEmpty(employee.Name);
                case "CardID":
                    return !string.IsNullOrEmpty(employee.CardID);
                // All eight first-address columns share one null check, so a missing Address1
                // disables every one of them. Each column name then returns its own emptiness
                // test.
                case "Address1.Address":
                case "Address1.Country":
                case "Address1.Phone1":
                case "Address1.Phone2":
                case "Address1.Phone3":
                case "Address1.Fax":
                case "Address1.Email":
                case "Address1.WebAddress":
                    if (employee.Address1 == null)
                        return false;
                    if (columnName == "Address1.Address")
                        return !string.IsNullOrEmpty(employee.Address1.Address);
                    if (columnName == "Address1.Country")
                        return !string.IsNullOrEmpty(employee.Address1.Country);
                    if (columnName == "Address1.Phone1")
                        return !string.IsNullOrEmpty(employee.Address1.Phone1);
                    if (columnName == "Address1.Phone2")
                        return !string.IsNullOrEmpty(employee.Address1.Phone2);
                    if (columnName == "Address1.Phone3")
                        return !string.IsNullOrEmpty(employee.Address1.Phone3);
                    if (columnName == "Address1.Fax")
                        return !string.IsNullOrEmpty(employee.Address1.Fax);
                    if (columnName == "Address1.Email")
                        return !string.IsNullOrEmpty(employee.Address1.Email);
                    if (columnName == "Address1.WebAddress")
                        return !string.IsNullOrEmpty(employee.Address1.WebAddress);
                    // This break is reached only if none of the inner tests matched, which leads
                    // to the final false.
                    break;
                case "EmployeeGender":
                    // This field is tested through its text form, so the cell is enabled whenever
                    // ToString yields non-empty text.
                    return !string.IsNullOrEmpty(employee.EmployeeGender.ToString());
                case "DateOfBirth":
                    // Dates only need to be present; any non-null value enables the cell.
                    return employee.DateOfBirth != null;
                case "Salutation":
                    return !string.IsNullOrEmpty(employee.Salutation);
                case "TaxFileNumber":
                    return !string.IsNullOrEmpty(employee.TaxFileNumber);
                case "StartDate":
                    return employee.StartDate != null;
                case "EmploymentClassification":
                    return !string.IsNullOrEmpty(employee.EmploymentClassification);
                case "EmploymentBasis":
                    return !string.IsNullOrEmpty(employee.EmploymentBasis.ToString());
                case "EmploymentCategory":
                    return !string.IsNullOrEmpty(employee.EmploymentCategory.ToString());
                case "EmploymentStatus":
                    return !string.IsNullOrEmpty(employee.EmploymentStatus.ToString());
                case "PaymentMethod":
                    return !string.IsNullOrEmpty(employee.PaymentMethod.ToString());
                case "PayFrequency":
                    return !string.IsNullOrEmpty(employee.PayFrequency.ToString());
                case "PayPeriodHours":
                    // Numeric fields treat zero as empty. For example, a PayPeriodHours of 0
                    // disables drill-down even when zero is the real value.
                    return employee.PayPeriodHours != 0;
                case "PayBasis":
                    return !string.IsNullOrEmpty(employee.PayBasis.ToString());
                case "TaxScale":
                    return !string.IsNullOrEmpty(employee.TaxScale);
                case "TotalRebates":
                    return employee.TotalRebates != 0;
                case "HourlyRate":
                    return employee.HourlyRate != 0;
                case "AnnualSalary":
                    return employee.AnnualSalary != 0;
                case "ExtraTax":
                    return employee.ExtraTax != 0;
                case "SuperannuationFund":
                    return !string.IsNullOrEmpty(employee.SuperannuationFund);
                case "SuperannuationFundMembershipNumber":
                    return !string.IsNullOrEmpty(employee.SuperannuationFundMembershipNumber);
                // The second address follows the same pattern as the first: one null check for all
                // eight columns, then a per-column emptiness test.
                case "Address2.Address":
                case "Address2.Country":
                case "Address2.Phone1":
                case "Address2.Phone2":
                case "Address2.Phone3":
                case "Address2.Fax":
                case "Address2.Email":
                case "Address2.WebAddress":
                    if (employee.Address2 == null)
                        return false;
                    if (columnName == "Address2.Address")
                        return !string.IsNullOrEmpty(employee.Address2.Address);
                    if (columnName == "Address2.Country")
                        return !string.IsNullOrEmpty(employee.Address2.Country);
                    if (columnName == "Address2.Phone1")
                        return !string.IsNullOrEmpty(employee.Address2.Phone1);
                    if (columnName == "Address2.Phone2")
                        return !string.IsNullOrEmpty(employee.Address2.Phone2);
                    if (columnName == "Address2.Phone3")
                        return !string.IsNullOrEmpty(employee.Address2.Phone3);
                    if (columnName == "Address2.Fax")
                        return !string.IsNullOrEmpty(employee.Address2.Fax);
                    if (columnName == "Address2.Email")
                        return !string.IsNullOrEmpty(employee.Address2.Email);
                    if (columnName == "Address2.WebAddress")
                        return !string.IsNullOrEmpty(employee.Address2.WebAddress);
                    break;
                case "CustomList1":
                    return !string.IsNullOrEmpty(employee.CustomList1);
                case "CustomList2":
                    return !string.IsNullOrEmpty(employee.CustomList2);
                case "CustomList3":
                    return !string.IsNullOrEmpty(employee.CustomList3);
                case "CustomField1":
                    return !string.IsNullOrEmpty(employee.CustomField1);
                case "CustomField2":
                    return !string.IsNullOrEmpty(employee.CustomField2);
                case "CustomField3":
                    return !string.IsNullOrEmpty(employee.CustomField3);
                case "TerminationDate":
                    return employee.TerminationDate != null;
                case "TerminatedBy":
                    return !string.IsNullOrEmpty(employee.TerminatedBy);
                case "MethodOfTermination":
                    return !string.IsNullOrEmpty(employee.MethodOfTermination);
                case "TerminationReason":
                    return !string.IsNullOrEmpty(employee.TerminationReason);
            }

            // Reached for unknown column names and after either address block breaks out.
            return false;
        }

    }
}
