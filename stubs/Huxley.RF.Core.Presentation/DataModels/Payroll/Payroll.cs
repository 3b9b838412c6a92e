// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll).
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll
{
    public class RFDeductionCategoryDataModel : RFDataModel
    {
        public decimal? BasisAmount { get; set; }
        public decimal? BasisPercentage { get; set; }
        public string BasisPeriod { get; set; }
        public string CalculationBasis { get; set; }
        public string Description { get; set; }
        public decimal? LimitAmount { get; set; }
        public decimal? LimitPercentage { get; set; }
        public string LimitPeriod { get; set; }
        public string LimitType { get; set; }

        public static IEnumerable<string> GetCalculationBasisList()
        {
            // This stub always returns an empty sequence, so callers get no calculation bases.
            return Enumerable.Empty<string>();
        }
    }

    public class RFEmployeeCardTag
    {
        public string Identifier { get; set; }
    }

    public class RFEmployeePaymentSummaryDetails
    {
        public int EmployeeId { get; set; }
    }

    public class RFEmployeeRegisterDataModelBase : RFDataModel
    {
        public RFPayrollEmployeeDataModel Employee { get; set; }
    }

    public class RFEmployeeSuperannuationAdviceSummaryDataModel : RFDataModel
    {
        public int CategoryType { get; set; }
        public decimal ContributionAmount { get; set; }
        public int ContributionBasis { get; set; }
        public string ContributionType { get; set; }
        public RFPayrollEmployeeDataModel EmployeeSuperDetails { get; set; }
        public int PayrollCategoryId { get; set; }
    }

    public class RFEmployeesActivityDetailDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public decimal Hours { get; set; }
        public string Identifier { get; set; }
        public string PayrollCategoryDescription { get; set; }
        public int PayrollCategoryTypeSortOrder { get; set; }
    }

    public class RFEmployeesActivitySummaryDataModel : RFDataModel
    {
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public decimal Deductions { get; set; }
        public string EmployeeName { get; set; }
        public decimal Entitlements { get; set; }
        public decimal Expenses { get; set; }
        public string Identifier { get; set; }
        public decimal NetPay { get; set; }
        public decimal Taxes { get; set; }
        public decimal Wages { get; set; }
    }

    public class RFEmployeesPayrollAdviceDataModel : RFDataModel
    {
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeLastName { get; set; }
        public DateTime? PaymentDate { get; set; }
        public int PayrollCategoryTypeId { get; set; }
        public int PayrollCategoryTypeOrder { get; set; }
        public string PayrollDescription { get; set; }
        public RFPayrollEventDetails PayrollEventDetails { get; set; }
        public decimal YearToDate { get; set; }
    }

    public class RFEmploymentDetailsDataModel : RFDataModel
    {
        public RFAddressDataModel Address1 { get; set; }
        public RFAddressDataModel Address2 { get; set; }
        public decimal AnnualSalary { get; set; }
        public string CardID { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string EmployeeGender { get; set; }
        public string EmploymentBasis { get; set; }
        public string EmploymentCategory { get; set; }
        public string EmploymentClassification { get; set; }
        public string EmploymentStatus { get; set; }
        public decimal ExtraTax { get; set; }
        public decimal HourlyRate { get; set; }
        public string Identifier { get; set; }
        public string MethodOfTermination { get; set; }
        public string Name { get; set; }
        public string PayBasis { get; set; }
        public string PayFrequency { get; set; }
        public decimal PayPeriodHours { get; set; }
        public string PaymentMethod { get; set; }
        public string Salutation { get; set; }
        public DateTime? StartDate { get; set; }
        public string SuperannuationFund { get; set; }
        public string SuperannuationFundMembershipNumber { get; set; }
        public string TaxFileNumber { get; set; }
        public string TaxScale { get; set; }
        public string TerminatedBy { get; set; }
        public DateTime? TerminationDate { get; set; }
        public string TerminationReason { get; set; }
        public decimal TotalRebates { get; set; }
    }

    public class RFEntitlementBalanceDataModelBase : RFDataModel
    {
        public RFPayrollEmployeeDataModel Employee { get; set; }
        public RFPayrollCategoryDetails Entitlement { get; set; }
    }

    public class RFJournalSummary
    {
        public int CardId { get; set; }
        public string CardName { get; set; }
    }

    public class RFLiabilitiesPayRegisterDetailDataModel : RFDataModel
    {
        public decimal? Amount { get; set; }
        public DateTime? DatePaid { get; set; }
        public string EmployeeName { get; set; }
        public string EventId { get; set; }
        public int LiabilitiesEventId { get; set; }
        public DateTime? PayPeriodEnd { get; set; }
        public DateTime? PayPeriodStart { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
    }

    public class RFPayVerificationDataModel : RFDataModel
    {
        public int DisplayIndex { get; set; }
        public int EmpId { get; set; }
        public RFPayrollEmployeeDataModel EmployeeDetails { get; set; }
        public string Name { get; set; }
        public string PayrollCategoryDescription { get; set; }
    }

    public class RFPaymentSummariesVerificationDataModel : RFDataModel
    {
        public RFEmployeePaymentSummaryDetails EmployeePaymentSummary { get; set; }
    }

    public class RFPayrollAmountByCategoryDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
    }

    public class RFPayrollCategoryDetails
    {
        public string CategoryDescription { get; set; }
        public string CategoryName { get; set; }
        public PayrollCategoryType CategoryType { get; set; }
        public string CategoryTypeDesc { get; set; }
        public int CategoryTypeId { get; set; }
        public int DisplayIndex { get; set; }
        public int Id { get; set; }
        public int? WageTypeId { get; set; }
    }

    public class RFPayrollCategoryGroupSummary
    {
        public string CategoryTypeDesc { get; set; }
        public int CategoryTypeId { get; set; }
    }

    public class RFPayrollCategoryListDataModel : RFDataModel
    {
        public string CategoryDescription { get; set; }
    }

    public class RFPayrollCategoryLookupDataModel : RFDataModel
    {
        public string CategoryDescription { get; set; }
        public int CategoryId { get; set; }
        public string CategoryTypeDescription { get; set; }
        public int CategoryTypeId { get; set; }
    }

    public class RFPayrollCategorySummaryDataModel : RFDataModel
    {
        public RFPayrollCategoryGroupSummary CategoryGroupSummary { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
        public decimal? Period1Amount { get; set; }
        public decimal? Period1Hours { get; set; }
        public decimal? Period2Amount { get; set; }
        public decimal? Period2Hours { get; set; }
        public decimal? Period3Amount { get; set; }
        public decimal? Period3Hours { get; set; }
        public decimal? Period4Amount { get; set; }
        public decimal? Period4Hours { get; set; }
        public decimal? Period5Amount { get; set; }
        public decimal? Period5Hours { get; set; }
    }

    public class RFPayrollCategoryTransactionDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Account { get; set; }
        public string Address { get; set; }
        public decimal Amount { get; set; }
        public string CardIdentifier { get; set; }
        public RFPayrollCategoryDetails Category { get; set; }
        public decimal? Credit { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public RFPayrollEmployeeDataModel Employee { get; set; }
        public string IdNumber { get; set; }
        public RFJobDataModel Job { get; set; }
        public IEnumerable<int> JobList { get; set; }
        public EmployeePaymentTypeEnum Method { get; set; }
        public int ParantEventId { get; set; }
        public string Payee { get; set; }
        public RFPayrollCategoryListDataModel PayrollCategory { get; set; }
        public string Phone { get; set; }
        public DateTime SessionDate { get; set; }
        public int SessionUserId { get; set; }
        public SourceJournalTypes Source { get; set; }
        public string TaxFileNumber { get; set; }
    }

    public class RFPayrollEmployeeDataModel : RFDataModel
    {
        public string CardName { get; set; }
        public IEnumerable<RFEmployeeCardTag> CardTags { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomListValue1 { get; set; }
        public string CustomListValue2 { get; set; }
        public string CustomListValue3 { get; set; }
        public string EmployeeName { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
    }

    public class RFPayrollEventDetails
    {
        public int EmployeeId { get; set; }
    }

    public class RFPayrollJournalDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Acct { get; set; }
        public int CardId { get; set; }
        public string ChequeNo { get; set; }
        public decimal? Credit { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public decimal? Debit { get; set; }
        public string Identifier { get; set; }
        public RFJobDataModel Job { get; set; }
        public string JobStatus { get; set; }
        public RFJournalSummary JournalSummary { get; set; }
        public int ParentEventId { get; set; }
    }

    public class RFPayrollLiabilityByCategoryDataModel : RFDataModel
    {
        public decimal? Amount { get; set; }
        public string EmpName { get; set; }
        public bool IsPaid { get; set; }
        public int ParentId { get; set; }
        public DateTime? PayPeriodEnd { get; set; }
        public DateTime? PayPeriodStart { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
        public string PayrollCategoryDescription { get; set; }
        public DateTime? PayrollPaymentDate { get; set; }
        public string Status { get; set; }
    }

    public class RFPayrollSummaryDataModel : RFDataModel
    {
        public RFPayrollCategoryDetails CategoryTypeDetails { get; set; }
    }

    public class RFPayrollTimesheetDataModel : RFDataModel
    {
        public string ActivityName { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomerName { get; set; }
        public RFPayrollTimesheetEmpDtls EmpDtls { get; set; }
        public DateTime EndDate { get; set; }
        public int EntryId { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public decimal? Fri { get; set; }
        public string Identifier { get; set; }
        public string JobName { get; set; }
        public decimal? Mon { get; set; }
        public string Notes { get; set; }
        public string PayrollCategoryDesc { get; set; }
        public decimal? Sat { get; set; }
        public DateTime StartDate { get; set; }
        public string StartStopDesc { get; set; }
        public decimal? Sun { get; set; }
        public decimal? Thu { get; set; }
        public decimal TotalHours { get; set; }
        public decimal? Tue { get; set; }
        public decimal? Wed { get; set; }
    }

    public class RFPayrollTimesheetEmpDtls
    {
        public string EmpName { get; set; }
        public int Id { get; set; }
    }

    public class RFPayrollTimesheetUnprocessedDataModel : RFDataModel
    {
        public RFPayrollEmployeeDataModel Employee { get; set; }
        public DateTime? EntryDate { get; set; }
        public bool IsSelected { get; set; }
        public PayFrequency PayFrequency { get; set; }
        public string PayrollCategoryDesc { get; set; }
    }

    public class RFStandardPayDetailsDataModel : RFDataModel
    {
        public decimal? Amount { get; set; }
        public string Description { get; set; }
        public RFPayrollEmployeeDataModel EmployeeDetails { get; set; }
        public decimal? Hours { get; set; }
        public string JobNo { get; set; }
        public string Type { get; set; }
    }

    public class RFStatePayrollTaxDataModel : RFDataModel
    {
        public RFStatePayrollTaxIntDataModel StatePayrollTaxIntDataModel { get; set; }
    }

    public class RFStatePayrollTaxIntDataModel
    {
        public decimal? ContractorPayments { get; set; }
        public decimal? FringeBenefits { get; set; }
        public decimal? OtherFees { get; set; }
    }

    public class RFSuperannuationAccrualByFundDetailDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeMemberNumber { get; set; }
        public string EmployeeName { get; set; }
        public int EmployeePaymentId { get; set; }
        public bool IsSuperannuationGuarantee { get; set; }
        public DateTime? PayPeriodEnd { get; set; }
        public DateTime? PayPeriodStart { get; set; }
        public string PayrollCategoryDescription { get; set; }
        public int PayrollCategoryId { get; set; }
        public RFSuperannuationFundDetailGroup SuperannuationFundDetailGroup { get; set; }
        public RFSuperannuationFundDetails SuperannuationFundDetails { get; set; }
    }

    public class RFSuperannuationAccrualByFundSummaryDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string PayrollCategoryDescription { get; set; }
        public int PayrollCategoryId { get; set; }
        public RFSuperannuationFundDetails SuperannuationFundDetails { get; set; }
    }

    public class RFSuperannuationEmployeeAdviceDetailDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int EmployeePaymentEventId { get; set; }
        public DateTime? PayPeriodEnd { get; set; }
        public DateTime? PayPeriodStart { get; set; }
        public string PayrollCategoryDescription { get; set; }
    }

    public class RFSuperannuationFundDetailGroup
    {
        public string PayrollCategoryDescription { get; set; }
        public int? SuperannuationFundId { get; set; }
    }

    public class RFSuperannuationFundDetails
    {
        public int Id { get; set; }
        public string SuperannuationContributionType { get; set; }
        public int? SuperannuationFundId { get; set; }
        public string SuperannuationFundName { get; set; }
    }

    public class RFSuperannuationFundsDataModel : RFDataModel
    {
        public string Description { get; set; }
        public string EmployerMembershipNumber { get; set; }
    }

    public class RFSuperannuationPaymentsByFundDataModel : RFDataModel
    {
        public decimal? Amount { get; set; }
        public int CardId { get; set; }
        public string CardName { get; set; }
        public RFSuperannuationPaymentsByFundEmployeeGroup EmployeeGroup { get; set; }
        public string EmployeeMemberNumber { get; set; }
        public RFSuperannuationPaymentsByFundDetails FundDetails { get; set; }
        public string Method { get; set; }
        public DateTime? PaidDate { get; set; }
        public DateTime? PayPeriodEnd { get; set; }
        public DateTime? PayPeriodStart { get; set; }
        public int PaymentEventId { get; set; }
        public string SuperAnnuationCategory { get; set; }
        public int SuperAnnuationCategoryId { get; set; }
        public string SuperannuationContributionType { get; set; }
        public int SuperannuationFundId { get; set; }
        public string SuperannuationFundName { get; set; }
    }

    public class RFSuperannuationPaymentsByFundDetails
    {
        public int Id { get; set; }
        public string SuperannuationFundName { get; set; }
    }

    public class RFSuperannuationPaymentsByFundEmployeeGroup
    {
        public int CardId { get; set; }
        public string CardName { get; set; }
        public int FundId { get; set; }
    }

    public class RFSuperannuationPayrollCategoryListDataModel : RFDataModel
    {
        public string CategoryDescription { get; set; }
        public string SuperannuationContributionType { get; set; }
    }

    public class RFEmployeeRegisterDetailDataModel : RFEmployeeRegisterDataModelBase
    {
        public RFPayrollCategoryGroupSummary CategoryGroupSummary { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
        public decimal? Period1Amount { get; set; }
        public decimal? Period1Hours { get; set; }
        public decimal? Period2Amount { get; set; }
        public decimal? Period2Hours { get; set; }
        public decimal? Period3Amount { get; set; }
        public decimal? Period3Hours { get; set; }
        public decimal? Period4Amount { get; set; }
        public decimal? Period4Hours { get; set; }
        public decimal? Period5Amount { get; set; }
        public decimal? Period5Hours { get; set; }
    }

    public class RFEmployeeRegisterSummaryDataModel : RFEmployeeRegisterDataModelBase
    {
        public decimal Entitlement { get; set; }
    }

    public class RFEntitlementBalanceDataModel : RFEntitlementBalanceDataModelBase
    {
        public string EmployeeOrEntitlement { get; set; }
        public string IdNumber { get; set; }
        public DateTime? PaidDate { get; set; }
    }

    public class RFEntitlementBalanceDetailDataModel : RFEntitlementBalanceDataModelBase
    {
        public decimal? AvailableHours { get; set; }
        public int DisplayIndex { get; set; }
        public RFPayrollEmployeeDataModel EmployeeDetails { get; set; }
        public decimal EntitlementAdjustment { get; set; }
        public decimal? HoursAccrued { get; set; }
        public decimal? HoursTaken { get; set; }
        public string IdNumber { get; set; }
        public string Note { get; set; }
        public decimal? OpeningHours { get; set; }
        public DateTime? PaidDate { get; set; }
        public int ParentEventId { get; set; }
        public DateTime? PeriodEndDate { get; set; }
        public DateTime? PeriodStartDate { get; set; }
    }
}
