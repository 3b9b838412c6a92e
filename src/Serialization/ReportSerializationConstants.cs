namespace VALNEVIK.Huxley.RF.Reports.Serialization
{
    /// <summary>
    /// Defines constants for report serialization.
    /// </summary>
    public static class ReportSerializationConstants
    {
        /// <summary>
        /// Table node name.
        /// </summary>
        public const string TABLE_NODE = "ReportTableDef";

        /// <summary>
        /// Table columns node name.
        /// </summary>
        public const string TABLE_COLUMNS_NODE = "ReportColumnsDef";

        /// <summary>
        /// Table groups node name.
        /// </summary>
        public const string TABLE_GROUPS_NODE = "ReportGroupsDef";

        /// <summary>
        /// Filters node name.
        /// </summary>
        public const string REPORT_FILTERS_NODE = "ReportFilters";

        /// <summary>
        /// Sorting node name.
        /// </summary>
        public const string REPORT_SORTING_NODE = "ReportSorting";

        /// <summary>
        /// Sorting item node name.
        /// </summary>
        public const string REPORT_SORT_ITEM_NODE = "ReportSortItem";

        /// <summary>
        /// Sorting item property attribute name.
        /// </summary>
        public const string REPORT_SORT_ITEM_PROP_ATTRIBUTE = "PropertyName";

        /// <summary>
        /// Sorting item direction attribute name.
        /// </summary>
        public const string REPORT_SORT_ITEM_DIRECTION_ATTRIBUTE = "Direction";

        /// <summary>
        /// Data view node name.
        /// </summary>
        public const string REPORT_DATAVIEW_PROPS_NODE = "ReportDataViewProperties";

        /// <summary>
        /// Base controls node name.
        /// </summary>
        public const string REPORT_BASECONTROLS_NODE = "ReportBaseControls";
        
        /// <summary>
        /// Report shade rows if zebra stripe is enabled.
        /// </summary>
        public const string REPORT_SHOW_ROWSHADING = "ReportShowRowShading";
    }
}
