/*
 * A mutable payrun register row with public setters and no logic. PeriodAmount and PeriodHours are
 * nullable, so either may be left unset.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
	public class RptPayrunRegisterDetail : IRptPayrunRegisterDetail
	{
		public int Id { get; set; }
		
		public IRptCardSummary Employee { get; set; }
		
		public IRptPayrunPayrollCategory PayrollCategory { get; set; }

		public decimal? PeriodAmount { get; set; }

		public decimal? PeriodHours { get; set; }

		public bool IsEntitlement { get; set; }

		public int EmpPayDtlsId { get; set; }
	}
}
