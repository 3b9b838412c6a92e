namespace VALNEVIK.Huxley.RF.Reports.Windows
{
    using System;
    using System.Linq;

    using VALNEVIK.Huxley.UI.Decorators;
    using VALNEVIK.Huxley.UI.Utilities;

    /// <summary>
    /// Represents the logicical data required when doing a ReportSaveAs operation
    /// </summary>
    public class ReportSaveAsInfo
    {
        /// <summary>
        /// Characters a report name may not contain. GetValidReportName and the validity checks
        /// both use this list.
        /// </summary>
        private static char[] InvalidChars = new char[] { '/', '\\', '\'', '|', '?', '*', '<', '>', '"' };
        private string _reportName = string.Empty;

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>
        /// The name of the report.
        /// </value>
        public string ReportName
        {
            get { return this._reportName; }

            set
            {
                // The value is stored even when invalid. IsValid, through the Save command, is
                // what blocks saving.
                this._reportName = value;
                if (string.IsNullOrEmpty(value))
                {
                    // Every assignment of an empty or null name shows this error, including bound
                    // edits that clear the text.
                    MessageBoxAlert.ShowErrorMessage(new ApplicationException("Report name is mandatory."), true);
                }
                else if (!this.IsReportNameValid)
                {
                    string InvalidReportChars = string.Empty;
                    foreach (char c in InvalidChars)
                    {
                        // Each character is followed by a space in the message, so the text reads
                        // "/ \ ' | ? * < > " ".
                        InvalidReportChars += c.ToString() + " ";
                    }
                    MessageBoxAlert.ShowErrorMessage(new ApplicationException("The report name cannot contain any of the following " + Environment.NewLine + InvalidReportChars), true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the report description.
        /// </summary>
        /// <value>
        /// The report description.
        /// </value>
        public string ReportDescription { get; set; }

        /// <summary>
        /// Gets the report type.
        /// </summary>
        /// <value>
        /// The report type.
        /// </value>
        public int? ReportType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // An empty name is rejected first. This also keeps IsReportNameValid from reading
                // a null name.
                bool isValid = !string.IsNullOrEmpty(this.ReportName);

                if (isValid)
                {
                    isValid = this.IsReportNameValid;
                }

                return isValid;
            }
        }

        /// <summary>
        /// Checks if all the characters in report name is valid
        /// (i.e) it should not contain / \ ' | ? * &lt; &gt; "
        /// </summary>
        /// <value>
        /// <c>true</c> if [is report name valid]; otherwise, <c>false</c>.
        /// </value>
        private bool IsReportNameValid
        {
            get
            {
                // Only reached with a non-empty name, from the setter or from IsValid.
                char[] repName = ReportName.ToCharArray();
                bool IsValid = true;

                foreach (char ch in repName)
                {
                    if (InvalidChars.Contains(ch))
                    {
                        IsValid = false;
                        break;
                    }
                }

                return IsValid;
            }
        }

        public static string GetValidReportName(string reportName)
        {
            char[] repName = reportName.ToCharArray();
            foreach (char ch in repName)
            {
                if (InvalidChars.Contains(ch))
                {
                    // Replace changes every occurrence, so a repeated character is already handled
                    // when it comes up again. For example, "Q1/Q2?" becomes "Q1_Q2_".
                    reportName = reportName.Replace(ch, '_');
                }
            }

            return reportName;
        }
    }
}
