namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Summary: This enumeration is used to determine footer calculation type.
    /// </summary>
    public enum FooterCalcType
    {
        /// <summary>
        /// Summary: Use this value if you don't want to associate footer calculation with any implementation.
        /// </summary>
        None,

        /// <summary>
        /// Summary: Use this value if you want to compute footer value as sum of child's.
        /// </summary>
        Sum,

        /// <summary>
        /// Summary: Use this value if you want to compute footer value based on some abstract methodology which
        ///          isn't clearly defined.
        /// </summary>
        Custom,
    }
}
