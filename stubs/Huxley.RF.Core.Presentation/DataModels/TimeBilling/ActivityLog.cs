// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog
{
    public class ActivitySlipSummaryModel
    {
        public string Activity { get; set; }
        public int? ActivityID { get; set; }
        public string ActivityIdentifier { get; set; }
        public string ActivityRateBasis { get; set; }
        public string ActivityRateToUse { get; set; }
        public int ActivityRecordId { get; set; }
        public int ActivitySlipRecordId { get; set; }
        public bool ActivityStatus { get; set; }
        public ActivityType ActivityType { get; set; }
        public decimal AdjustAmount { get; set; }
        public decimal AdjustHours { get; set; }
        public decimal AdjustNo { get; set; }
        public decimal Amount { get; set; }
        public decimal BalanceAmount { get; set; }
        public decimal BalanceHours { get; set; }
        public decimal BalanceNo { get; set; }
        public decimal BillableAmount { get; set; }
        public decimal BillableNo { get; set; }
        public decimal BilledAmount { get; set; }
        public decimal BilledHours { get; set; }
        public decimal BilledNo { get; set; }
        public RFActivityLogCardDetails CustomerDetails { get; set; }
        public RFActivityLogCardDetails EmployeeDetails { get; set; }
        public decimal EstCost { get; set; }
        public decimal EstProfit { get; set; }
        public int GroupActivityID { get; set; }
        public int? GroupCustomerID { get; set; }
        public int GroupEmpID { get; set; }
        public decimal Hours { get; set; }
        public int Id { get; set; }
        public RFActivityLogJobDetails JobDetails { get; set; }
        public string Notes { get; set; }
        public decimal Rate { get; set; }
        public SubtotalBy SubtotalbyType { get; set; }
        public RFActivityLogCardDetails SupplierDetails { get; set; }
        public decimal Units { get; set; }
    }

    public class RFActivityLogBaseDataModel : RFDataModel, IRFTimeBillingBaseDataModel
    {
        public string Activity { get; set; }
        public int? ActivityID { get; set; }
        public string ActivityIdentifier { get; set; }
        public RFActivityLogSlipDetails ActivityLogDetails { get; set; }
        public string ActivityRateBasis { get; set; }
        public string ActivityRateToUse { get; set; }
        public RFActivitySlipDetailParentDataModel ActivitySlipDetailGroup { get; set; }
        public int ActivitySlipRecordId { get; set; }
        public ActivityStatus ActivityStatus { get; set; }
        public string ActivityStatusDescription { get; set; }
        public ActivityType ActivityType { get; set; }
        public string ActivityTypeDescription { get; set; }
        public decimal AdjustAmount { get; set; }
        public decimal AdjustHours { get; set; }
        public decimal AdjustNo { get; set; }
        public decimal Amount { get; set; }
        public decimal BalanceAmount { get; set; }
        public decimal BalanceHours { get; set; }
        public decimal BalanceNo { get; set; }
        public decimal BillableAmount { get; set; }
        public decimal BillableNo { get; set; }
        public decimal BilledAmount { get; set; }
        public decimal BilledHours { get; set; }
        public decimal BilledNo { get; set; }
        public int BusinessEventId { get; set; }
        public decimal Charge { get; set; }
        public decimal ChargeableAmount { get; set; }
        public string Customer { get; set; }
        public RFActivityLogCardDetails CustomerDetails { get; set; }
        public RFCustomerSlipDetailParentDataModel CustomerSlipDetailGroup { get; set; }
        public DateTime? Date { get; set; }
        public int? DaysOpen { get; set; }
        public string Description { get; set; }
        public TimeSpan Elapsed { get; set; }
        public string ElapsedTime { get; set; }
        public RFActivityLogCardDetails EmployeeDetails { get; set; }
        public RFEmployeeSlipDetailParentDataModel EmployeeSlipDetailGroup { get; set; }
        public decimal EstCost { get; set; }
        public decimal EstProfit { get; set; }
        public DateTime? FinishDate { get; set; }
        public string GSTCode { get; set; }
        public int GroupActivityID { get; set; }
        public int? GroupCustomerID { get; set; }
        public int GroupEmpID { get; set; }
        public decimal Hours { get; set; }
        public string Identifier { get; set; }
        public string IncomeAcct { get; set; }
        public RFActivityLogJobDetails JobDetails { get; set; }
        public int? JobId { get; set; }
        public string JobNo { get; set; }
        public RFJobSlipDetailParentDataModel JobSlipDetailGroup { get; set; }
        public string JobStatus { get; set; }
        public decimal NonCharge { get; set; }
        public string Notes { get; set; }
        public string PaychequeNo { get; set; }
        public DateTime? Paychequedate { get; set; }
        public string PayrollCategory { get; set; }
        public int PayrollType { get; set; }
        public decimal PercentChargableHours { get; set; }
        public decimal PercentNonChargebleHours { get; set; }
        public decimal PerofHours { get; set; }
        public decimal Rate { get; set; }
        public int? RateBasis { get; set; }
        public string Reimbursable { get; set; }
        public string SlipID { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? StartDate { get; set; }
        public string Status { get; set; }
        public DateTime? Stop { get; set; }
        public int SubGroupId { get; set; }
        public string SubtotalbyName { get; set; }
        public SubtotalBy SubtotalbyType { get; set; }
        public decimal TotalDiff { get; set; }
        public decimal UnitDiff { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Units { get; set; }
        public string ViewAdjustAmount { get; set; }
        public string ViewAdjustHours { get; set; }
        public string ViewAdjustNo { get; set; }
        public string ViewAmount { get; set; }
        public string ViewBalanceAmount { get; set; }
        public string ViewBalanceHours { get; set; }
        public string ViewBalanceNo { get; set; }
        public string ViewBillableAmount { get; set; }
        public string ViewBillableNo { get; set; }
        public string ViewBilledAmount { get; set; }
        public string ViewBilledHours { get; set; }
        public string ViewBilledNo { get; set; }
        public string ViewCardID { get; set; }
        public string ViewCharge { get; set; }
        public string ViewChargeableAmount { get; set; }
        public RFActivityLogCardDetails ViewEmployeeDetails { get; set; }
        public string ViewEstCost { get; set; }
        public string ViewEstProfit { get; set; }
        public string ViewHours { get; set; }
        public string ViewNonCharge { get; set; }
        public string ViewPerComplete { get; set; }
        public string ViewPercentChargableHours { get; set; }
        public string ViewPercentNonChargebleHours { get; set; }
        public string ViewPerofHours { get; set; }
        public string ViewRate { get; set; }
        public string ViewSubtotalbyName { get; set; }
        public RFActivityLogCardDetails ViewSupplierDetails { get; set; }
        public string ViewUnitCost { get; set; }
        public string ViewUnits { get; set; }

        public RFActivityLogBaseDataModel()
        {
        }

        public RFActivityLogBaseDataModel(ActivitySlipSummaryModel summary)
        {
        }
    }

    public class RFActivityLogCardDetails
    {
        public string CardID { get; set; }
        public decimal CostPerHour { get; set; }
        public string CustomFieldNo1 { get; set; }
        public string CustomFieldNo2 { get; set; }
        public string CustomFieldNo3 { get; set; }
        public string CustomListNo1 { get; set; }
        public string CustomListNo2 { get; set; }
        public string CustomListNo3 { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
    }

    public class RFActivityLogJobDetails
    {
        public int? Job { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobNo { get; set; }
        public int JobRecordId { get; set; }
        public bool JobStatus { get; set; }
        public string LinkedCustomer { get; set; }
        public decimal PerComplete { get; set; }
        public string SubjobOf { get; set; }
    }

    public class RFActivityLogSlipDetails
    {
        public string Selected { get; set; }
    }

    public class RFActivitySlipDetailParentDataModel : RFDataModel
    {
        public string Activity { get; set; }
        public bool ActivityStatus { get; set; }
        public bool ActivityType { get; set; }
    }

    public class RFCustomerSlipDetailParentDataModel : RFDataModel
    {
        public bool ActivityStatus { get; set; }
        public bool ActivityType { get; set; }
        public string CustomerName { get; set; }
    }

    public class RFEmployeeSlipDetailParentDataModel : RFDataModel
    {
        public bool ActivityStatus { get; set; }
        public bool ActivityType { get; set; }
        public string EmpName { get; set; }
    }

    public class RFJobSlipDetailParentDataModel : RFDataModel
    {
        public bool ActivityStatus { get; set; }
        public bool ActivityType { get; set; }
        public string JobNo { get; set; }
    }
}
