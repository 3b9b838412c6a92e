namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    /// <summary>
    /// Represents types of report parts that can be displayed within report.
    /// </summary>
    public enum ContentTypes
    {
        /// <summary>
        /// Indicates that content type is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Represents column header that is displayed at top of column.
        /// </summary>
        ColumnHeader = 1,

        /// <summary>
        /// Represents invisible column header.
        /// </summary>
        InvisibleColumnHeader = 2,

        /// <summary>
        /// Represents data detail.
        /// </summary>
        Detail = 3,

        /// <summary>
        /// Represents report footnote.
        /// </summary>
        Footnote = 4,

        /// <summary>
        /// Represents header of data group.
        /// </summary>
        GroupHeader = 5,

        /// <summary>
        /// Represents footing of data group.
        /// </summary>
        GroupFooter = 6,

        /// <summary>
        /// Represents data group separator.
        /// </summary>
        GroupSeparator = 7,

        /// <summary>
        /// Represents header of the page.
        /// </summary>
        PageHeader = 8,

        /// <summary>
        /// Represents footer of the page.
        /// </summary>
        PageFooter = 9,

        /// <summary>
        /// Represents header of entire report.
        /// </summary>
        ReportHeader = 10,

        /// <summary>
        /// Represents footer of entire report.
        /// </summary>
        ReportFooter = 11,
    }
}
