/*
 * Holds the date range, and optionally the financial year, that a date-filter command applies to a
 * report.
 */
namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    using System;

    public class ReportFilterByDateParams
    {
        public ReportFilterByDateParams()
        {
        }

        public FinancialYear FY { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }

        /// <summary>
        /// This overload leaves FY as it was, so a year set earlier stays alongside the new range.
        /// </summary>
        public void InitialiseDateRanges(DateTime fromDate, DateTime toDate)
        {
            this.FromDate = fromDate;
            this.ToDate = toDate;
        }

        public void InitialiseDateRanges(DateTime fromDate, DateTime toDate, FinancialYear fy)
        {
            this.FromDate = fromDate;
            this.ToDate = toDate;
            this.FY = fy;
        }
    }
}
