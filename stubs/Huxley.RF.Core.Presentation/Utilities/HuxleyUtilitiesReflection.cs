// Stand-in for the host's reflection utilities (VALNEVIK.Huxley.Utilities.Reflection).
using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Utilities.Reflection
{
    public static class ObjectDescriber
    {
        /// <summary>The name of the member a lambda such as dm => dm.TaxCode reads.</summary>
        public static string GetName<T, TProperty>(Expression<Func<T, TProperty>> expression)
        {
            var body = expression.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            return member != null ? member.Member.Name : null;
        }
    }
}
