using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public abstract class BaseSaleFilterProperties<DM, TFilterProperties> : BaseSaleFilterProperties<DM>
        where DM : class, IRFSalesBaseDataModel
        where TFilterProperties : class, IRfFilterProperties, new()
    {
        private TFilterProperties _filterProperties;
        public TFilterProperties FilterProperties
        {
            // Created on first read, so this never returns null; TFilterProperties needs a
            // parameterless constructor for this.
            get { return _filterProperties ?? (_filterProperties = new TFilterProperties()); }
        }
    }
}
