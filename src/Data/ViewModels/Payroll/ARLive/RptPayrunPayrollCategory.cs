/*
 * A payroll category record for payrun reports. The constructor sets every property, and the
 * private setters keep outside code from changing them afterwards.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
	public class RptPayrunPayrollCategory : IRptPayrunPayrollCategory
	{
		/// <summary>
		/// recordId becomes Id and description becomes CategoryDescription. wageTypeId may be null.
		/// </summary>
		public RptPayrunPayrollCategory(int recordId, int categoryTypeId, string description, STPCategory stpCategory, bool isBeforeTax, int? wageTypeId)
		{
			Id = recordId;
			CategoryTypeId = categoryTypeId;
			CategoryDescription = description;
			StpCategory = stpCategory;
			IsBeforeTax = isBeforeTax;
			WageTypeId = wageTypeId;
		}

		public int Id { get; private set; }
		
		public int CategoryTypeId { get; private set; }
		
		public string CategoryDescription { get; private set; }

		public STPCategory StpCategory { get; private set; }

		public bool IsBeforeTax { get; private set; }

		public int? WageTypeId { get; private set; }
	}
}
