using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    /// A report level wrapper over bl level report filter cluster which brings both filter properties and collection.
    /// </summary>
    /// <typeparam name="TDataModel"></typeparam>
    /// <typeparam name="TFilterProperties"></typeparam>
    [Serializable]
    public abstract class ReportEnityFilterGroup<TDataModel, TFilterProperties> : ReportEnityFilterGroup<TDataModel>
        where TDataModel : class, IRFDataModel
       where TFilterProperties : class, IRfFilterProperties
    {
        /// <summary>
        /// Set once in the constructor; the private setter keeps derived groups from swapping it.
        /// </summary>
        protected TFilterProperties FilterProperties { get; private set; }

        protected ReportEnityFilterGroup(TFilterProperties filterProperties)
        {
            FilterProperties = filterProperties;
        }
    }

    /// <summary>
    /// A report level wrapper over bl level report filter cluster which brings both filter properties and collection.
    /// </summary>
    /// <typeparam name="DM"></typeparam>
    [Serializable]
    public abstract class ReportEnityFilterGroup<DM> : IReportEnityFilterGroup
        where DM : class, IRFDataModel
    {
        /// <summary>
        /// Abstract member to reset a report enitity filter group.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Abstract method to return entity records which matchs the filter criteria.
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<DM> SearchEntities();

        /// <summary>
        /// Abstarct method to search entity ids which matches the criteria.
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<int> SearchEntityIds();
    }
}
