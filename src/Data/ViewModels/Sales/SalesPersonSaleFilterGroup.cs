/*
 * Declares a serializable, generic sales filter group that adds nothing to its base class.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// DM must be a reference type implementing the sales base data model interface.
    /// </summary>
    [Serializable]
    public class SalesPersonSaleFilterGroup<DM> : BaseSaleFilterGroup<DM> where DM : class, VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.IRFSalesBaseDataModel
    {
    }

}
