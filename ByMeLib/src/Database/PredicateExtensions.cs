/*
 * Joins and negates boolean predicates as expression trees, so the result can still be translated
 * by a LINQ provider instead of running as a compiled delegate. Or and And rebind the second
 * predicate's body onto the first predicate's parameter, then wrap OrElse or AndAlso in a new
 * lambda over the first predicate's parameters. Not keeps the parameter and negates the body.
 */
using System;
using System.Linq.Expressions;

namespace ByMeLib.Database
{
    public static class PredicateExtensions
    {
        /// <summary>
        /// https://stackoverflow.com/a/22569399
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expression1,
            Expression<Func<T, bool>> expression2) => Expression.Lambda<Func<T, bool>>
            (Expression.OrElse(expression1.Body, Rebind(expression2, expression1.Parameters[0])), expression1.Parameters);

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expression1,
            Expression<Func<T, bool>> expression2) => Expression.Lambda<Func<T, bool>>
            (Expression.AndAlso(expression1.Body, Rebind(expression2, expression1.Parameters[0])), expression1.Parameters);

        /// <summary>
        /// Each lambda owns its own ParameterExpression, even when the two are named alike; without
        /// this swap the combined body would reference a parameter the new lambda does not declare
        /// and would fail when compiled.
        /// </summary>
        private static Expression Rebind<T>(Expression<Func<T, bool>> expression, ParameterExpression parameter) =>
            new ParameterReplacer(expression.Parameters[0], parameter).Visit(expression.Body);

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to) {
                this.from = from;
                this.to = to;
            }

            /// <summary>
            /// Matches by reference, so only the second lambda's own parameter node is replaced.
            /// </summary>
            protected override Expression VisitParameter(ParameterExpression node) =>
                node == from ? to : base.VisitParameter(node);
        }

        public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> one) {
            var candidateExpr = one.Parameters[0];
            var body = Expression.Not(one.Body);
            return Expression.Lambda<Func<T, bool>>(body, candidateExpr);
        }
    }
}
