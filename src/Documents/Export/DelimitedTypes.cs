namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    /// <summary>
    /// Defines types of plain text delimiters. If delimiter's type is <see cref="DelimitedTypes.Comma"/> comma is
    /// used as a delimiter, if its type is <see cref="DelimitedTypes.Tab"/> tab space is used as a delimiter.
    /// </summary>
    public enum DelimitedTypes
    {
        /// <summary>
        /// Indicates that delimiter is a comma.
        /// </summary>
        Comma = 0,

        /// <summary>
        /// Indicates that delimiter is a tab space.
        /// </summary>
        Tab = 1,
    }
}
