/*
 * Code-behind for a general ledger detail report grouped by category. It fills footer totals for
 * each category group and for the whole report, shows the date range, and opens related windows
 * when the user drills into cells or group headers. The six footer handlers share the decimal
 * fields below as running state. Within a category, the debit and credit footers must compute
 * before the net activity and ending balance footers, and the ending balance footer then clears
 * the running totals for the next category. Grand totals are rebuilt from the rows on each call
 * and never use the running totals. Drilldown is checked twice: IsCellDrilldownEnable decides
 * which cells are clickable, and OnReportDrilldown rechecks the row before opening a window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesGeneralLedgerDetailView.xaml
    /// </summary>
    public partial class CategoriesGeneralLedgerDetailView : ReportView
    {
        /// <summary>
        /// Holds the debit sum of the most recent group footer only. It is overwritten on each
        /// debit footer call and then added into _netTotalDebit.
        /// </summary>
        private decimal _sumTotalCredit = 0;
        private decimal _sumTotalDebit = 0;
        /// <summary>
        /// _netTotalCredit, _netTotalDebit and _netTotalBeginningBalance carry totals between the
        /// footer handlers of one category until totalEndingBalance_Calc clears them.
        /// </summary>
        private decimal _netTotalCredit = 0;
        private decimal _netTotalDebit = 0;
        private decimal _netTotalBeginningBalance = 0;
        /// <summary>
        /// The grand totals are rebuilt from zero on every grand footer call, so they never depend
        /// on the per-category state above.
        /// </summary>
        private decimal _netGrandCredit = 0;
        private decimal _netGrandDebit = 0;

        public CategoriesGeneralLedgerDetailView()
            : base()
        {
            // InitializeComponent creates the named footer elements, so it has to run before the
            // Calc handlers are attached below.
            InitializeComponent();
            // Each Calc handler writes its text to e.CalculationOutput. The debit and credit
            // handlers also feed the running totals that the net activity and ending balance
            // handlers read.
            this.totalDebit.Calc += new GroupFooterTextCalcEventHandler(totalDebit_Calc);
            this.totalCredit.Calc += new GroupFooterTextCalcEventHandler(totalCredit_Calc);
            this.totalGrandCredit.Calc += new GroupFooterTextCalcEventHandler(totalGrandCredit_Calc);
            this.totalGrandDebit.Calc += new GroupFooterTextCalcEventHandler(totalGrandDebit_Calc);
            this.totalNetActivity.Calc += new GroupFooterTextCalcEventHandler(totalNetActivity_Calc);
            this.totalEndingBalance.Calc += new GroupFooterTextCalcEventHandler(totalEndingBalance_Calc);
        }

        /// <summary>
        /// Ending balance = beginning balance + accumulated debits - accumulated credits. For
        /// example, a beginning balance of 100.00, debits of 50.00 and credits of 80.00 give 70.00.
        /// A result of -30.00 prints as the currency text for 30.00 followed by "cr".
        /// </summary>
        void totalEndingBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal endBalace = 0;
            endBalace = _netTotalBeginningBalance + _netTotalDebit - _netTotalCredit;

            #region Reset totals

            // Clears the running totals so the next category footer starts from zero.
            // _sumTotalDebit is not cleared here.
            _netTotalBeginningBalance = 0;
            _netTotalDebit = 0;
            _sumTotalCredit = 0;
            _netTotalCredit = 0;
            #endregion

            if (endBalace < 0)
            {
                e.CalculationOutput = (-endBalace).ToString("c") + "cr";
            }
            else
            {
                e.CalculationOutput = endBalace.ToString("c");
            }
        }

        /// <summary>
        /// Net activity = accumulated debits - accumulated credits. For example,
        /// debits of 50.00 and credits of 80.00 give 30.00cr. Nothing is reset here, so the ending
        /// balance handler still sees the same totals.
        /// </summary>
        void totalNetActivity_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal netActivity = 0;
            netActivity = _netTotalDebit - _netTotalCredit;

            if (netActivity < 0)
            {
                e.CalculationOutput = (-netActivity).ToString("c") + "cr";
            }
            else
            {
                e.CalculationOutput = netActivity.ToString("c");
            }
        }

        /// <summary>
        /// Grand debit footer: e.Group.Items holds the category subgroups, and each subgroup's rows
        /// are summed after every Debit is rounded to two places, away from zero. For example, rows
        /// of 10.125 and 5.004 round to 10.13 and 5.00 and give 15.13, whereas rounding the raw sum
        /// of 15.129 would give the same 15.13 only by chance. When e.Group is null, no output is
        /// set.
        /// </summary>
        void totalGrandDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                _netGrandDebit = 0;
                // Each item is cast to CollectionViewGroup, so this handler expects the footer's
                // group to contain subgroups rather than rows. A row item here would throw
                // InvalidCastException.
                foreach (CollectionViewGroup group in e.Group.Items)
                {
                    _netGrandDebit += group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().Sum(a => Math.Round(a.Debit, 2, MidpointRounding.AwayFromZero));
                }

                e.CalculationOutput = _netGrandDebit.ToString("c");
            }
        }

        /// <summary>
        /// Grand credit footer, computed like the grand debit: Credit values are rounded per row,
        /// then summed across every category subgroup. The total is reset to zero first so repeated
        /// calls do not add up.
        /// </summary>
        void totalGrandCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                _netGrandCredit = 0;
                foreach (CollectionViewGroup group in e.Group.Items)
                {
                    _netGrandCredit += group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().Sum(a => Math.Round(a.Credit, 2, MidpointRounding.AwayFromZero));
                }

                e.CalculationOutput = _netGrandCredit.ToString("c");
            }
        }

        /// <summary>
        /// Per-group debit footer: sums the group's Debit values, each rounded to two places away
        /// from zero, prints that sum, and adds it to _netTotalDebit for the net activity and
        /// ending balance footers.
        /// </summary>
        void totalDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                _sumTotalDebit = e.Group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().Sum(
                    a => Math.Round(a.Debit, 2, MidpointRounding.AwayFromZero)
                    );

                // The beginning balance is read from the group's first row only while the stored
                // value is zero, so whichever of the debit or credit footer runs first for a
                // category seeds it. If that first row's beginning balance is itself zero, the
                // value stays zero and is read again on the next call.
                if (_netTotalBeginningBalance == 0)
                {
                    // FirstOrDefault returns null for an empty group, and the balance then stays
                    // at zero.
                    var dataModel = e.Group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().FirstOrDefault();
                    if (dataModel != null)
                    {
                        _netTotalBeginningBalance = dataModel.BeginningBalance;
                    }
                }

                // The running debit total keeps growing with each call until
                // totalEndingBalance_Calc clears it.
                _netTotalDebit += _sumTotalDebit;

                e.CalculationOutput = _sumTotalDebit.ToString("c");
            }
        }

        /// <summary>
        /// Per-group credit footer. It has the same seeding rule as the debit footer.
        /// _sumTotalCredit is overwritten here, and _netTotalCredit accumulates it for the
        /// net activity and ending balance handlers.
        /// </summary>
        void totalCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                _sumTotalCredit = e.Group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().Sum(
                    a => Math.Round(a.Credit, 2, MidpointRounding.AwayFromZero)
                    );

                if (_netTotalBeginningBalance == 0)
                {
                    var dataModel = e.Group.Items.Cast<RFCategoriesGeneralLedgerDetailDataModel>().FirstOrDefault();
                    if (dataModel != null)
                    {
                        _netTotalBeginningBalance = dataModel.BeginningBalance;
                    }
                }

                _netTotalCredit += _sumTotalCredit;

                e.CalculationOutput = _sumTotalCredit.ToString("c");
            }
        }

        /// <summary>
        /// Sets the date range header to "From To To" text with short dates in the current culture.
        /// An unset end of the range becomes an empty string, so a range with only a start date
        /// shows that date followed by " To ". Nothing is set when the view model is missing or of
        /// another type.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null && DataViewModel is CategoriesGeneralLedgerDetailDataViewModel)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;

                var dataViewModel = DataViewModel as CategoriesGeneralLedgerDetailDataViewModel;
                string strFrom = dataViewModel.DateRangeFilter.From.HasValue ? dataViewModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
                string strTo = dataViewModel.DateRangeFilter.To.HasValue ? dataViewModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;

                this.ReportDateRangeField.Text = string.Format("{0} To {1}", strFrom, strTo);

                SetPeriod13AsteriskNote(dataViewModel.Has13PeriodTransaction);
            }
        }


        /// <summary>
        /// Decides whether a cell is clickable for drilldown. A row that is not an
        /// RFCategoriesGeneralLedgerDetailDataModel, or that has no BusinessEventTypeID, is never
        /// clickable, whatever the column.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var generalLedgerDetailModel = dataModel as RFCategoriesGeneralLedgerDetailDataModel;
            if (generalLedgerDetailModel == null || !generalLedgerDetailModel.BusinessEventTypeID.HasValue)
            {
                return false;
            }

            // A listed column is enabled unless its value is empty or its date is unset. Columns
            // listed without a test below, such as PercentageComplete, JobStatus and Reimbursable,
            // are enabled whenever the row has an event type. Any other column name returns false.
            switch (columnName)
            {
                case "Identifier":
                case "Source":
                case "Memo":
                case "Date":
                case "CategoryDescription":
                case "AllocationMemo":
                case "JobIdentifier":
                case "SubJobIdentifier":
                case "JobName":
                case "JobDescription":
                case "JobContact":
                case "StartDate":
                case "FinishDate":
                case "JobManager":
                case "LinkedCustomer":
                case "PercentageComplete":
                case "JobStatus":
                case "Reimbursable":
                case "DebitString":
                case "CreditString":
                case "EndingBalanceString":
                case "IsTrackingReimbursements":
                case "InvoicesOrPO":
                case "Terms":
                case "Comments":
                case "DueDate":
                case "PromisedDate":
                case "Salesman":
                case "ReconciledDate":
                    // Only the test whose name matches columnName can be true. For example, a Memo
                    // cell with an empty Memo returns false, while the Source cell of the same row
                    // stays enabled if Source has text.
                    if (
                        (columnName == "CategoryNumber" && string.IsNullOrEmpty(generalLedgerDetailModel.CategoryNumber)) ||
                        (columnName == "Identifier" && string.IsNullOrEmpty(generalLedgerDetailModel.Identifier)) ||
                        (columnName == "Source" && string.IsNullOrEmpty(generalLedgerDetailModel.Source)) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(generalLedgerDetailModel.Memo)) ||
                        (columnName == "Date" && !generalLedgerDetailModel.Date.HasValue) ||
                        (columnName == "CategoryName" && string.IsNullOrEmpty(generalLedgerDetailModel.CategoryName)) ||
                        (columnName == "CategoryDescription" && string.IsNullOrEmpty(generalLedgerDetailModel.CategoryDescription)) ||
                        (columnName == "AllocationMemo" && string.IsNullOrEmpty(generalLedgerDetailModel.AllocationMemo)) ||
                        (columnName == "JobIdentifier" && string.IsNullOrEmpty(generalLedgerDetailModel.JobIdentifier)) ||
                        (columnName == "SubJobIdentifier" && string.IsNullOrEmpty(generalLedgerDetailModel.SubJobIdentifier)) ||
                        (columnName == "JobName" && string.IsNullOrEmpty(generalLedgerDetailModel.JobName)) ||
                        (columnName == "JobDescription" && string.IsNullOrEmpty(generalLedgerDetailModel.JobDescription)) ||
                        (columnName == "JobContact" && string.IsNullOrEmpty(generalLedgerDetailModel.JobContact)) ||
                        (columnName == "StartDate" && !generalLedgerDetailModel.StartDate.HasValue) ||
                        (columnName == "FinishDate" && !generalLedgerDetailModel.FinishDate.HasValue) ||
                        (columnName == "JobManager" && string.IsNullOrEmpty(generalLedgerDetailModel.JobManager)) ||
                        (columnName == "LinkedCustomer" && string.IsNullOrEmpty(generalLedgerDetailModel.LinkedCustomer)) ||
                        (columnName == "DebitString" && string.IsNullOrEmpty(generalLedgerDetailModel.DebitString)) ||
                        (columnName == "CreditString" && string.IsNullOrEmpty(generalLedgerDetailModel.CreditString)) ||
                        (columnName == "EndingBalanceString" && string.IsNullOrEmpty(generalLedgerDetailModel.EndingBalanceString)) ||
                        (columnName == "IsTrackingReimbursements" && string.IsNullOrEmpty(generalLedgerDetailModel.IsTrackingReimbursements)) ||
                        (columnName == "InvoicesOrPO" && string.IsNullOrEmpty(generalLedgerDetailModel.InvoicesOrPO)) ||
                        (columnName == "Terms" && string.IsNullOrEmpty(generalLedgerDetailModel.Terms)) ||
                        (columnName == "Comments" && string.IsNullOrEmpty(generalLedgerDetailModel.Comments)) ||
                        (columnName == "DueDate" && !generalLedgerDetailModel.DueDate.HasValue) ||
                        (columnName == "PromisedDate" && !generalLedgerDetailModel.PromisedDate.HasValue) ||
                        (columnName == "Salesman" && string.IsNullOrEmpty(generalLedgerDetailModel.Salesman)) ||
                        (columnName == "ReconciledDate" && !generalLedgerDetailModel.ReconciledDate.HasValue)
                    )
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Handles a click on a data cell or a group header. Depending on the column, a data cell
        /// opens either the business event view for the row's BusinessEventTypeID or the category
        /// detail window. A group header opens the category detail window for the grouped category.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var dataRecordDrilldownArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (dataRecordDrilldownArgs != null)
                {
                    RFCategoriesGeneralLedgerDetailDataModel generalLedeerDetailModel = null;
                    string columnName = string.Empty;
                    // GetDrilldownCellDetails supplies the clicked column name and row. When it
                    // returns false, nothing opens.
                    if (!GetDrilldownCellDetails<RFCategoriesGeneralLedgerDetailDataModel>(drillDownArgs, out columnName, out generalLedeerDetailModel))
                    {
                        return;
                    }

                    // A row without a business event type opens nothing, even for the category
                    // columns.
                    if (!generalLedeerDetailModel.BusinessEventTypeID.HasValue)
                    {
                        return;
                    }
                    int businessEventTypeID = generalLedeerDetailModel.BusinessEventTypeID.Value;

                    // The emptiness tests below match those in IsCellDrilldownEnable, so a cell
                    // that was disabled for a blank value also opens nothing if clicked.
                    switch (columnName)
                    {
                        case "Identifier":
                        case "Source":
                        case "Memo":
                        case "Date":
                        case "AllocationMemo":
                        case "JobIdentifier":
                        case "SubJobIdentifier":
                        case "JobName":
                        case "JobDescription":
                        case "JobContact":
                        case "StartDate":
                        case "FinishDate":
                        case "JobManager":
                        case "LinkedCustomer":
                        case "PercentageComplete":
                        case "JobStatus":
                        case "Reimbursable":
                        case "DebitString":
                        case "CreditString":
                        case "EndingBalanceString":
                        case "IsTrackingReimbursements":
                        case "InvoicesOrPO":
                        case "Terms":
                        case "Comments":
                        case "DueDate":
                        case "PromisedDate":
                        case "Salesman":
                        case "ReconciledDate":
                            if (
                                (columnName == "Identifier" && string.IsNullOrEmpty(generalLedeerDetailModel.Identifier)) ||
                                (columnName == "Source" && string.IsNullOrEmpty(generalLedeerDetailModel.Source)) ||
                                (columnName == "Memo" && string.IsNullOrEmpty(generalLedeerDetailModel.Memo)) ||
                                (columnName == "Date" && !generalLedeerDetailModel.Date.HasValue) ||
                                (columnName == "AllocationMemo" && string.IsNullOrEmpty(generalLedeerDetailModel.AllocationMemo)) ||
                                (columnName == "JobIdentifier" && string.IsNullOrEmpty(generalLedeerDetailModel.JobIdentifier)) ||
                                (columnName == "SubJobIdentifier" && string.IsNullOrEmpty(generalLedeerDetailModel.SubJobIdentifier)) ||
                                (columnName == "JobName" && string.IsNullOrEmpty(generalLedeerDetailModel.JobName)) ||
                                (columnName == "JobDescription" && string.IsNullOrEmpty(generalLedeerDetailModel.JobDescription)) ||
                                (columnName == "JobContact" && string.IsNullOrEmpty(generalLedeerDetailModel.JobContact)) ||
                                (columnName == "StartDate" && !generalLedeerDetailModel.StartDate.HasValue) ||
                                (columnName == "FinishDate" && !generalLedeerDetailModel.FinishDate.HasValue) ||
                                (columnName == "JobManager" && string.IsNullOrEmpty(generalLedeerDetailModel.JobManager)) ||
                                (columnName == "LinkedCustomer" && string.IsNullOrEmpty(generalLedeerDetailModel.LinkedCustomer)) ||
                                (columnName == "DebitString" && string.IsNullOrEmpty(generalLedeerDetailModel.DebitString)) ||
                                (columnName == "CreditString" && string.IsNullOrEmpty(generalLedeerDetailModel.CreditString)) ||
                                (columnName == "EndingBalanceString" && string.IsNullOrEmpty(generalLedeerDetailModel.EndingBalanceString)) ||
                                (columnName == "IsTrackingReimbursements" && string.IsNullOrEmpty(generalLedeerDetailModel.IsTrackingReimbursements)) ||
                                (columnName == "InvoicesOrPO" && string.IsNullOrEmpty(generalLedeerDetailModel.InvoicesOrPO)) ||
                                (columnName == "Terms" && string.IsNullOrEmpty(generalLedeerDetailModel.Terms)) ||
                                (columnName == "Comments" && string.IsNullOrEmpty(generalLedeerDetailModel.Comments)) ||
                                (columnName == "DueDate" && !generalLedeerDetailModel.DueDate.HasValue) ||
                                (columnName == "PromisedDate" && !generalLedeerDetailModel.PromisedDate.HasValue) ||
                                (columnName == "Salesman" && string.IsNullOrEmpty(generalLedeerDetailModel.Salesman)) ||
                                (columnName == "ReconciledDate" && !generalLedeerDetailModel.ReconciledDate.HasValue)
                            )
                            {
                                return;
                            }

                            // Opens the business event view from the event type ID alone. No
                            // record key from the row is passed.
                            VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(businessEventTypeID);
                            break;
                        // Category columns open the category detail window in Edit mode for the
                        // row's CategoryID, instead of the business event view.
                        case "CategoryNumber":
                        case "CategoryName":
                        case "CategoryDescription":
                            if (
                                (columnName == "CategoryNumber" && string.IsNullOrEmpty(generalLedeerDetailModel.CategoryNumber)) ||
                                (columnName == "CategoryName" && string.IsNullOrEmpty(generalLedeerDetailModel.CategoryName)) ||
                                (columnName == "CategoryDescription" && string.IsNullOrEmpty(generalLedeerDetailModel.CategoryDescription))
                            )
                            {
                                return;
                            }
                            RFDataViewModelFactory.ShowUIWindow((global::VALNEVIK.Huxley.UI.API.Base.UIViewType.CategoryDetail), typeof(ICategory), generalLedeerDetailModel.CategoryID, global::VALNEVIK.Huxley.UI.API.Base.EditMode.Edit, null);
                            break;
                        // Other column names open nothing.
                        default:
                            break;
                    }
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                // For a group header, the grouping model comes from GetDrilldownGroup, and its Id
                // is the category key passed to the category detail window.
                var drilldownGroupHeaderArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                if (drilldownGroupHeaderArgs != null)
                {
                    RFCategoriesGeneralLedgerDetailCategoriesGroupingDataModel dataModel;
                    if (!GetDrilldownGroup<RFCategoriesGeneralLedgerDetailCategoriesGroupingDataModel>(drillDownArgs, out dataModel))
                    {
                        return;
                    }

                    RFDataViewModelFactory.ShowUIWindow((global::VALNEVIK.Huxley.UI.API.Base.UIViewType.CategoryDetail), typeof(ICategory), dataModel.Id, global::VALNEVIK.Huxley.UI.API.Base.EditMode.Edit, null);
                }
            }
        }

    }
}
