/*
 * Decides which cells of an activity list report can be drilled into and, on a drill-down, opens
 * the chosen activity in a read-only editing window. IsCellDrilldownEnable and OnReportDrilldown
 * use the same column list and the same non-empty tests, so a cell the grid shows as clickable is
 * a cell that opens a window. Both expect each row to be an RFActivityLogBaseDataModel, and any
 * other row type gives no drill-down.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    public partial class OtherTimeBillingReportsActivitiesListView : ReportView
    {
        public OtherTimeBillingReportsActivitiesListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called with a column name and a row object. Returns true only when the column is one of
        /// the eleven listed and that row's value for it is non-empty. For example, a row whose
        /// IncomeAcct is "" returns false for the IncomeAcct column but can still return true for
        /// Activity.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // A null row, or a row of another type, fails this cast and so disables drill-down.
            var dataRecord = dataModel as RFActivityLogBaseDataModel;

            if (dataRecord == null)
            {
                return false;
            }

            // Stays false for any column not named in the switch.
            var islevelDrilldownEnabled = false;

            switch (columnName)
            {
                case "ActivityIdentifier":
                case "Activity":
                case "ActivityTypeDescription":
                case "UnitOfMeasure":
                case "ActivityStatusDescription":
                case "Rate":
                case "IncomeAcct":
                case "Description":
                case "Status":
                case "GSTCode":
                case "ActivityRateBasis":
                    // Each clause pairs one column name with its own property, so only the clause
                    // for columnName can be true. Rate and ActivityRateBasis are tested through
                    // their ToString text.
                    islevelDrilldownEnabled = (columnName == "ActivityIdentifier" && !string.IsNullOrEmpty(dataRecord.ActivityIdentifier))
                        || (columnName == "Activity" && !string.IsNullOrEmpty(dataRecord.Activity))
                        || (columnName == "ActivityTypeDescription" && !string.IsNullOrEmpty(dataRecord.ActivityTypeDescription))
                        || (columnName == "UnitOfMeasure" && !string.IsNullOrEmpty(dataRecord.UnitOfMeasure))
                        || (columnName == "ActivityStatusDescription" && !string.IsNullOrEmpty(dataRecord.ActivityStatusDescription))
                        || (columnName == "Rate" && !string.IsNullOrEmpty(dataRecord.Rate.ToString()))
                        || (columnName == "IncomeAcct" && !string.IsNullOrEmpty(dataRecord.IncomeAcct))
                        || (columnName == "Description" && !string.IsNullOrEmpty(dataRecord.Description))
                        || (columnName == "Status" && !string.IsNullOrEmpty(dataRecord.Status))
                        || (columnName == "GSTCode" && !string.IsNullOrEmpty(dataRecord.GSTCode))
                        || (columnName == "ActivityRateBasis" && !string.IsNullOrEmpty(dataRecord.ActivityRateBasis.ToString()));
                    break;
            }

            return islevelDrilldownEnabled;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs that carry record event args are handled, so group
            // header and footer clicks do nothing here.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel dataModel;
                var propertyName = string.Empty;
                // When the base helper cannot supply the property name and the row, the drill-down
                // ends without opening anything.
                if (!GetDrilldownCellDetails(drillDownArgs, out propertyName, out dataModel))
                {
                    return;
                }

                switch (propertyName)
                {
                    case "ActivityIdentifier":
                    case "Activity":
                    case "ActivityTypeDescription":
                    case "UnitOfMeasure":
                    case "ActivityStatusDescription":
                    case "Rate":
                    case "IncomeAcct":
                    case "Description":
                    case "Status":
                    case "GSTCode":
                    case "ActivityRateBasis":

                        // Repeats the tests of IsCellDrilldownEnable, so a click on an empty cell
                        // opens nothing even if it reaches this point.
                        if ((propertyName == "ActivityIdentifier" && !string.IsNullOrEmpty(dataModel.ActivityIdentifier))
                            || (propertyName == "Activity" && !string.IsNullOrEmpty(dataModel.Activity))
                            || (propertyName == "ActivityTypeDescription" && !string.IsNullOrEmpty(dataModel.ActivityTypeDescription))
                            || (propertyName == "UnitOfMeasure" && !string.IsNullOrEmpty(dataModel.UnitOfMeasure))
                            || (propertyName == "ActivityStatusDescription" && !string.IsNullOrEmpty(dataModel.ActivityStatusDescription))
                            || (propertyName == "Rate" && !string.IsNullOrEmpty(dataModel.Rate.ToString()))
                            || (propertyName == "IncomeAcct" && !string.IsNullOrEmpty(dataModel.IncomeAcct))
                            || (propertyName == "Description" && !string.IsNullOrEmpty(dataModel.Description))
                            || (propertyName == "Status" && !string.IsNullOrEmpty(dataModel.Status))
                            || (propertyName == "GSTCode" && !string.IsNullOrEmpty(dataModel.GSTCode))
                            || (propertyName == "ActivityRateBasis" && !string.IsNullOrEmpty(dataModel.ActivityRateBasis.ToString())))
                        {
                            // Opens the activity editor for this row's ActivityID in read-only
                            // mode, keyed to the IActivity entity type. No other field of the row
                            // is passed on.
                            VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(
                                global::VALNEVIK.Huxley.UI.API.Base.UIViewType.Edit_Activity,
                                typeof(VALNEVIK.Huxley.API.Entities.TimeBilling.IActivity),
                                dataModel.ActivityID,
                                global::VALNEVIK.Huxley.UI.API.Base.EditMode.ReadOnly,
                                null);
                        }
                        break;
                }
            }
        }
    }
}
