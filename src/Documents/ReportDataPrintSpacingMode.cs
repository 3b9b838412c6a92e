namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Indicates how the spacing between report rows obtained during the printing is computed. Its possible values are
    /// Relative, Absolute meaning that spacing between report rows is computed as relative or absolute values
    /// respectively.
    /// </summary>
    public enum ReportDataPrintSpacingMode
    {
        /// <summary>
        /// Indicates that spacing between report rows during the printing is calculated as relative value.
        /// </summary>
        Relative = 0,

        /// <summary>
        /// Indicates that spacing between report rows during the printing is calculated as absolute value.
        /// </summary>
        Absolute = 1,
    }
}
