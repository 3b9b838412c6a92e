/*
 * Declares queries for the current product code and for whether multiple locations are in use.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels
{
    using VALNEVIK.Huxley.API.Configuration;

    public interface IRfDataViewModelInfoProvider
    {
        ProductCode GetProductCode();

        bool IsMultipleLocation();
    }
}
