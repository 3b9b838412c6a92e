namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    /// <summary>
    /// Defines types of the text block.
    /// </summary>
    public enum RFTextBlockTypes
    {
        /// <summary>
        /// Indicates that text block type is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Indicates that data set name is in text block.
        /// </summary>
        CompanyName = 1,
        
        /// <summary>
        /// Indicates that data set address is in text block.
        /// </summary>
        Address = 2,
        
        /// <summary>
        /// Indicates that report title is in text block.
        /// </summary>
        Title = 3,

        /// <summary>
        /// Indicates that report's data range is in text block.
        /// </summary>
        DateRange = 4,
        
        /// <summary>
        /// Indicates that page number is in text block.
        /// </summary>
        PageNumber = 5,
    }
}
