/*
 * Prepaid transactions exceptions report. It shows the selected date range in the header, relabels
 * two invoice-number columns by compliance region or product, and lets a clicked row cell open the
 * business event it came from. ReportView calls IsCellDrilldownEnable to mark clickable cells and
 * OnReportDrilldown on a click, and both rely on rows being
 * RFExceptionsPrepaidTransactionsDataModel.
 */
#region

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Core.Presentation.Formatters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    public partial class ExceptionsPrepaidTransactionsView : ReportView
    {
        #region Constructors

        public ExceptionsPrepaidTransactionsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typed view of the base view model that is null when the base holds another type, in
        /// which case SetBaseReportFields skips all header work.
        /// </summary>
        protected ExceptionsPrepaidTransactionsDataViewModel DataViewModel => base.DataViewModel as ExceptionsPrepaidTransactionsDataViewModel;

        #endregion

        #region Overrides

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;

                ExceptionsPrepaidTransactionsDataViewModel dataViewModel = DataViewModel;
                // A missing start or end date leaves that side blank, so a range with no start
                // date reads as " To " followed by the end date in short date form.
                string startDateStr = dataViewModel.StartDate.HasValue ? dataViewModel.StartDate.Value.ToShortDateString() : string.Empty;
                string endDateStr = dataViewModel.EndDate.HasValue ? dataViewModel.EndDate.Value.ToShortDateString() : string.Empty;
                ReportDateRangeField.Text = string.Format("{0} To {1}", startDateStr, endDateStr);

                // The JA region check wins over the product check: in that region only the InvPONo
                // header changes, and when neither condition matches, both headers keep the text
                // they already have.
                if (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.JA)
                {
                    InvPONo.Header = "ID No.";
                }
                else if (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Accounting)
                {
                    InvPONo.Header = "Invoice No.";
                    TheirInvPONo.Header = "Their Inv No.";
                }
            }
        }

        //Drilldown event handling
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            //Click through to the detail transaction record
            string columnName = string.Empty;
            RFExceptionsPrepaidTransactionsDataModel dataModel;
            // Stops when GetDrilldownCellDetails cannot resolve the clicked column and row;
            // otherwise the row's Id names the business event to open.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                return;

            RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataModelList = dataModel as RFExceptionsPrepaidTransactionsDataModel;

            if (dataModelList != null)
            {
                // Because the default case also returns true, Memo and TheirInvPONo are the only
                // columns that can be unclickable, and only when they are empty; a row of any
                // other type is never clickable.
                switch (columnName)
                {
                    case "DateOccured":
                    case "Source":
                    case "InvPONo":
                    case "CardName":
                    case "AmountString":
                    case "Paid":
                        return true;

                    case "Memo":
                        return !string.IsNullOrEmpty(dataModelList.Memo);

                    case "TheirInvPONo":
                        return !string.IsNullOrEmpty(dataModelList.TheirInvPONo);

                    default:
                        return true;
                }
            }

            return false;
        }
        #endregion
    }
}
