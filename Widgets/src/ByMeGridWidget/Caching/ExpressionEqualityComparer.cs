/*
 * Compares expression trees by structure rather than by reference, so two separately built lambdas
 * of the same shape count as equal, and supplies a matching hash so such trees can serve as
 * dictionary keys. Equals hands off to EqualsRecursive. EqualsRecursive first checks node class,
 * result type and node type, then recurses into the children of each supported node kind, and uses
 * AreAllArgumentsEqual to pair up argument and parameter lists. GetHashCode mirrors the same node
 * kinds and combines child hashes with XOR, using XorHashCodes for lists. Node kinds without a
 * case are equal only to the same instance and hash to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Widgets.ByMeGridWidget.Caching
{
    internal class ExpressionEqualityComparer : IEqualityComparer<Expression>
    {
        public bool Equals(Expression x, Expression y)
        {
            return EqualsRecursive(x, y);
        }

        private bool EqualsRecursive(Expression x, Expression y)
        {
            // Reference equality covers identical instances and the case where both sides are
            // null, such as the missing Object of two static method calls.
            if (x == y)
            {
                return true;
            }

            //Type and NodeType must
            //be equal
            if (x.GetType() != y.GetType() ||
                x.Type != y.Type ||
                x.NodeType != y.NodeType)
            {
                // For example a + b and a - b are both BinaryExpression nodes with the same Type,
                // but their NodeType differs (Add vs Subtract), so they stop here.
                return false;
            }

            // Each case can cast y to the class of x because the check above guarantees they
            // match; the nested Equals calls resolve to this comparer's Equals and so recurse.
            switch (x)
            {
            case LambdaExpression xLambda:
                {
                    var yLambda = (LambdaExpression)y;

                    // Parameters are compared by name only, so x => x.Id and y => y.Id are not
                    // equal.
                    return AreAllArgumentsEqual(xLambda.Parameters, yLambda.Parameters) && Equals(xLambda.Body, yLambda.Body);
                }

            case BinaryExpression xBinaryExp:
                {
                    var yBinExp = (BinaryExpression)y;

                    // Method is null on both sides for built-in operators, so the reference
                    // comparison passes and only the operands decide.
                    return (xBinaryExp.Method == yBinExp.Method) && Equals(xBinaryExp.Left, yBinExp.Left) && Equals(xBinaryExp.Right, yBinExp.Right);
                }

            case UnaryExpression xUnaryExp:
                {
                    var yUnaryExp = (UnaryExpression)y;

                    return (xUnaryExp.Method == yUnaryExp.Method) && Equals(xUnaryExp.Operand, yUnaryExp.Operand);
                }

            case MethodCallExpression xMethodCallExp:
                {
                    var yMethodCallExp = (MethodCallExpression)y;

                    return AreAllArgumentsEqual(xMethodCallExp.Arguments, yMethodCallExp.Arguments) &&
                           (xMethodCallExp.Method == yMethodCallExp.Method) && Equals(xMethodCallExp.Object, yMethodCallExp.Object);
                }

            case ConditionalExpression xConditionalExp:
                {
                    var yConditionalExp = (ConditionalExpression)y;

                    return Equals(xConditionalExp.Test, yConditionalExp.Test) && Equals(xConditionalExp.IfTrue, yConditionalExp.IfTrue) && Equals(xConditionalExp.IfFalse, yConditionalExp.IfFalse);
                }

            case InvocationExpression xInvocationExp:
                {
                    var yInvocationExp = (InvocationExpression)y;

                    return AreAllArgumentsEqual(xInvocationExp.Arguments, yInvocationExp.Arguments) && Equals(xInvocationExp.Expression, yInvocationExp.Expression);
                }

            case MemberExpression xMemberExp:
                {
                    var yMemberExp = (MemberExpression)y;

                    return (xMemberExp.Member == yMemberExp.Member) && Equals(xMemberExp.Expression, yMemberExp.Expression);
                }

            case ConstantExpression xConstantExp:
                {
                    var yConstantExpression = (ConstantExpression)y;

                    // Uses the values' own Equals, so two boxed 5s match, while two distinct
                    // objects whose type has no Equals override do not.
                    return object.Equals(xConstantExp.Value, yConstantExpression.Value);
                }

            case ParameterExpression xParameterExp:
                {
                    var yParameterExp = (ParameterExpression)y;

                    // Only the name is compared here, because the type was already matched above.
                    return xParameterExp.Name == yParameterExp.Name;
                }
            case NewExpression xNewExp:
                {
                    var yNewExp = (NewExpression)y;

                    return AreAllArgumentsEqual(xNewExp.Arguments, yNewExp.Arguments) && xNewExp.Constructor == yNewExp.Constructor;
                }
            default:
                // Any other node kind, for example a new-array or member-init node, is unequal
                // unless it was the same instance.
                return false;
            }
        }

        /// <summary>
        /// Walks both sequences in lock step and stops at the first unequal pair. Sequences of
        /// different length are unequal: for [a, b] against [a], the loop ends with x still holding
        /// an element, so the check below returns false.
        /// </summary>
        private bool AreAllArgumentsEqual<T>(IEnumerable<T> xArguments, IEnumerable<T> yArguments) where T : Expression
        {
            IEnumerator<T> xEnumerator = xArguments.GetEnumerator();
            IEnumerator<T> yEnumerator = yArguments.GetEnumerator();

            bool xMove = xEnumerator.MoveNext();
            bool yMove = yEnumerator.MoveNext();

            bool argsEqual = true;
            while (xMove && yMove && argsEqual)
            {
                argsEqual = Equals(xEnumerator.Current, yEnumerator.Current);
                xMove = xEnumerator.MoveNext();
                yMove = yEnumerator.MoveNext();
            }

            if (xMove || yMove)
            {
                return false;
            }

            return argsEqual;

        }

        public int GetHashCode(Expression obj)
        {
            switch (obj)
            {
            case LambdaExpression lambda:
                {
                    // Parameter nodes have no case and hash to 0, so the parameter list adds
                    // nothing and the body decides the hash, which stays consistent with equality
                    // by name.
                    return XorHashCodes(lambda.Parameters) ^ GetHashCode(lambda.Body);
                }
            case BinaryExpression binaryExp:
                {
                    // Falling back to NodeType when Method is null lets Add and Multiply of the
                    // same operands hash apart. Because XOR cancels repeated terms, a + a hashes
                    // to just the Add node type's hash.
                    return (binaryExp.Method != null ? binaryExp.Method.GetHashCode() : binaryExp.NodeType.GetHashCode()) ^ GetHashCode(binaryExp.Left) ^ GetHashCode(binaryExp.Right);
                }
            case UnaryExpression unaryExp:
                {
                    return (unaryExp.Method != null ? unaryExp.Method.GetHashCode() : unaryExp.NodeType.GetHashCode()) ^ GetHashCode(unaryExp.Operand);
                }
            case MethodCallExpression callExpression:
                {
                    // Object is null for static calls, and a null child hashes to 0 through the
                    // default case.
                    return XorHashCodes(callExpression.Arguments) ^ callExpression.Method.GetHashCode() ^ GetHashCode(callExpression.Object);
                }
            case ConditionalExpression ternaryExp:
                {
                    return GetHashCode(ternaryExp.Test) ^ GetHashCode(ternaryExp.IfTrue) ^ GetHashCode(ternaryExp.IfFalse);
                }
            case InvocationExpression invocationExp:
                {
                    return XorHashCodes(invocationExp.Arguments) ^ GetHashCode(invocationExp.Expression);
                }
            case MemberExpression memberExp:
                {
                    return memberExp.Member.GetHashCode() ^ GetHashCode(memberExp.Expression);
                }
            case ConstantExpression constExp:
                {
                    // A null constant hashes to 0, so two separate null constants hash alike,
                    // matching Equals which treats them as equal.
                    return constExp.Value == null ? 0 : constExp.Value.GetHashCode();
                }
            case NewExpression newExp:
                {
                    return XorHashCodes(newExp.Arguments) ^ newExp.Constructor.GetHashCode();
                }
            default:
                // Unhandled kinds, parameters and null children all land here; these compare by
                // name or identity, so returning 0 keeps equal trees hashing alike.
                return 0;
            }
        }

        /// <summary>
        /// XOR ignores order, so argument lists (a, b) and (b, a) share a hash even though Equals
        /// tells them apart; that only causes a bucket collision.
        /// </summary>
        private int XorHashCodes<T>(IEnumerable<T> expressions) where T : Expression
        {
            int hashCode = 0;

            foreach (T exp in expressions)
            {
                hashCode ^= GetHashCode(exp);
            }

            return hashCode;
        }

    }
}
