/*
 * Declares the items list detail report's view model contract, which exposes a typed filter
 * provider, and an enum of buy price tax treatments.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    #region INTERFACE DEFINITIONS

    /// <summary>
    /// Selects whether buy prices are shown with or without tax.
    /// </summary>
    public enum BuyPriceType
    {
        TaxInclusive,
        TaxExclusive
    }

    public interface IItemsListDetailDataViewModel : IReportDataViewModel
    {
        //Properties and Methods For Filter
        ItemsListDetailFilterProperties FilterPropertyProvider { get; }
    }
    
    #endregion
}
