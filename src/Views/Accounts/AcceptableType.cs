namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    using System;
    
    /// <summary>
    /// Summary: This enumerator is a type of data that is acceptable on a row in the table.
    /// </summary>
    [Flags]
    public enum AcceptableType
    {
        /// <summary>
        /// Summary: Row column Header Account is acceptable 
        /// </summary>
        HeaderAccount = 1,

        /// <summary>
        /// Summary: Row column Detail Account is acceptable 
        /// </summary>
        DetailAccount = 2,

        /// <summary>
        /// Summary: Row column Total Account is acceptable 
        /// </summary>
        TotalAccount = 4,

        /// <summary>
        /// Summary: Row column of any type is acceptable 
        /// </summary>
        All = HeaderAccount | DetailAccount | TotalAccount
    }
}
