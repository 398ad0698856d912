using System;
using System.Linq.Expressions;

namespace ByMeLib.Helpers
{
    /// <summary>
    /// Names of members taken from expressions, e.g. GetMemberName(() => Url) gives "Url".
    /// </summary>
    public static class Naming
    {
        public static string GetMemberName<T>(Expression<Func<T>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
