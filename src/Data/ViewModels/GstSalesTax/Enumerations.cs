/*
 * Serializable tax exception and default-code enums; All and AccountCode are zero, hence each
 * enum's default value.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    /// <summary>
    /// Exception Type
    /// </summary>
    [System.Serializable]
    public enum TaxExceptionType
    {
        All = 0,
        NoCode,
        DifferentCode
    }

    [System.Serializable]
    public enum DefaultCodeType
    {
        AccountCode = 0,

        CardOrItemCode
    }
}
