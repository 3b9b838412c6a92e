/*
 * Computes footer totals and drilldown behaviour for a report of unprocessed electronic payments.
 * Two footer handlers each write a currency total and a row count on two lines. One covers all
 * rows of the group and the other only rows marked "X" in Checked. SetBaseReportFields fills the
 * "As of" header and shows or hides the period-13 column from the typed view model. Drilldown
 * opens the business event for a row when the clicked column holds a value.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    [Serializable]
    public partial class UnprocessedElectronicPaymentsView : ReportView
    {
        /// <summary>
        /// Handlers are attached after InitializeComponent, because the named footer fields exist
        /// only once it has run.
        /// </summary>
        public UnprocessedElectronicPaymentsView()
        {
            InitializeComponent();
            totalAmount.Calc += OnSumTotalAmount;
            totalSelectedAmount.Calc += OnSumTotalSelectedAmount;
        }

        /// <summary>
        /// Hides the base property with a typed one. It is null when the base view model is of
        /// another type, which SetBaseReportFields checks first.
        /// </summary>
        protected new UnprocessedElectronicPaymentsDataViewModel DataViewModel => base.DataViewModel as UnprocessedElectronicPaymentsDataViewModel;

        /// <summary>
        /// With no group, a total of 0 and a count of 0 are printed. Every item is cast, so the
        /// group must hold only RFUnprocessedElectronicPaymentsDataModel rows or Cast throws.
        /// </summary>
        private void OnSumTotalAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal total = 0;
            var count = 0;

            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFUnprocessedElectronicPaymentsDataModel>().Sum(a => a.Amount);
                count = e.Group.Items.Cast<RFUnprocessedElectronicPaymentsDataModel>().Count();
            }
            // The output is two lines: the total in the current culture's currency format, then
            // the count, where "#0" prints zero as "0".
            e.CalculationOutput = total.ToString("c") + System.Environment.NewLine + count.ToString("#0");

        }
        /// <summary>
        /// Uses the same layout as OnSumTotalAmount but counts only rows whose Checked string
        /// equals "X" exactly, so other marks are excluded. For example, rows of 10, 20 and 30 with
        /// only the first two marked give a total of 30 and a count of 2.
        /// </summary>
        private void OnSumTotalSelectedAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal total = 0;
            var count = 0;

            if (e.Group != null)
            {
                total = e.Group.Items
                                .Cast<RFUnprocessedElectronicPaymentsDataModel>()
                                .Where(x => x.Checked.Equals("X"))
                                .Sum(x => x.Amount);
                count = e.Group.Items
                                .Cast<RFUnprocessedElectronicPaymentsDataModel>()
                                .Where(x => x.Checked.Equals("X")).Count();
            }
            e.CalculationOutput = total.ToString("c") + System.Environment.NewLine + count.ToString("#0");
        }

        #region data access

        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                var viewModel = DataViewModel;
                // When AsOf is missing, the header reads "As of " with no date after it.
                var date = viewModel.AsOf.HasValue ? viewModel.AsOf.Value.ToShortDateString() : "";
                ReportDateRangeField.Text = string.Format("As of {0}", date);
                // The period-13 column and its note follow the same flag, so they appear or hide
                // together.
                col13Period.Visibility = viewModel.Has13PeriodTransaction ? Visibility.Visible : Visibility.Collapsed;
                SetPeriod13Note(viewModel.Has13PeriodTransaction);
            }
        }

        #endregion

        #region drilldown functions

        /// <summary>
        /// Only the six listed columns can be clicked, and only when the matching field has a
        /// value. BusinessEventType is tested through BusinessEventTypeID rather than a display
        /// string.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFUnprocessedElectronicPaymentsDataModel;

            if (model == null)
                return false;
            switch (columnName)
            {
                case "ChequeNo":
                case "DateOccurred":
                case "CardName":
                case "BusinessEventType":
                case "Text":
                case "AmountString":
                    {
                        if ((columnName == "ChequeNo" && string.IsNullOrEmpty(model.ChequeNo))
                            || (columnName == "DateOccurred" && !model.DateOccurred.HasValue)
                            || (columnName == "CardName" && string.IsNullOrEmpty(model.CardName))
                            || (columnName == "BusinessEventType" && !model.BusinessEventTypeID.HasValue)
                            || (columnName == "Text" && string.IsNullOrEmpty(model.Text))
                            || (columnName == "AmountString" && string.IsNullOrEmpty(model.AmountString)))
                        {
                            return false;
                        }
                        return true;
                    }
                default:
                    return false;
            }

        }

        /// <summary>
        /// Handles only data-record drilldowns; the base class resolves the click into a column
        /// name and model.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFUnprocessedElectronicPaymentsDataModel model = null;
                string ColumnName = string.Empty;

                if (!GetDrilldownCellDetails(drillDownArgs, out ColumnName, out model))
                {
                    return;
                }

                // The event is opened by the row's Id.
                var eventId = model.Id;

                // A listed column opens the event once its field check passes; any other column
                // does nothing.
                switch (ColumnName)
                {
                    case "ChequeNo":
                    case "DateOccurred":
                    case "CardName":
                    case "BusinessEventType":
                    case "Text":
                    case "AmountString":
                        {
                            if ((ColumnName == "ChequeNo" && string.IsNullOrEmpty(model.ChequeNo))
                                || (ColumnName == "DateOccurred" && !model.DateOccurred.HasValue)
                                || (ColumnName == "CardName" && string.IsNullOrEmpty(model.CardName))
                                || (ColumnName == "BusinessEventType" && !model.BusinessEventTypeID.HasValue)
                                || (ColumnName == "Amount" && string.IsNullOrEmpty(model.AmountString)))
                            {
                                return;
                            }
                            App.RFDataViewModelFactory.ShowBusinessEventUIView(eventId);
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        #endregion

    }
}
