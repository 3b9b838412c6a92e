/*
 * Defines a financial year keyed by its year number, with start and end dates taken from the
 * DateUtility payroll-year helpers. It also defines a static holder for a list of such years. The
 * list is created empty in the static constructor and returned by GetFYs, and nothing in the
 * holder adds to it.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    public class FinancialYear
    {
        public FinancialYear()
        {
            Description = string.Empty;
        }

        public int Year { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both dates are recomputed from Year on every read, so they follow any later change to
        /// Year.
        /// </summary>
        public System.DateTime StartDate
        {
            get
            {
                return VALNEVIK.Huxley.Utilities.DateUtility.PayrollYearStartDate(this.Year);
            }
        }
        public System.DateTime ToDate
        {
            get
            {
                return VALNEVIK.Huxley.Utilities.DateUtility.PayrollYearEndDate(this.Year);
            }
        }

        /// <summary>
        /// The description comes first, then the year; for example, Year 2 with description "Next"
        /// renders as "Next [FY 2]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} [FY {1}]", this.Description, this.Year.ToString());
        }
    }

    public static class FYInfo
    {
        private static List<FinancialYear> fys;

        static FYInfo()
        {
            fys = new List<FinancialYear>();
        }

        private static IReportViewModel ViewModel
        {
            get
            {
                return null;
            }
        }

        public static System.Collections.Generic.IEnumerable<FinancialYear> GetFYs()
        {
            // Returns the shared static list itself, so every caller sees the same instance.
            return fys;
        }
    }

}
