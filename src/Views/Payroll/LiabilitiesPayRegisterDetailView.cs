/*
 * Shows the liabilities pay register detail report. The header binds to the view model's period
 * text, and clicking a populated cell opens the pay liability event behind that row in read mode.
 * IsCellDrilldownEnable and OnReportDrilldown check the same six columns with the same rules, so a
 * change to one needs the matching change in the other.
 */
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    ///     Report view for the liabilities pay register detail.
    /// </summary>
    public partial class LiabilitiesPayRegisterDetailView : ReportView
    {
        public LiabilitiesPayRegisterDetailView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Set report fields base on the data view model.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Nothing is bound until a view model is attached. Binding instead of assigning keeps
            // the header in step with PeriodString for as long as the view model raises change
            // notifications for it.
            if (this.DataViewModel != null)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;
                this.ReportDateRangeField.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("PeriodString") { Source = this.DataViewModel });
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
            var dataItem = dataModel as RFLiabilitiesPayRegisterDetailDataModel;

            if (dataItem == null)
            {
                return false;
            }

            // Text columns need a non-empty value, and date or amount columns need a value. Any
            // other column, or a model of another type, is not clickable.
            switch (columnName)
            {
                case "EmployeeName":
                    return (!string.IsNullOrEmpty(dataItem.EmployeeName));
                case "EventId":
                    return (!string.IsNullOrEmpty(dataItem.EventId));
                case "DatePaid":
                    return (dataItem.DatePaid.HasValue);
                case "PayPeriodStart":
                    return (dataItem.PayPeriodStart.HasValue);
                case "PayPeriodEnd":
                    return (dataItem.PayPeriodEnd.HasValue);
                case "Amount":
                    return (dataItem.Amount.HasValue);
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
            // Only data record clicks are handled; any other drilldown type returns without doing
            // anything.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFLiabilitiesPayRegisterDetailDataModel currentDataModel;
                string columnName;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out currentDataModel))
                {
                    return;
                }
                // The switch repeats the cell rules inline. A column not named here has no case,
                // so it falls through and still opens the event.
                switch (columnName)
                {
                    case "EmployeeName":
                        if (string.IsNullOrEmpty(currentDataModel.EmployeeName))
                        {
                            return;
                        }
                        break;
                    case "EventId":
                        if (string.IsNullOrEmpty(currentDataModel.EventId))
                        {
                            return;
                        }
                        break;
                    case "DatePaid":
                        if (!currentDataModel.DatePaid.HasValue)
                        {
                            return;
                        }
                        break;
                    case "PayPeriodStart":
                        if (!currentDataModel.PayPeriodStart.HasValue)
                        {
                            return;
                        }
                        break;
                    case "PayPeriodEnd":
                        if (!currentDataModel.PayPeriodEnd.HasValue)
                        {
                            return;
                        }
                        break;
                    case "Amount":
                        if (!currentDataModel.Amount.HasValue)
                        {
                            return;
                        }
                        break;
                }

                // The window is opened from LiabilitiesEventId rather than from the EventId text
                // shown in the cell, and no extra parameters are passed.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.PayLiabilityEvent, typeof(IPayLiabilityEvent), currentDataModel.LiabilitiesEventId, EditMode.Read, null);
            }
        }
    }
}
