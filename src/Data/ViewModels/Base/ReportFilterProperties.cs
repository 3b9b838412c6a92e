using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Extensions;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    /// A base class for creating report filter properties pocos. Other than implementing IReportFilterProperties for micro mvvm 
    /// pattern, it provides a to get the description text of a filter property from filter properties objecct.
    /// </summary>
    /// <typeparam name="TFilterProperties"></typeparam>
    /// <typeparam name="TDataModel"></typeparam>
    [Serializable]
    public abstract class ReportFilterProperties<TDataModel, TFilterProperties> : ReportFilterProperties<TDataModel>
        where TFilterProperties : class, IRfFilterProperties, new()
        where TDataModel : class, IRFDataModel
    {
        private TFilterProperties _filterProperties;
        public TFilterProperties FilterProperties
        {
            // Created on first access with the parameterless constructor and cached for later
            // reads.
            get { return _filterProperties ?? (_filterProperties = new TFilterProperties()); }
        }

    }

    /// <summary>
    /// A base class for creating report filter properties pocos. Other than implementing IReportFilterProperties for micro mvvm 
    /// pattern, it provides a to get the description text of a filter property from filter properties objecct.
    /// </summary>
    /// <typeparam name="DM"></typeparam>
    [Serializable]
    public abstract class ReportFilterProperties<DM> : IReportFilterProperties
        where DM : class, IRFDataModel
    {
        /// <summary>
        /// Abstract method to reset filters
        /// </summary>
        public abstract void ResetFilters();

        /// <summary>
        /// Property which evaluates whether any filter is set on the report.
        /// </summary>
        public virtual bool HasFilters
        {
            get { return false; }
        }

        /// <summary>
        /// Abstract method to build filters expression
        /// </summary>
        /// <returns></returns>
        protected abstract Expression<Func<DM, bool>> BuildFilters();

        /// <summary>
        /// Gets the filter expression
        /// </summary>
        public virtual Expression<Func<DM, bool>> FilterExpression
        {
            get { return BuildFilters(); }
        }

        /// <summary>
        /// Gets the filter properties text as string (Concatenate all filter description properties, also used to display in report head column)
        /// </summary>
        /// <returns></returns>
        public virtual string GetFilterString()
        {
            // Lists the description of each attributed property whose value is non-null and
            // differs from the attribute's DefaultValue, in reflection order, for example "Active,
            // Region".
            StringBuilder str = new StringBuilder();
            foreach (PropertyInfo prop in GetType().GetProperties())
            {
                var val = prop.GetValue(this,null);
                var attributes = prop.GetCustomAttributes(typeof(ReportFilterPropertyAttribute), true);
                if (val != null && attributes.Length > 0)
                {
                    var desc = attributes[0] as ReportFilterPropertyAttribute;
                    // Equals uses the runtime value's type, so a DefaultValue of another type,
                    // such as an int against a long value, never matches and the description is
                    // always shown.
                    if (desc != null && !string.IsNullOrEmpty(desc.Description) && !val.Equals(desc.DefaultValue))
                    {
                        str.Append(desc.Description + ", ");
                    }
                }
            }

            var filters = str.ToString();
            // Drops only the last comma; the trailing space stays, so "Active, Region, " becomes
            // "Active, Region ".
            if (filters.Contains(","))
            {
                filters = filters.Remove(filters.LastIndexOf(","), 1);
            }
            return filters;
        }
    }
}
