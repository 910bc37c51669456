using System;
using System.Linq.Expressions;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Extracts member names from lambdas so property names need not be written as strings.
    /// </summary>
    public static class StaticReflection
    {
        #region Public Members

        /// <summary>
        /// Gets the name of the member from the expression, e.g.<br />
        /// var memberName = this.GetMemberName(() => this.PropertyName);<br />
        /// </summary>
        /// <typeparam name="T">The type of the source.</typeparam>
        /// <param name="instance">The instance.</param>
        /// <param name="expression">The lambda expression.</param>
        /// <returns>The member's name.</returns>
        public static string GetMemberName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            // The instance argument only fixes T by inference; its value is never read.
            return GetMemberName(expression);
        }

        /// <summary>
        /// Gets the name of the member from the expression, e.g.<br />
        /// var memberName = StaticReflection.GetMemberName&lt;MyType&gt;(() => this.PropertyName);<br />
        /// </summary>
        /// <typeparam name="T">The type of the source.</typeparam>
        /// <param name="expression">The lambda expression.</param>
        /// <returns>The member's name.</returns>
        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            // A null expression throws ArgumentException, not ArgumentNullException.
            if (expression == null)
                throw new ArgumentException("The expression cannot be null.");

            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// Gets the name of the member from the expression, e.g.<br />
        /// var memberName = this.GetMemberName(() => this.PropertyName);<br />
        /// </summary>
        /// <typeparam name="T">The type of the source.</typeparam>
        /// <param name="instance">The instance.</param>
        /// <param name="expression">The lambda expression.</param>
        /// <returns>The member's name.</returns>
        public static string GetMemberName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetMemberName(expression);
        }

        /// <summary>
        /// Gets the name of the member from the expression, e.g.<br />
        /// var memberName = StaticReflection.GetMemberName&lt;MyType&gt;(() => this.PropertyName);<br />
        /// </summary>
        /// <typeparam name="T">The type of the source.</typeparam>
        /// <param name="expression">The lambda expression.</param>
        /// <returns>The member's name.</returns>
        public static string GetMemberName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Examples: x =&gt; x.Name gives "Name"; x =&gt; x.A.B gives "B", the outermost member; x
        /// =&gt; x.ToString() gives "ToString".
        /// </summary>
        private static string GetMemberName(Expression expression)
        {
            if (expression == null)
                throw new ArgumentException("The expression cannot be null.");

            if (expression is MemberExpression memberExpression)
                return memberExpression.Member.Name;

            if (expression is MethodCallExpression methodCallExpression)
                return methodCallExpression.Method.Name;

            // A value-typed member returned as object is wrapped in a Convert node, e.g. x =>
            // x.Count; it is unwrapped here.
            if (expression is UnaryExpression unaryExpression)
                return GetMemberName(unaryExpression);

            // Any other body, such as a constant, throws ArgumentException.
            throw new ArgumentException("Invalid expression");
        }

        private static string GetMemberName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression methodExpression)
                return methodExpression.Method.Name;

            // An operand that is neither a call nor a member access throws InvalidCastException
            // here.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }

        #endregion
    }
}
