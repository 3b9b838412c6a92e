using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// A recorded statement date shown in the statement date list.
    /// </summary>
    public class StatementDateItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatementDateItem" /> class.
        /// </summary>
        /// <param name="statementDate">The statement date.</param>
        public StatementDateItem(DateTime statementDate)
        {
            this.Date = statementDate;
        }

        /// <summary>
        /// Gets the statement date.
        /// </summary>
        public DateTime Date
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the statement date in short date format.
        /// </summary>
        public override string ToString()
        {
            // "d" gives the culture's short date pattern, so the list shows no time part.
            return this.Date.ToString("d");
        }
    }
}
