using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.Model.GlobalSetup;
using VALNEVIK.Huxley.RF.Resources.Reports.Sales;
using VALNEVIK.Huxley.RF.Services.Currency;
using VALNEVIK.Huxley.UI.Framework.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    #region ItemSaleDetailDataViewModel

    #endregion
}
