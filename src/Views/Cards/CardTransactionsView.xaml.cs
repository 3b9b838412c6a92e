/*
 * Code-behind for a card transactions report whose rows are grouped by card. Footer handlers add
 * up the Debit and Credit of each group and format each total in the card's currency.
 * SetBaseReportFields shows the report's date range from the view model. IsCellDrilldownEnable
 * decides per column which cells are clickable, and OnReportDrilldown repeats those same value
 * checks before opening the row's business event. Clicking a group header or footer opens a
 * transaction search window, filtered to the group's card and the report's start and end dates.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    /// <summary>
    /// Interaction logic for CardTransactionsView.xaml
    /// </summary>
    public partial class CardTransactionsView : ReportView
    {
        #region Constructor

        public CardTransactionsView()
        {
            InitializeComponent();

            // The footer text blocks raise Calc when their text is needed, and these handlers fill
            // CalculationOutput for the group being rendered.
            this.totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);
            this.totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Uses an "as" cast, so it is null when DataViewModel is absent or is some other view
        /// model type; the group drill-downs read its dates.
        /// </summary>
        private CardTransactionsDataViewModel CTDataViewModel
        {
            get { return DataViewModel as CardTransactionsDataViewModel; }
        }

        /// <summary>
        /// Sum TotalDebit Calc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Clearing the output first means a null or empty group renders a blank footer rather
            // than keeping earlier text.
            e.CalculationOutput = string.Empty;
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // A null Debit counts as 0, so debits of 100, null and 25.50 give a total of 125.50.
            decimal? totalVal = e.Group.Items.Cast<RFCardTransactionsDataModel>().Sum(a => a.Debit ?? 0);
            // Only the first item's CardCurrency is read, and it is used to format the total for
            // the whole group.
            var cardTransactionsDataModel = e.Group.Items.Cast<RFCardTransactionsDataModel>().FirstOrDefault();
            // Items.Count is already above zero here, so this returns only when the first item is
            // a null reference.
            if (cardTransactionsDataModel == null)
                return;
            
            // The currency and the total are handed to the factory, which produces the footer
            // text; totalVal always has a value because the Sum over non-null selectors never
            // yields null.
            e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(cardTransactionsDataModel.CardCurrency, (decimal)totalVal);
        }

        /// <summary>
        /// Sum TotalCredit Calc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same steps as OnSumTotalDebit, applied to the Credit property.
            e.CalculationOutput = string.Empty;
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // A null Credit counts as 0, so credits of 40, null and 10 give a total of 50.
            decimal? totalVal = e.Group.Items.Cast<RFCardTransactionsDataModel>().Sum(a => a.Credit ?? 0);
            var cardTransactionsDataModel = e.Group.Items.Cast<RFCardTransactionsDataModel>().FirstOrDefault();
            if (cardTransactionsDataModel == null)
                return;

            e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(cardTransactionsDataModel.CardCurrency, (decimal)totalVal);
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Specify the visiblity of the base report fields
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // With no view model, the base report fields are left exactly as they are.
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                CardTransactionsDataViewModel dataViewModel = DataViewModel as CardTransactionsDataViewModel;
                // Both dates are cast explicitly to DateTime, so this expects StartDate and
                // EndDate to hold values when a view model is set.
                SetReportDateRangeField((DateTime)dataViewModel.StartDate, (DateTime)dataViewModel.EndDate);
                // Passes the view model's 13th-period flag to the base view, which decides whether
                // to show the asterisk note.
                SetPeriod13AsteriskNote(dataViewModel.bHas13Period);
            }
        }

#region OnDrilldown handling

        /// <summary>
        /// Determines if the given cell can be drilled down
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        /// N.B. When changing the item drilldown the group total must also be changed & vice versa
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Any model that is not a transaction row falls through to the final return, so it is
            // never drillable.
            var transactionDataModel = dataModel as RFCardTransactionsDataModel;
            if (transactionDataModel != null)
            {
                // Each case is a bound property path, and a cell is enabled only when its value is
                // present; strings must be non-empty, and dates and amounts must be non-null.
                switch (columnName)
                {
                    case "EventId":
                        return !string.IsNullOrEmpty(transactionDataModel.EventId);
                    case "Source":
                        return !string.IsNullOrEmpty(transactionDataModel.Source);
                    case "DateOccurred":
                        return transactionDataModel.DateOccurred != null;
                    case "FormattedAccountNumber":
                        return !string.IsNullOrEmpty(transactionDataModel.FormattedAccountNumber);
                    case "Memo":
                        return !string.IsNullOrEmpty(transactionDataModel.Memo);
                    case "Debit":
                        // HasValue is tested rather than the amount, so a Debit of 0 is still
                        // drillable while a null Debit is not.
                        return transactionDataModel.Debit.HasValue;
                    case "Credit":
                        return transactionDataModel.Credit.HasValue;
                    case "BalanceString":
                        return !string.IsNullOrEmpty(transactionDataModel.BalanceString);
                    case "AmountPaidString":
                        return !string.IsNullOrEmpty(transactionDataModel.AmountPaidString);
                    case "Terms":
                        return !string.IsNullOrEmpty(transactionDataModel.Terms);
                    case "CreditLimitString":
                        return !string.IsNullOrEmpty(transactionDataModel.CreditLimitString);
                    case "TheirInvPONo":
                        return !string.IsNullOrEmpty(transactionDataModel.TheirInvPONo);
                    case "SalespersonName":
                        return !string.IsNullOrEmpty(transactionDataModel.SalespersonName);
                    case "DueDate":
                        return transactionDataModel.DueDate != null;
                    case "PromisedDate":
                        return transactionDataModel.PromisedDate != null;
                    case "CustomList1":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomList1);
                    case "CustomList2":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomList2);
                    case "CustomList3":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomList3);
                    case "CustomField1":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomField1);
                    case "CustomField2":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomField2);
                    case "CustomField3":
                        return !string.IsNullOrEmpty(transactionDataModel.CustomField3);
                    // Address1 exposes four sub-fields but Address2 to Address5 expose only two. A
                    // null address object disables all of its sub-fields before any sub-field is
                    // read.
                    case "Address1.Fax":
                    case "Address1.Address":
                    case "Address1.Phone1":
                    case "Address1.ContactName":
                        if (transactionDataModel.Address1 == null)
                            return false;

                        if (columnName == "Address1.Address")
                            return !string.IsNullOrEmpty(transactionDataModel.Address1.Address);

                        if (columnName == "Address1.ContactName")
                            return !string.IsNullOrEmpty(transactionDataModel.Address1.ContactName);

                        if (columnName == "Address1.Phone1")
                            return !string.IsNullOrEmpty(transactionDataModel.Address1.Phone1);

                        if (columnName == "Address1.Fax")
                            return !string.IsNullOrEmpty(transactionDataModel.Address1.Fax);
                        // Every name that reaches this case is handled by one of the ifs above, so
                        // the break only leads to the final return of false.
                        break;
                    case "Address2.Address":
                    case "Address2.ContactName":
                        if (transactionDataModel.Address2 == null)
                            return false;

                        if (columnName == "Address2.Address")
                            return !string.IsNullOrEmpty(transactionDataModel.Address2.Address);

                        if (columnName == "Address2.ContactName")
                            return !string.IsNullOrEmpty(transactionDataModel.Address2.ContactName);
                        break;
                    case "Address3.Address":
                    case "Address3.ContactName":
                        if (transactionDataModel.Address3 == null)
                            return false;

                        if (columnName == "Address3.Address")
                            return !string.IsNullOrEmpty(transactionDataModel.Address3.Address);

                        if(columnName == "Address3.ContactName")
                            return !string.IsNullOrEmpty(transactionDataModel.Address3.ContactName);
                        break;
                    case "Address4.Address":
                    case "Address4.ContactName":
                        if (transactionDataModel.Address4 == null)
                            return false;

                        if (columnName == "Address4.Address")
                            return !string.IsNullOrEmpty(transactionDataModel.Address4.Address);

                        if(columnName == "Address4.ContactName")
                            return !string.IsNullOrEmpty(transactionDataModel.Address4.ContactName);
                        break;
                    case "Address5.Address":
                    case "Address5.ContactName":
                        if (transactionDataModel.Address5 == null)
                            return false;

                        if (columnName == "Address5.Address")
                            return !string.IsNullOrEmpty(transactionDataModel.Address5.Address);

                        if (columnName == "Address5.ContactName")
                            return !string.IsNullOrEmpty(transactionDataModel.Address5.ContactName);
                        break;
                }
            }
            // Reached for unknown column names, for non-transaction models, and after any break in
            // the switch.
            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // These are declared outside the branches, but only the group header branch assigns
            // type; the footer branch passes dataModelGroup.GetType() directly.
            object[] uiParameters = null;
            Type type = null;

            // Three drill-down kinds are handled: a data record, a group header and a group
            // footer. Any other kind does nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {

                if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
                {
                    RFCardTransactionsDataModel dataModel = null;
                    string drillDownName = string.Empty;
                    // The helper supplies the clicked column name and the row model, and a false
                    // result means there is nothing to open.
                    if (!GetDrilldownCellDetails(drillDownArgs, out drillDownName, out dataModel))
                        return;


                    // This mirrors IsCellDrilldownEnable case by case, so a click on an empty cell
                    // is ignored even if it gets through.
                    switch (drillDownName)
                    {
                        case "EventId":
                            if (string.IsNullOrEmpty(dataModel.EventId))
                                return;
                            break;
                        case "Source":
                            if (string.IsNullOrEmpty(dataModel.Source))
                                return;
                            break;
                        case "DateOccurred":
                            if (dataModel.DateOccurred == null)
                                return;
                            break;
                        case "FormattedAccountNumber":
                            if (string.IsNullOrEmpty(dataModel.FormattedAccountNumber))
                                return;
                            break;
                        case "Memo":
                            if (string.IsNullOrEmpty(dataModel.Memo))
                                return;
                            break;
                        case "Debit":
                            if (!dataModel.Debit.HasValue)
                                return;
                            break;
                        case "Credit":
                            if (!dataModel.Credit.HasValue)
                                return;
                            break;
                        case "BalanceString":
                            if (string.IsNullOrEmpty(dataModel.BalanceString))
                                return;
                            break;
                        case "AmountPaidString":
                            if (string.IsNullOrEmpty(dataModel.AmountPaidString))
                                return;
                            break;
                        case "Terms":
                            if (string.IsNullOrEmpty(dataModel.Terms))
                                return;
                            break;
                        case "CreditLimitString":
                            if (string.IsNullOrEmpty(dataModel.CreditLimitString))
                                return;
                            break;
                        case "TheirInvPONo":
                            if (string.IsNullOrEmpty(dataModel.TheirInvPONo))
                                return;
                            break;
                        case "SalespersonName":
                            if (string.IsNullOrEmpty(dataModel.SalespersonName))
                                return;
                            break;
                        case "DueDate":
                            if (dataModel.DueDate == null)
                                return;
                            break;
                        case "PromisedDate":
                            if (dataModel.PromisedDate == null)
                                return;
                            break;
                        case "CustomList1":
                            if (string.IsNullOrEmpty(dataModel.CustomList1))
                                return;
                            break;
                        case "CustomList2":
                            if (string.IsNullOrEmpty(dataModel.CustomList2))
                                return;
                            break;
                        case "CustomList3":
                            if (string.IsNullOrEmpty(dataModel.CustomList3))
                                return;
                            break;
                        case "CustomField1":
                            if (string.IsNullOrEmpty(dataModel.CustomField1))
                                return;
                            break;
                        case "CustomField2":
                            if (string.IsNullOrEmpty(dataModel.CustomField2))
                                return;
                            break;
                        case "CustomField3":
                            if (string.IsNullOrEmpty(dataModel.CustomField3))
                                return;
                            break;
                        case "Address1.Fax":
                        case "Address1.Address":
                        case "Address1.Phone1":
                        case "Address1.ContactName":
                            if (dataModel.Address1 == null)
                                return;

                            if (drillDownName == "Address1.Address")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address1.Address))
                                    return;
                            }
                            else if (drillDownName == "Address1.ContactName")
                            {
                                if(string.IsNullOrEmpty(dataModel.Address1.ContactName))
                                    return;
                            }
                            else if (drillDownName == "Address1.Phone1")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address1.Phone1))
                                    return;
                            }
                            else if (drillDownName == "Address1.Fax")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address1.Fax))
                                    return;
                            }
                            break;
                        case "Address2.Address":
                        case "Address2.ContactName":
                            if (dataModel.Address2 == null)
                                return;

                            if (drillDownName == "Address2.Address")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address2.Address))
                                    return;
                            }
                            else
                            {
                                // Only Address2.Address and Address2.ContactName reach this case,
                                // so this else branch is the ContactName check.
                                if (string.IsNullOrEmpty(dataModel.Address2.ContactName))
                                    return;
                            }
                            break;
                        case "Address3.Address":
                        case "Address3.ContactName":
                            if (dataModel.Address3 == null)
                                return;

                            if (drillDownName == "Address3.Address")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address3.Address))
                                    return;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(dataModel.Address3.ContactName))
                                    return;
                            }
                            break;
                        case "Address4.Address":
                        case "Address4.ContactName":
                            if (dataModel.Address4 == null)
                                return;

                            if (drillDownName == "Address4.Address")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address4.Address))
                                    return;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(dataModel.Address4.ContactName))
                                    return;
                            }
                            break;
                        case "Address5.Address":
                        case "Address5.ContactName":
                            if (dataModel.Address5 == null)
                                return;

                            if (drillDownName == "Address5.Address")
                            {
                                if (string.IsNullOrEmpty(dataModel.Address5.Address))
                                    return;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(dataModel.Address5.ContactName))
                                    return;
                            }
                            break;
                        // Columns with no case here cannot drill down, matching the false result
                        // for unknown names in IsCellDrilldownEnable.
                        default:
                            //do nothing because there is no drill down
                            return;
                    }

                    // Every accepted column opens the same target, the row's business event by
                    // BusEventId, whichever column was clicked.
                    VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusEventId);
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
                {
                    // Unlike the footer path, a header drill-down also requires the sender to be
                    // an RFTextBlock whose drill-down is enabled.
                    RFTextBlock senderObject = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                    if (senderObject == null || senderObject.IsDrillDownEnabled == false)
                        return;

                    RFCardTransactionsGroupDataModel dataModelGroup = null;
                    // The helper resolves the group model for the clicked header, and a false
                    // result stops the drill-down.
                    if (!GetDrilldownGroup(drillDownArgs, out dataModelGroup))
                        return;

                    UIViewType viewType = UIViewType.TransactionsFind;
                    int intId = dataModelGroup.Id;
                    type = dataModelGroup.GetType();

                    // The search is limited to the group's card and to the same period as the
                    // report, taken from CTDataViewModel.
                    FindTransactionsSearchFilter filter = new FindTransactionsSearchFilter
                        {
                            CardID = dataModelGroup.Id,
                            FromDate = CTDataViewModel.StartDate,
                            ToDate = CTDataViewModel.EndDate
                        };
                    // The filter comes first, followed by the search type of transaction lines.
                    uiParameters = new object[] { filter, FindTransactionsType.TransactionLines };
                    new EntityInfo(dataModelGroup.GetType(), intId, EditMode.View, uiParameters);

                    // Opens the transaction search window in view mode, using the group's Id and
                    // model type.
                    RFDataViewModelFactory.ShowUIWindow(viewType, type, intId, EditMode.View, uiParameters);
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter)
            {
                if (drillDownArgs is ReportGroupFooterDrilldownEventArgs)
                {
                    RFCardTransactionsGroupDataModel dataModelGroup = null;
                    // Resolves the group from the footer instead of the header, then builds the
                    // same card and date filter as the header path.
                    if (!GetDrilldownGroupFooter(drillDownArgs, out dataModelGroup))
                        return;

                    UIViewType viewType = UIViewType.TransactionsFind;
                    FindTransactionsSearchFilter filter = new FindTransactionsSearchFilter
                    {
                        CardID = dataModelGroup.Id,
                        FromDate = CTDataViewModel.StartDate,
                        ToDate = CTDataViewModel.EndDate
                    };
                    uiParameters = new object[] { filter, FindTransactionsType.TransactionLines };
                    new EntityInfo(dataModelGroup.GetType(), dataModelGroup.Id, EditMode.View, uiParameters);

                    // The result matches the header drill-down: the same view type, filter and
                    // parameters for this group's card.
                    RFDataViewModelFactory.ShowUIWindow(viewType, dataModelGroup.GetType(), dataModelGroup.Id, EditMode.View, uiParameters);
                }
            }
        }

#endregion

        #endregion

    }
}
