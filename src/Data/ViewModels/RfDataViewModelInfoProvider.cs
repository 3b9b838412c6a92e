/*
 * Returns the product code of the current product profile and whether multiple locations are in
 * use, read from static members of RFDataViewModelFactory on every call.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Presentation.API;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels
{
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
