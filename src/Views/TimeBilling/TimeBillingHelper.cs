/*
 * Decides, from a report column name and the activity-log record behind a row, whether a cell can
 * be drilled into, and opens a view-only window when the drilldown is run.
 * CheckCellDrilldownEnable and CheckReportDrilldown group the columns the same way and apply
 * largely the same non-empty tests, so the enable result and the window that opens usually agree
 * per column. The enable check returns a flag and never opens anything. The drilldown call opens a
 * window and returns nothing. Two further predicates read flags on the object stored as a report
 * group's name, for use when group footer text is calculated.
 */
using System;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    /// <summary>
    /// Holds only static members and no fields, so no instance is needed and each call depends
    /// solely on its arguments.
    /// </summary>
    public class TimeBillingHelper
    {
        /// <summary>
        /// Returns true when columnName is one of the listed columns and the record holds a
        /// non-empty value for it. Matching is ordinal and case-sensitive, so "jobdetails.jobno"
        /// lands in default and yields false. A null columnName also reaches default without
        /// touching dataRecord. Most listed columns read dataRecord, so callers must pass a
        /// non-null record for them. Example: for "Customer", Customer = "" gives false and
        /// Customer = "A1" gives true.
        /// </summary>
        public static bool CheckCellDrilldownEnable(string columnName, RFActivityLogBaseDataModel dataRecord)
        {
            // Starts false so that a group whose clauses all fail, and a label with no clause of
            // its own, return false without an else branch.
            bool isEnabled = false;

            // Case labels only gather columns into groups; inside each group the chained clauses
            // compare columnName again, so only the clause for the matched label can decide the
            // result. Moving a label to another group changes which null guard protects it.
            switch (columnName)
            {
                // Job group: every clause sits behind the JobDetails null check. That includes
                // StartDate, FinishDate, JobStatus and Reimbursable, which read fields on the
                // record itself, so those four report false whenever JobDetails is null, even if
                // their own value is set.
                case "JobDetails.JobNo":
                case "JobDetails.SubjobOf":
                case "JobDetails.JobName":
                case "JobDetails.JobDescription":
                case "JobDetails.LinkedCustomer":
                case "JobDetails.JobContact":
                case "JobDetails.JobManager":
                case "ViewPerComplete":
                case "StartDate":
                case "JobStatus":
                case "FinishDate":
                case "Reimbursable":
                    // Convert.ToString turns a null value into an empty or null string, so
                    // converted columns such as ViewPerComplete, StartDate and FinishDate fail
                    // only when the value is null. A value type that cannot be null always yields
                    // text and passes.
                    if (dataRecord.JobDetails != null && (
                        (columnName == "JobDetails.JobNo" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobNo)) ||
                        (columnName == "JobDetails.SubjobOf" && !string.IsNullOrEmpty(dataRecord.JobDetails.SubjobOf)) ||
                        (columnName == "JobDetails.JobName" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobName)) ||
                        (columnName == "JobDetails.JobDescription" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobDescription)) ||
                        (columnName == "JobDetails.JobContact" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobContact)) ||
                        (columnName == "ViewPerComplete" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.JobDetails.PerComplete))) ||
                        (columnName == "StartDate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.StartDate))) ||
                        (columnName == "FinishDate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.FinishDate))) ||
                         (columnName == "JobDetails.JobManager" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobManager)) ||
                         (columnName == "JobDetails.LinkedCustomer" && !string.IsNullOrEmpty(dataRecord.JobDetails.LinkedCustomer)) ||
                         (columnName == "JobStatus" && !string.IsNullOrEmpty(dataRecord.JobStatus)) ||
                        (columnName == "Reimbursable" && !string.IsNullOrEmpty(dataRecord.Reimbursable))
                        ))
                        isEnabled = true;
                    // Each group ends with break because C# does not allow control to fall from
                    // one case section into the next.
                    break;

                // Slip group: there is no parent-object guard here, because every clause reads a
                // field directly on the record. Paychequedate and PaychequeNo have clauses in this
                // method and can be enabled.
                case "PayrollCategory":
                case "IncomeAcct":
                case "Date":
                case "Stop":
                case "Start":
                case "Notes":
                case "ElapsedTime":
                case "PaychequeNo":
                case "SlipID":
                case "Activity":
                case "Customer":
                case "DaysOpen":
                case "Paychequedate":

                    // Date, Start, Stop, DaysOpen and Paychequedate pass through Convert.ToString,
                    // so they count as present unless null. String fields such as Notes or SlipID
                    // must also be non-empty, so Notes = "" gives false.
                    if ((columnName == "Date" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Date))) ||
                         (columnName == "Start" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Start))) ||
                        (columnName == "Stop" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Stop))) ||
                        (columnName == "ElapsedTime" && !string.IsNullOrEmpty(dataRecord.ElapsedTime)) ||
                        (columnName == "SlipID" && !string.IsNullOrEmpty(dataRecord.SlipID)) ||
                        (columnName == "Activity" && !string.IsNullOrEmpty(dataRecord.Activity)) ||
                        (columnName == "Customer" && !string.IsNullOrEmpty(dataRecord.Customer)) ||
                        (columnName == "Notes" && !string.IsNullOrEmpty(dataRecord.Notes)) ||
                        (columnName == "PayrollCategory" && !string.IsNullOrEmpty(dataRecord.PayrollCategory)) ||
                        (columnName == "DaysOpen" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.DaysOpen))) ||
                        (columnName == "IncomeAcct" && !string.IsNullOrEmpty(dataRecord.IncomeAcct)) ||
                        (columnName == "Paychequedate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Paychequedate))) ||
                        (columnName == "PaychequeNo" && !string.IsNullOrEmpty(dataRecord.PaychequeNo))

                        )
                        isEnabled = true;
                    break;

                // Amount group: only the View-prefixed labels and Units have clauses below.
                // BalanceNo, BillableNo, AdjustAmount, BilledAmount, Amount, AdjustNo, BilledNo,
                // BalanceAmount and BillableAmount enter this case but match no clause, so they
                // stay false.
                case "ViewAdjustAmount":
                case "ViewBilledAmount":
                case "ViewBalanceHours":
                case "ViewBillableAmount":
                case "ViewAdjustHours":
                case "ViewBilledHours":
                case "BalanceNo":
                case "ViewUnits":
                case "ViewHours":
                case "BillableNo":
                case "ViewAmount":
                case "AdjustAmount":
                case "BilledAmount":
                case "ViewAdjustNo":
                case "ViewBilledNo":
                case "ViewUnitCost":
                case "Units":
                case "ViewEstCost":
                case "Amount":
                case "AdjustNo":
                case "BilledNo":
                case "ViewRate":
                case "BalanceAmount":
                case "ViewBalanceNo":
                case "ViewEstProfit":
                case "BillableAmount":
                case "ViewBillableNo":
                case "ViewBalanceAmount":
                    // The Units clause has no value test, so "Units" returns true for any record.
                    // The earlier ViewUnits clause short-circuits on the name comparison before
                    // reading dataRecord, so this branch returns true without dereferencing the
                    // record at all.
                    if (
                        (columnName == "ViewUnits" && !string.IsNullOrEmpty(dataRecord.ViewUnits)) ||
                        (columnName == "Units") ||
                        (columnName == "ViewAdjustNo" && !string.IsNullOrEmpty(dataRecord.ViewAdjustNo)) ||
                        (columnName == "ViewBillableNo" && !string.IsNullOrEmpty(dataRecord.ViewBillableNo)) ||
                        (columnName == "ViewBilledNo" && !string.IsNullOrEmpty(dataRecord.ViewBilledNo)) ||
                        (columnName == "ViewBalanceNo" && !string.IsNullOrEmpty(dataRecord.ViewBalanceNo)) ||
                        (columnName == "ViewAmount" && !string.IsNullOrEmpty(dataRecord.ViewAmount)) ||
                        (columnName == "ViewAdjustAmount" && !string.IsNullOrEmpty(dataRecord.ViewAdjustAmount)) ||
                        (columnName == "ViewBillableAmount" && !string.IsNullOrEmpty(dataRecord.ViewBillableAmount)) ||
                        (columnName == "ViewBilledAmount" && !string.IsNullOrEmpty(dataRecord.ViewBilledAmount)) ||
                        (columnName == "ViewBillableNo" && !string.IsNullOrEmpty(dataRecord.ViewBillableNo)) ||
                        (columnName == "ViewBalanceAmount" && !string.IsNullOrEmpty(dataRecord.ViewBalanceAmount)) ||
                        (columnName == "ViewHours" && !string.IsNullOrEmpty(dataRecord.ViewHours)) ||
                        (columnName == "ViewAdjustHours" && !string.IsNullOrEmpty(dataRecord.ViewAdjustHours)) ||
                        (columnName == "ViewBilledHours" && !string.IsNullOrEmpty(dataRecord.ViewBilledHours)) ||
                        (columnName == "ViewBalanceHours" && !string.IsNullOrEmpty(dataRecord.ViewBalanceHours)) ||
                        (columnName == "ViewRate" && !string.IsNullOrEmpty(dataRecord.ViewRate)) ||
                        (columnName == "ViewUnitCost" && !string.IsNullOrEmpty(dataRecord.ViewUnitCost)) ||
                        (columnName == "ViewEstCost" && !string.IsNullOrEmpty(dataRecord.ViewEstCost)) ||
                        (columnName == "ViewEstProfit" && !string.IsNullOrEmpty(dataRecord.ViewEstProfit))

                        )
                        isEnabled = true;
                    break;

                // Employee group: both clauses read EmployeeDetails, and the null check in front
                // turns a missing employee into false instead of an exception.
                case "EmployeeDetails.Name":
                case "EmployeeDetails.CardID":
                    if (dataRecord.EmployeeDetails != null && ((columnName == "EmployeeDetails.Name" && !string.IsNullOrEmpty(dataRecord.EmployeeDetails.Name)) ||
                        (columnName == "EmployeeDetails.CardID" && !string.IsNullOrEmpty(dataRecord.EmployeeDetails.CardID))))
                        isEnabled = true;
                    break;

                case "ViewEmployeeDetails.CustomListNo1":
                case "ViewEmployeeDetails.CustomListNo2":
                case "ViewEmployeeDetails.CustomListNo3":
                case "ViewEmployeeDetails.CustomFieldNo1":
                case "ViewEmployeeDetails.CustomFieldNo2":
                case "ViewEmployeeDetails.CustomFieldNo3":

                    // One null guard covers all six custom list and field columns. When
                    // ViewEmployeeDetails is null, every one of them reports false, whatever the
                    // column.
                    if (dataRecord.ViewEmployeeDetails != null && ((columnName == "ViewEmployeeDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo1)) ||
                        (columnName == "ViewEmployeeDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo2)) ||
                        (columnName == "ViewEmployeeDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo3)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo1)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo2)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo3))))
                        isEnabled = true;
                    break;

                case "CustomerDetails.Name":
                case "CustomerDetails.CardID":
                case "CustomerDetails.CustomListNo1":
                case "CustomerDetails.CustomListNo2":
                case "CustomerDetails.CustomListNo3":
                case "CustomerDetails.CustomFieldNo1":
                case "CustomerDetails.CustomFieldNo2":
                case "CustomerDetails.CustomFieldNo3":

                    // Customer group: all eight clauses read CustomerDetails, so a record with no
                    // customer attached disables Name, CardID and all six custom columns together.
                    if (dataRecord.CustomerDetails != null && ((columnName == "CustomerDetails.Name" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.Name)) ||
                        (columnName == "CustomerDetails.CardID" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CardID)) ||
                        (columnName == "CustomerDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo1)) ||
                        (columnName == "CustomerDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo2)) ||
                        (columnName == "CustomerDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo3)) ||
                        (columnName == "CustomerDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo1)) ||
                        (columnName == "CustomerDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo2)) ||
                        (columnName == "CustomerDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo3))))
                        isEnabled = true;
                    break;
                case "ViewSupplierDetails.CustomListNo1":
                case "ViewSupplierDetails.CustomListNo2":
                case "ViewSupplierDetails.CustomListNo3":
                case "ViewSupplierDetails.CustomFieldNo1":
                case "ViewSupplierDetails.CustomFieldNo2":
                case "ViewSupplierDetails.CustomFieldNo3":
                    // Only custom list and field numbers 1 to 3 are listed for
                    // ViewSupplierDetails. Any other supplier column name falls through to default
                    // and returns false.
                    if (dataRecord.ViewSupplierDetails != null && ((columnName == "ViewSupplierDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo1)) ||
                        (columnName == "ViewSupplierDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo2)) ||
                        (columnName == "ViewSupplierDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo3)) ||
                        (columnName == "ViewSupplierDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo1)) ||
                        (columnName == "ViewSupplierDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo2)) ||
                        (columnName == "ViewSupplierDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo3))))
                        isEnabled = true;
                    break;

                case "ActivityIdentifier":
                case "ActivityStatusDescription":
                case "Rate":
                case "Description":
                case "Status":
                case "UnitOfMeasure":
                case "ActivityRateBasis":
                case "ActivityTypeDescription":
                case "GSTCode":
                    // Activity group: Rate and ActivityRateBasis go through Convert.ToString, so
                    // any non-null value counts. The remaining clauses test string fields directly
                    // and reject empty strings.
                    if ((columnName == "ActivityIdentifier" && !string.IsNullOrEmpty(dataRecord.ActivityIdentifier)) ||
                        (columnName == "ActivityTypeDescription" && !string.IsNullOrEmpty(dataRecord.ActivityTypeDescription)) ||
                         (columnName == "UnitOfMeasure" && !string.IsNullOrEmpty(dataRecord.UnitOfMeasure)) ||
                        (columnName == "ActivityStatusDescription" && !string.IsNullOrEmpty(dataRecord.ActivityStatusDescription)) ||
                        (columnName == "Rate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Rate))) ||
                        (columnName == "Description" && !string.IsNullOrEmpty(dataRecord.Description)) ||
                        (columnName == "Status" && !string.IsNullOrEmpty(dataRecord.Status)) ||
                        (columnName == "GSTCode" && !string.IsNullOrEmpty(dataRecord.GSTCode)) ||
                        (columnName == "ActivityRateBasis" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.ActivityRateBasis)))
                        )
                        isEnabled = true;
                    break;
                // Reached for every name not listed above, including null and differently cased
                // names, so such cells are never drillable.
                default:
                    isEnabled = false;
                    break;
            }
            // A single exit returns whatever the matched group set. A group whose condition failed
            // leaves the initial false in place.
            return isEnabled;
        }

        /// <summary>
        /// Opens a view-only window for the record behind a cell when the column is listed and its
        /// value passes the same kind of non-empty test used by CheckCellDrilldownEnable. The id
        /// passed depends on the group: JobId for job columns, ActivitySlipRecordId for slip,
        /// amount, employee, customer and supplier columns, and ActivityID for activity columns. It
        /// returns nothing, so a caller cannot tell whether a window opened.
        /// </summary>
        public static void CheckReportDrilldown(string columnName, RFActivityLogBaseDataModel dataRecord)
        {
            // There is no default branch. Unmatched names, including null, leave the switch
            // without any effect and without reading dataRecord.
            switch (columnName)
            {
                // Job columns open the job window keyed by JobId. As in the enable test, the whole
                // group needs JobDetails to be non-null, so StartDate or JobStatus open nothing
                // when JobDetails is null.
                case "JobDetails.JobNo":
                case "JobDetails.SubjobOf":
                case "JobDetails.JobName":
                case "JobDetails.JobDescription":
                case "JobDetails.LinkedCustomer":
                case "JobDetails.JobContact":
                case "JobDetails.JobManager":
                case "ViewPerComplete":
                case "StartDate":
                case "JobStatus":
                case "FinishDate":
                case "Reimbursable":

                    if (dataRecord.JobDetails != null && ((columnName == "JobDetails.JobNo" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobNo)) ||
                        (columnName == "JobDetails.SubjobOf" && !string.IsNullOrEmpty(dataRecord.JobDetails.SubjobOf)) ||
                        (columnName == "JobDetails.JobName" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobName)) ||
                        (columnName == "JobDetails.JobDescription" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobDescription)) ||
                        (columnName == "JobDetails.JobContact" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobContact)) ||
                        (columnName == "ViewPerComplete" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.JobDetails.PerComplete))) ||
                        (columnName == "StartDate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.StartDate))) ||
                        (columnName == "FinishDate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.FinishDate))) ||
                         (columnName == "JobDetails.JobManager" && !string.IsNullOrEmpty(dataRecord.JobDetails.JobManager)) ||
                         (columnName == "JobDetails.LinkedCustomer" && !string.IsNullOrEmpty(dataRecord.JobDetails.LinkedCustomer)) ||
                         (columnName == "JobStatus" && !string.IsNullOrEmpty(dataRecord.JobStatus)) ||
                        (columnName == "Reimbursable" && !string.IsNullOrEmpty(dataRecord.Reimbursable))
                        ))
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.JobLinked, typeof(IJob), dataRecord.JobId, EditMode.ViewOnly);
                    break;

                // This list has no Paychequedate or PaychequeNo label. Those columns reach the
                // missing default, so no window opens for them here even though
                // CheckCellDrilldownEnable can return true for them.
                case "PayrollCategory":
                case "IncomeAcct":
                case "Date":
                case "Stop":
                case "Start":
                case "Notes":
                case "ElapsedTime":
                case "SlipID":
                case "Activity":
                case "Customer":
                case "DaysOpen":
                    // Presence rules match the enable test: converted fields pass unless null, and
                    // string fields must be non-empty.
                    if ((columnName == "Date" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Date))) ||
                         (columnName == "Start" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Start))) ||
                        (columnName == "Stop" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Stop))) ||
                        (columnName == "ElapsedTime" && !string.IsNullOrEmpty(dataRecord.ElapsedTime)) ||
                        (columnName == "SlipID" && !string.IsNullOrEmpty(dataRecord.SlipID)) ||
                        (columnName == "Activity" && !string.IsNullOrEmpty(dataRecord.Activity)) ||
                        (columnName == "Customer" && !string.IsNullOrEmpty(dataRecord.Customer)) ||
                        (columnName == "Notes" && !string.IsNullOrEmpty(dataRecord.Notes)) ||
                        (columnName == "PayrollCategory" && !string.IsNullOrEmpty(dataRecord.PayrollCategory)) ||
                        (columnName == "DaysOpen" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.DaysOpen))) ||
                        (columnName == "IncomeAcct" && !string.IsNullOrEmpty(dataRecord.IncomeAcct))
                        )
                    {
                        // Every slip column opens the same activity slip, keyed by
                        // ActivitySlipRecordId in view-only mode, whichever field was clicked.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);
                    }
                    break;

                // Labels in this group with no clause below, such as BalanceNo or Amount, enter
                // the case but open nothing.
                case "ViewAdjustAmount":
                case "ViewBilledAmount":
                case "ViewBalanceHours":
                case "ViewBillableAmount":
                case "ViewAdjustHours":
                case "ViewBilledHours":
                case "BalanceNo":
                case "ViewUnits":
                case "ViewHours":
                case "BillableNo":
                case "ViewAmount":
                case "AdjustAmount":
                case "BilledAmount":
                case "ViewAdjustNo":
                case "ViewBilledNo":
                case "ViewUnitCost":
                case "Units":
                case "ViewEstCost":
                case "Amount":
                case "AdjustNo":
                case "BilledNo":
                case "ViewRate":
                case "BillableAmount":
                case "ViewBillableNo":
                case "BalanceAmount":
                case "ViewBalanceNo":
                case "ViewEstProfit":
                case "ViewBalanceAmount":
                    // "Units" passes with no value test. The window still reads
                    // ActivitySlipRecordId, so the record must be non-null here, unlike in the
                    // enable check.
                    if (
                        (columnName == "ViewUnits" && !string.IsNullOrEmpty(dataRecord.ViewUnits)) ||
                        (columnName == "Units") ||
                        (columnName == "ViewAdjustNo" && !string.IsNullOrEmpty(dataRecord.ViewAdjustNo)) ||
                        (columnName == "ViewBillableNo" && !string.IsNullOrEmpty(dataRecord.ViewBillableNo)) ||
                        (columnName == "ViewBilledNo" && !string.IsNullOrEmpty(dataRecord.ViewBilledNo)) ||
                        (columnName == "ViewBalanceNo" && !string.IsNullOrEmpty(dataRecord.ViewBalanceNo)) ||
                        (columnName == "ViewAmount" && !string.IsNullOrEmpty(dataRecord.ViewAmount)) ||
                        (columnName == "ViewAdjustAmount" && !string.IsNullOrEmpty(dataRecord.ViewAdjustAmount)) ||
                        (columnName == "ViewBillableAmount" && !string.IsNullOrEmpty(dataRecord.ViewBillableAmount)) ||
                        (columnName == "ViewBilledAmount" && !string.IsNullOrEmpty(dataRecord.ViewBilledAmount)) ||
                        (columnName == "ViewBillableNo" && !string.IsNullOrEmpty(dataRecord.ViewBillableNo)) ||
                        (columnName == "ViewBalanceAmount" && !string.IsNullOrEmpty(dataRecord.ViewBalanceAmount)) ||
                        (columnName == "ViewHours" && !string.IsNullOrEmpty(dataRecord.ViewHours)) ||
                        (columnName == "ViewAdjustHours" && !string.IsNullOrEmpty(dataRecord.ViewAdjustHours)) ||
                        (columnName == "ViewBilledHours" && !string.IsNullOrEmpty(dataRecord.ViewBilledHours)) ||
                        (columnName == "ViewBalanceHours" && !string.IsNullOrEmpty(dataRecord.ViewBalanceHours)) ||
                        (columnName == "ViewRate" && !string.IsNullOrEmpty(dataRecord.ViewRate)) ||
                        (columnName == "ViewUnitCost" && !string.IsNullOrEmpty(dataRecord.ViewUnitCost)) ||
                        (columnName == "ViewEstCost" && !string.IsNullOrEmpty(dataRecord.ViewEstCost)) ||
                        (columnName == "ViewEstProfit" && !string.IsNullOrEmpty(dataRecord.ViewEstProfit))

                        )
                    {
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);
                    }
                    break;

                // Employee columns open the activity slip, not an employee record, so the id comes
                // from the record rather than from EmployeeDetails.
                case "EmployeeDetails.Name":
                case "EmployeeDetails.CardID":
                    // The null guard is evaluated first, which keeps the Name and CardID reads
                    // from running on a missing EmployeeDetails.
                    if ((dataRecord.EmployeeDetails != null) && ((columnName == "EmployeeDetails.Name" && !string.IsNullOrEmpty(dataRecord.EmployeeDetails.Name)) ||
                        (columnName == "EmployeeDetails.CardID" && !string.IsNullOrEmpty(dataRecord.EmployeeDetails.CardID))))
                    {
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);

                    }
                    break;

                case "ViewEmployeeDetails.CustomListNo1":
                case "ViewEmployeeDetails.CustomListNo2":
                case "ViewEmployeeDetails.CustomListNo3":
                case "ViewEmployeeDetails.CustomFieldNo1":
                case "ViewEmployeeDetails.CustomFieldNo2":
                case "ViewEmployeeDetails.CustomFieldNo3":
                    // The six ViewEmployeeDetails custom columns share one null guard and, when
                    // any of them passes, open the slip by ActivitySlipRecordId.
                    if(dataRecord.ViewEmployeeDetails != null && ((columnName == "ViewEmployeeDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo1)) ||
                        (columnName == "ViewEmployeeDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo2)) ||
                        (columnName == "ViewEmployeeDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomListNo3)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo1)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo2)) ||
                        (columnName == "ViewEmployeeDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.ViewEmployeeDetails.CustomFieldNo3))))
                    {
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);
                    }

                    break;

                case "CustomerDetails.Name":
                case "CustomerDetails.CardID":
                case "CustomerDetails.CustomListNo1":
                case "CustomerDetails.CustomListNo2":
                case "CustomerDetails.CustomListNo3":
                case "CustomerDetails.CustomFieldNo1":
                case "CustomerDetails.CustomFieldNo2":
                case "CustomerDetails.CustomFieldNo3":

                    // Customer columns open the slip too, so clicking a customer name shows the
                    // slip that references it rather than a customer window.
                    if (dataRecord.CustomerDetails != null && ((columnName == "CustomerDetails.Name" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.Name)) ||
                        (columnName == "CustomerDetails.CardID" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CardID)) ||
                        (columnName == "CustomerDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo1)) ||
                        (columnName == "CustomerDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo2)) ||
                        (columnName == "CustomerDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomListNo3)) ||
                        (columnName == "CustomerDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo1)) ||
                        (columnName == "CustomerDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo2)) ||
                        (columnName == "CustomerDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.CustomerDetails.CustomFieldNo3))))
                    {
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);
                    }
                    break;
                case "ViewSupplierDetails.CustomListNo1":
                case "ViewSupplierDetails.CustomListNo2":
                case "ViewSupplierDetails.CustomListNo3":
                case "ViewSupplierDetails.CustomFieldNo1":
                case "ViewSupplierDetails.CustomFieldNo2":
                case "ViewSupplierDetails.CustomFieldNo3":
                    // Supplier custom columns follow the same pattern. Only numbers 1 to 3 are
                    // handled, and other names do nothing.
                    if (dataRecord.ViewSupplierDetails != null && ((columnName == "ViewSupplierDetails.CustomListNo1" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo1)) ||
                       (columnName == "ViewSupplierDetails.CustomListNo2" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo2)) ||
                       (columnName == "ViewSupplierDetails.CustomListNo3" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomListNo3)) ||
                       (columnName == "ViewSupplierDetails.CustomFieldNo1" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo1)) ||
                       (columnName == "ViewSupplierDetails.CustomFieldNo2" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo2)) ||
                       (columnName == "ViewSupplierDetails.CustomFieldNo3" && !string.IsNullOrEmpty(dataRecord.ViewSupplierDetails.CustomFieldNo3))))
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivitySlip, typeof(IActivitySlip), dataRecord.ActivitySlipRecordId, EditMode.ViewOnly);
                    break;

                case "ActivityIdentifier":
                case "ActivityStatusDescription":
                case "Rate":
                case "Description":
                case "Status":
                case "UnitOfMeasure":
                case "ActivityRateBasis":
                case "ActivityTypeDescription":
                case "GSTCode":
                    // Activity columns are the only group keyed by ActivityID, and they open the
                    // activity view rather than the slip. Rate and ActivityRateBasis pass whenever
                    // they are non-null.
                    if ((columnName == "ActivityIdentifier" && !string.IsNullOrEmpty(dataRecord.ActivityIdentifier)) ||
                        (columnName == "ActivityTypeDescription" && !string.IsNullOrEmpty(dataRecord.ActivityTypeDescription)) ||
                         (columnName == "UnitOfMeasure" && !string.IsNullOrEmpty(dataRecord.UnitOfMeasure)) ||
                        (columnName == "ActivityStatusDescription" && !string.IsNullOrEmpty(dataRecord.ActivityStatusDescription)) ||
                        (columnName == "Rate" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.Rate))) ||
                        (columnName == "Description" && !string.IsNullOrEmpty(dataRecord.Description)) ||
                        (columnName == "Status" && !string.IsNullOrEmpty(dataRecord.Status)) ||
                        (columnName == "GSTCode" && !string.IsNullOrEmpty(dataRecord.GSTCode)) ||
                        (columnName == "ActivityRateBasis" && !string.IsNullOrEmpty(Convert.ToString(dataRecord.ActivityRateBasis)))
                        )
                       RFDataViewModelFactory.ShowUIWindow(UIViewType.Activity, typeof(IActivity), dataRecord.ActivityID, EditMode.ViewOnly);
                    break;
            }
        }


        /// <summary>
        /// Returns true only when e.Group.Name holds one of four parent slip models and that
        /// model's ActivityStatus flag is false. Example: a customer slip parent with
        /// ActivityStatus false gives true, and the same object with the flag true gives false.
        /// Both e and e.Group are dereferenced, so they must be non-null. A null Name simply fails
        /// every type test.
        /// </summary>
        public static bool CheckforGroupActivityStatus(GroupFooterTextCalcEventArgs e)
        {
            // Each is test comes before the matching as cast and short-circuits with &&, so the
            // cast result is never null when ActivityStatus is read.
            if ((e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityStatus) ||
                (e.Group.Name is RFCustomerSlipDetailParentDataModel && !(e.Group.Name as RFCustomerSlipDetailParentDataModel).ActivityStatus) ||
                (e.Group.Name is RFEmployeeSlipDetailParentDataModel && !(e.Group.Name as RFEmployeeSlipDetailParentDataModel).ActivityStatus) ||
                (e.Group.Name is RFJobSlipDetailParentDataModel && !(e.Group.Name as RFJobSlipDetailParentDataModel).ActivityStatus)
                )
                return true;
            // Reached when Name is null, of another type, or a listed model whose flag is true.
            return false;
        }

        /// <summary>
        /// Has the same shape as CheckforGroupActivityStatus but reads ActivityType instead. The
        /// two can disagree for one group: a model with ActivityStatus false and ActivityType true
        /// gives true from the first method and false from this one.
        /// </summary>
        public static bool CheckforGroupActivityType(GroupFooterTextCalcEventArgs e)
        {
            // Same is-then-as pairing as above, so ActivityType is read only on a non-null object
            // of the tested type. Any object outside the four parent types falls through to false.
            if ((e.Group.Name is RFActivitySlipDetailParentDataModel && !(e.Group.Name as RFActivitySlipDetailParentDataModel).ActivityType) ||
                (e.Group.Name is RFCustomerSlipDetailParentDataModel && !(e.Group.Name as RFCustomerSlipDetailParentDataModel).ActivityType) ||
                (e.Group.Name is RFEmployeeSlipDetailParentDataModel && !(e.Group.Name as RFEmployeeSlipDetailParentDataModel).ActivityType) ||
                (e.Group.Name is RFJobSlipDetailParentDataModel && !(e.Group.Name as RFJobSlipDetailParentDataModel).ActivityType)
               )
                return true;

            // Returns false for a null or unrelated Name, and for a listed model whose
            // ActivityType flag is true.
            return false;
        }
    }
}
