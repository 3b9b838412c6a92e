namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    using System;

    /// <summary>
    /// <para>
    /// Represents type of the column that is displayed on the report page.
    /// </para>
    /// Summary: These represent type of the report column that is to be displayed on the report page, when
    /// formating the column data.
    /// </summary>
    public enum ReportColumnType
    {
        /// <summary>
        /// Text represents simple text that is written to the page.
        /// </summary>
        Text = 0,

        /// <summary>
        /// Currency represents currency, which is written in the currency format that is currently set on customers computer.
        /// Eg.: '$125,2345.32'
        /// </summary>
        Currency = 1,

        /// <summary>
        /// Percent represents a value that is written in percents format.
        /// Eg.: '34.5%'
        /// </summary>
        Percent = 2,

        /// <summary>
        /// Number formats data as decimal number and adds '#,0.00' format.
        /// Eg.: '4200,23'
        /// </summary>
        Number = 3,

        /// <summary>
        /// Date and Time represents a date and time value.
        /// </summary>
        DateTime = 4,
    }
}
