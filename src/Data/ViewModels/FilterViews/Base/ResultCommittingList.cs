/*
 * Builds a list of data bindings from property expressions, so a subclass can write the committed
 * filter list as a collection initializer. Each entry records the target object, the property the
 * dialog reads and writes, and the key that pairs it with a filter control field.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
    public class ResultCommittingList : DataBindingSettingList<DataBindingSetting>
    {
        /// <summary>
        /// Only a plain read/write property access is accepted. Example: x =&gt; x.Count passes,
        /// but if TProp is object and Count is an int, the body is a Convert node and is rejected.
        /// </summary>
        public void Set<TObj, TProp>(TObj instance, System.Linq.Expressions.Expression<Func<TObj, TProp>> expression, object mappingKey)
        {
            if (expression.Body.NodeType != System.Linq.Expressions.ExpressionType.MemberAccess)
                throw new ArgumentException("Argument must be a Property", "expression");

            var memberInfo = ((System.Linq.Expressions.MemberExpression)expression.Body).Member;
            if (memberInfo.MemberType != System.Reflection.MemberTypes.Property)
                throw new ArgumentException("Argument must be a Property", "expression");

            var propInfo = (System.Reflection.PropertyInfo)memberInfo;
            if (!propInfo.CanRead || !propInfo.CanWrite)
                throw new ArgumentException("Argument must be a Property with Read+Write", "expression");

            var dbsm = new DataBindingSetting(instance, propInfo, mappingKey);

            this.Items.Add(dbsm);
        }

        /// <summary>
        /// Lets a list be written as a collection initializer of { instance, x =&gt; x.Prop, key } entries.
        /// </summary>
        public void Add<TObj, TProp>(TObj instance, System.Linq.Expressions.Expression<Func<TObj, TProp>> expression, object mappingKey)
        {
            Set(instance, expression, mappingKey);
        }
    }
}
