using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
}
