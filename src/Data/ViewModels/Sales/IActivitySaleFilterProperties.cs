namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

    /// <summary>
    /// Filter settings for activity sales: the set of activity ids to include. XmlInclude lets the
    /// XML serializer handle these concrete types behind the interface.
    /// </summary>
    [XmlInclude(typeof(BaseSaleFilterProperties<RFActivitySaleDetailDataModel>))]
    [XmlInclude(typeof(ActivitySaleFilterProperties<RFActivitySaleDetailDataModel>))]
    public interface IActivitySaleFilterProperties : IReportFilterProperties
    {
        IEnumerable<int> ActivityFilters { get; set; }
    }
}
