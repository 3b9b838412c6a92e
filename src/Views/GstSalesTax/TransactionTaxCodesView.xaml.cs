/*
 * Code-behind for the transaction tax codes report. It fills the base report's date range field,
 * using the current client time when either date is null. It also sets the period 13 asterisk note
 * from the view model's option. Cell drilldowns open the business event behind the clicked row.
 * This is allowed only for a listed set of columns, and only when that cell's value is non-empty
 * or non-zero. IsCellDrilldownEnable applies the same per-column tests, so the cells marked
 * drillable match the cells that open a window.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.FilterDefinition.Base;
using VALNEVIK.Huxley.RF.Core.Services.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Controls.Filters;
using VALNEVIK.Huxley.RF.Core.Services.Helpers.FilterHelpers;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades;
using VALNEVIK.Huxley.UI.Model.Facades.EditAddBusinessEventPresentation;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.Model.MVPViewModels;
using VALNEVIK.Huxley.UI.Presentation.Facades.RecentlyUsed;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
    /// <summary>
    /// Interaction logic for TransactionTaxCodesView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class TransactionTaxCodesView : ReportView
    {
        ///<summary>
        /// Constructor of the Transaction Taxcodes Report
        ///</summary>
        public TransactionTaxCodesView()
        {
            InitializeComponent();
        }
        #region Properties

        ///<summary>
        /// Returns TransactionTaxCodesDataViewModel as TaxDataViewModel
        ///</summary>
        private TransactionTaxCodesDataViewModel TaxDataViewModel
        {
            get
            {
                // Yields null when no view model is attached or when it is of another type.
                return DataViewModel as TransactionTaxCodesDataViewModel;
            }
        }
        #endregion

        #region Overrides

        ///<summary>
        /// Sets base class fields (e.g. start date, end date, etc)
        ///</summary>
        protected override void SetBaseReportFields()
        {
            if (TaxDataViewModel == null) return;
            
            // Each missing date falls back to the current client time on its own. If only
            // StartDate is null, the range runs from now to EndDate.
            SetReportDateRangeField(TaxDataViewModel.StartDate ?? DateUtility.NowForClient(), TaxDataViewModel.EndDate ?? DateUtility.NowForClient());
            // Any P13Option other than Hide turns the asterisk note on.
            SetPeriod13AsteriskNote(TaxDataViewModel.P13Option != Period13Options.Hide);
        }

        /// <summary>
        /// Override Report Drilldown for data record events
        /// </summary>
        /// <param name="drillDownArgs">Drill Down Arguments</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data record drilldowns are handled; header and footer drilldowns are ignored by
            // this view.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs as ReportDataRecordDrilldownEventArgs != null)
            {
                RFTransactionTaxCodesDataModel dataReocrd = null;
                string fName = string.Empty;
                // Uses the base ReportView lookup directly to get the column name and the typed
                // record; if it fails, nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out fName, out dataReocrd)) return;

                {
                    // Each listed column needs a non-empty string or a non-zero amount before the
                    // event window opens. These are the same tests IsCellDrilldownEnable uses.
                    switch (fName)
                    {
                        case "EventId":
                            if (string.IsNullOrEmpty(dataReocrd.EventId))
                                return;
                            break;
                        case "Source":
                            if (string.IsNullOrEmpty(dataReocrd.Source))
                                return;
                            break;
                        case "DateOccurred":
                            if (Convert.ToDateTime(dataReocrd.DateOccurred) == null)
                                return;
                            break;
                        case "Memo":
                            if (string.IsNullOrEmpty(dataReocrd.Memo))
                                return;
                            break;
                        case "Debit":
                            // Decimal equality ignores scale, so 0.0M here and 0.00M under Credit
                            // both test for zero.
                            if (dataReocrd.Debit == 0.0M)
                                return;
                            break;
                        case "Credit":
                            if (dataReocrd.Credit == 0.00M)
                                return;
                            break;
                        case "AccountTax":
                            if (string.IsNullOrEmpty(dataReocrd.AccountTax))
                                return;
                            break;
                        case "EnteredTax":
                            if (string.IsNullOrEmpty(dataReocrd.EnteredTax))
                                return;
                            break;
                        case "DefaultTax":
                            if (string.IsNullOrEmpty(dataReocrd.DefaultTax))
                                return;
                            break;
                        case "Origin":
                            if (string.IsNullOrEmpty(dataReocrd.Origin))
                                return;
                            break;
                        case "UserId":
                            if (string.IsNullOrEmpty(dataReocrd.UserId))
                                return;
                            break;
                        // Columns not listed here never open a window.
                        default:
                            return;
                    }
                    // Whichever column was clicked, the window opens the business event identified
                    // by the row's Id.
                    RFDataViewModelFactory.ShowBusinessEventUIView(dataReocrd.Id);
                }
            }
        }

        /// <summary>
        /// Is cell drilldown enable
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <param name="dataModel">Data Context</param>
        /// <returns>true or false</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // A data model of any other type, or null, makes every column non-drillable.
            var datModel = dataModel as RFTransactionTaxCodesDataModel;
            if (datModel != null)
            {
                switch (columnName)
                {
                    case "EventId":
                        return !string.IsNullOrEmpty(datModel.EventId);
                    case "Source":
                        return !string.IsNullOrEmpty(datModel.Source);
                    case "DateOccurred":
                        return (Convert.ToDateTime(datModel.DateOccurred) != null) ? true : false;
                    case "Memo":
                        return !string.IsNullOrEmpty(datModel.Memo);
                    case "Debit":
                        return datModel.Debit != 0.0M;
                    case "Credit":
                        return datModel.Credit != 0.00M;
                    case "AccountTax":
                        return !string.IsNullOrEmpty(datModel.AccountTax);
                    case "EnteredTax":
                        return !string.IsNullOrEmpty(datModel.EnteredTax);
                    case "DefaultTax":
                        return !string.IsNullOrEmpty(datModel.DefaultTax);
                    case "Origin":
                        return !string.IsNullOrEmpty(datModel.Origin);
                    case "UserId":
                        return !string.IsNullOrEmpty(datModel.UserId);
                }
            }
            return false;
        }

        #endregion
    }
}
