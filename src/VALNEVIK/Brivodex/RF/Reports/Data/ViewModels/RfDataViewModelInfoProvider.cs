using VALNEVIK.Brivodex.API.Configuration;
using VALNEVIK.Brivodex.RF.Data.Models.DataModelsService;
using VALNEVIK.Brivodex.RF.Presentation.API;

namespace VALNEVIK.Brivodex.RF.Reports.Data.ViewModels
{
    /// <summary>
    /// Passes through the product code and the multiple-location flag held by
    /// RFDataViewModelFactory.
    /// </summary>
    public class RfDataViewModelInfoProvider : IRfDataViewModelInfoProvider
    {
        public ProductCode GetProductCode()
        {
            return RFDataViewModelFactory.ProductProfile.ProductCode;
        }

        public bool IsMultipleLocation()
        {
            return RFDataViewModelFactory.IsMultipleLocations;
        }
    }
}
