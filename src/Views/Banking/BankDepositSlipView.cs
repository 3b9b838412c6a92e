/*
 * Drives the bank deposit slip report view: it fills group footer texts, sets the date range and
 * period-13 note from the data view model, decides which cells and group headers open other
 * windows, and adjusts spacing when the report is exported as text. The constructor hooks three
 * footer Calc events, which hand each handler the group being totalled. Data-cell drilldown first
 * runs the cell through IsCellDrilldownEnable before opening the business event. For group
 * headers, the type of the grouping item decides whether an account window or a deposit slip
 * window opens. Text export keeps the last header and footer group property names in two fields,
 * so the lines it inserts depend on the order in which rows are exported.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    /// <summary>
    ///     Represents the UI for the Bank Deposit Slip Report with dependence in MVC framework
    /// </summary>
    [System.Serializable]
    public partial class BankDepositSlipView : ReportView
    {
        /// <summary>
        /// Group property name of the last exported group header row. OnExportTextRow compares
        /// against it to choose spacing, and clears it whenever a row is neither a header nor a
        /// footer.
        /// </summary>
        private string previousHeaderGroupName = string.Empty;

        /// <summary>
        /// Same idea for group footers. An empty value means the previous row was not a footer, so
        /// the first PMethod_Description footer after it always gets a line inserted.
        /// </summary>
        private string previousFooterGroupName = string.Empty;

        /// <summary>
        ///     Initializes a new instance of the <see cref="T:Banking.BankDepositSlipView" /> class.
        /// </summary>
        public BankDepositSlipView()
            : base()
        {
            InitializeComponent();

            // These three footer fields get their text from the handlers below rather than from
            // bindings. They can only be hooked after InitializeComponent has created the fields.
            TotalItemDesc.Calc += TotalItemDesc_Calc;
            TotalItem.Calc     += TotalItem_Calc;
            TotalDesc.Calc     += TotalDesc_Calc;
        }

        /// <summary>
        ///     Gets the data view model.
        /// </summary>
        protected new BankDepositSlipDataViewModel DataViewModel =>
            base.DataViewModel as BankDepositSlipDataViewModel;

        /// <summary>
        /// Produces "&lt;group name&gt; Total:", so a group named Cash gives "Cash Total:". When no
        /// group is supplied the output is left as the event arrived.
        /// </summary>
        private void TotalDesc_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            e.CalculationOutput = $"{e.Group.Name} Total:";
        }

        /// <summary>
        /// Like TotalDesc_Calc, a missing group leaves the output untouched.
        /// </summary>
        private void TotalItemDesc_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            // A null or empty group name falls back to the plain label.
            if (string.IsNullOrEmpty(e.Group.Name?.ToString()))
            {
                e.CalculationOutput = $"Total Items:";
                return;
            }

            // For a group named Cash this yields "Total Cash Items:".
            e.CalculationOutput = $"Total {e.Group.Name} Items:";
        }

        /// <summary>
        /// Shows the group's ItemCount. With no group the footer is set to 0 rather than left
        /// unset, unlike the two label handlers.
        /// </summary>
        private void TotalItem_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                e.CalculationOutput = 0;
                return;
            }

            e.CalculationOutput = e.Group.ItemCount;
        }

        /// <summary>
        ///     Set report fields base on the data view model.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Acts only once a BankDepositSlipDataViewModel is attached; otherwise the date range
            // and period-13 note keep whatever they held before.
            if (DataViewModel != null &&
                DataViewModel != null)
            {
                SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                SetPeriod13Note(DataViewModel.Has13PeriodTransaction);
            }
        }

        /// <summary>
        ///     Method is invoked when and attached <see cref="P:DataViewModel" />'s data set has changed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base class handles the change first, and the table is rebuilt only when a data
            // context is present. Clearing the context leaves the existing table in place.
            base.OnViewDataContextChanged(e);

            if (this.DataContext != null)
            {
                InitialiseReportTable(false);
            }
        }

        /// <summary>
        ///     Determins if cell is able to see drilldown.
        /// </summary>
        /// <param name="columnName">Column name of cell dataitem/textblock.</param>
        /// <param name="dataModel">Data model attached to the cell.</param>
        /// <returns>True if drilldown is able to show, other wise false.</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Anything that is not an RFBankDepositSlipDataModel, including null, cannot be
            // drilled into.
            var dataItem = dataModel as RFBankDepositSlipDataModel;

            if (dataItem == null)
            {
                return false;
            }
            switch (columnName)
            {
                case "BEvent_Description":
                case "PDetail_BankNumber":
                case "BEvent_DateOccured":
                case "PDetail_CardNumber":
                case "PDetail_Name":
                case "PDetail_AccountNumber":
                case "PMethod_Description":
                case "BEvent_CachedAmount":
                case "CardName":
                case "PDetail_Notes":
                case "PDatail_CardName":
                case "PDetail_AuthCode":
                case "PDetail_ChequeNo":
                case "BEvent_Memo":

                    // Text columns are clickable only when their value is non-empty.
                    // BEvent_DateOccured and BEvent_CachedAmount have no check here, so they are
                    // clickable on every deposit slip row. Columns outside the list, such as total
                    // cells, fall to default and return false.
                    if (columnName == "BEvent_Description" && string.IsNullOrEmpty(dataItem.BEvent_Description) ||
                        columnName == "PDetail_Name" && string.IsNullOrEmpty(dataItem.PDetail_Name) ||
                        columnName == "PDetail_BankNumber" && string.IsNullOrEmpty(dataItem.PDetail_BankNumber) ||
                        columnName == "PDetail_AccountNumber" && string.IsNullOrEmpty(dataItem.PDetail_AccountNumber) ||
                        columnName == "PMethod_Description" && string.IsNullOrEmpty(dataItem.PMethod_Description) ||
                        columnName == "CardName" && string.IsNullOrEmpty(dataItem.CardName) ||
                        columnName == "PDetail_Notes" && string.IsNullOrEmpty(dataItem.PDetail_Notes) ||
                        columnName == "PDetail_CardNumber" && string.IsNullOrEmpty(dataItem.PDetail_CardNumber) ||
                        columnName == "PDatail_CardName" && string.IsNullOrEmpty(dataItem.PDatail_CardName) ||
                        columnName == "PDetail_AuthCode" && string.IsNullOrEmpty(dataItem.PDetail_AuthCode) ||
                        columnName == "PDetail_ChequeNo" && string.IsNullOrEmpty(dataItem.PDetail_ChequeNo) ||
                        columnName == "BEvent_Memo" && string.IsNullOrEmpty(dataItem.BEvent_Memo))
                    {
                        return false;
                    }

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        ///     Invert by the drilldown event, handle the drilldown events for any drilldown fire.
        /// </summary>
        /// <param name="drillDownArgs">Drilldown event argument with drilled data.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Data rows: GetDrilldownCellDetails supplies the clicked column and its model. The
            // cell must pass the same rule that marks it clickable before the business event with
            // the row's Id is opened.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFBankDepositSlipDataModel modelAttached = null;
                string columnName                 = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out modelAttached))
                {
                    return;
                }

                if (!IsCellDrilldownEnable(columnName, modelAttached))
                {
                    return;
                }

                RFDataViewModelFactory.ShowBusinessEventUIView(modelAttached.Id);
                return;
            }

            // Group headers: only text blocks flagged for drilldown react, and the type of the
            // grouping item picks the window.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader
                && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                var groupHeaderText = ((ReportGroupHeaderDrilldownEventArgs) drillDownArgs).Sender as RFTextBlock;

                if (groupHeaderText == null || !groupHeaderText.IsDrillDownEnabled)
                {
                    return;
                }

                RFBankDepositSlipDataModel modelAttached = null;

                var drilldownArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                if (drilldownArgs != null &&
                    drilldownArgs.GroupByItem is RFBankDepositSlipAccountGroupingDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out modelAttached))
                    {
                        return;
                    }

                    object[] parameters = new object[] { AccountDetailType.Transactions };
                    // Header items are shown as copies that carry the item's name in Tag.
                    var headerItemName = groupHeaderText.Tag as string ?? groupHeaderText.Name;
                    // A header item whose name contains "firstLine" opens the account on its
                    // Transactions page; any other name switches the parameter to Summary.
                    if (headerItemName.IndexOf("firstLine") < 0)
                    {
                        parameters = new object[] { AccountDetailType.Summary };
                    }

                    VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Account, typeof(IAccount), modelAttached.AccountID, EditMode.Read, parameters);
                    return;
                }

                if (drilldownArgs != null &&
                    drilldownArgs.GroupByItem is RFBankDepositSlipEventGroupingDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out modelAttached))
                    {
                        return;
                    }
                    // An event grouping with no model, or with an id below 1, has no deposit slip
                    // to open, so the click is ignored.
                    if (modelAttached.DepositEventGroupingDataModel == null ||
                        modelAttached.DepositEventGroupingDataModel.Id < 1)
                    {
                        return;
                    }
                    VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.BankDepositSlip, modelAttached.GetType(),
                                                        modelAttached.DepositEventGroupingDataModel.Id, EditMode.Read, null);
                }

                return;
            }
        }

        /// <summary>
        ///     Callback method for custom export of the Report Row.
        /// </summary>
        /// <param name="args"></param>
        public override void OnExportTextRow(TextExportEventArgs args)
        {
            // A deposit event header gets a line inserted ahead of it when it directly follows an
            // account header. It gets a line appended after its text when it follows another
            // deposit event header. Either way its property name is then remembered for the next
            // row.
            if (args.Type == ContentTypes.GroupHeader)
            {
                var groupHeader = (GroupHeaderMatrixCell)args.Cells.FirstOrDefault();

                if (groupHeader == null)
                {
                    return;
                }

                if ((groupHeader.GroupPropertyName == "DepositEventGroupingDataModel") &&
                    (this.previousHeaderGroupName == "BankDepositSlipAccountGroupingDataModel"))
                {
                    args.TextBuilder.InsertLine(0);
                }
                else if ((groupHeader.GroupPropertyName == "DepositEventGroupingDataModel") &&
                         (this.previousHeaderGroupName == "DepositEventGroupingDataModel"))
                {
                    args.TextBuilder.AppendLine();
                }

                this.previousHeaderGroupName = groupHeader.GroupPropertyName;
            }
            else if (args.Type == ContentTypes.GroupFooter)
            {
                var groupFooter = (GroupFooterMatrixCell)args.Cells.FirstOrDefault();

                if (groupFooter == null)
                {
                    return;
                }

                // The NoGroup footer gets two lines inserted ahead of it. A PMethod_Description
                // footer gets one only when the previous footer belonged to a different group, so
                // a run of payment method footers is separated from what came before but not from
                // each other.
                if (groupFooter.GroupPropertyName == "NoGroup")
                {
                    args.TextBuilder.InsertLine(0);
                    args.TextBuilder.InsertLine(0);
                }
                else if ((groupFooter.GroupPropertyName == "PMethod_Description") &&
                    (this.previousFooterGroupName != "PMethod_Description"))
                {
                    args.TextBuilder.InsertLine(0);
                }
                

                this.previousFooterGroupName = groupFooter.GroupPropertyName;
            }
            else
            {
                // Any other row type clears both remembered names, so spacing decisions only look
                // at directly adjacent group rows.
                this.previousHeaderGroupName = string.Empty;
                this.previousFooterGroupName = string.Empty;
            }
        }
    }
}
