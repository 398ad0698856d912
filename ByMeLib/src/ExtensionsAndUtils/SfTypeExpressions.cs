using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ByMeLib.Database;
using ByMeLib.DataModel;

namespace ByMeLib.ExtensionsAndUtils
{
    public static class SfTypeExpressions
    {
        /// <summary>
        /// A predicate matching a system function whose Sftype is any of the given types; an
        /// empty list matches nothing.
        /// </summary>
        public static Expression<Func<SystemFunctionData, bool>> GetOrExpression(this IEnumerable<string> sfTypes)
        {
            Expression<Func<SystemFunctionData, bool>> expression = _ => false;
            foreach (var sfType in sfTypes)
            {
                var type = sfType;
                expression = expression.Or(sf => sf.Sftype == type);
            }
            return expression;
        }
    }
}
