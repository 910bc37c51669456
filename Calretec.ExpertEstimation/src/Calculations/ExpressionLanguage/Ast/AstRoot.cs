/*
 * Turns a parsed body into an Action<T> over the calculation context. The constructor rejects a
 * bare resource-usage variable. It wraps any body that returns a value in SetResultNode so the
 * result is stored. GetExpression adds a try/catch that rethrows failures as ParserException.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class AstRoot<T> where T : ICalculationContext
    {
        protected AstRoot()
        {

        }

        public AstRoot(Node body)
        {
            // If the body is one of these types, then it is a reference to something that has a return value in itself
            if (body.GetType() == typeof(ResourceUsageVariableNode<T>))
            {
                throw new ParserException("Resource usage references cannot be used outside of a function");
            }

            // Bodies returning void or ResourceUsageReference are kept as they are, while a body
            // returning decimal?, for example, becomes SetResultNode<T>(body).
            Body = body.ReturnType == typeof(void) || body.ReturnType == typeof(ResourceUsageReference) ? body : new SetResultNode<T>(body);
        }


        public Node Body { get; set; }

        public Expression<Action<T>> GetExpression()
        {
            // The lambda declares the static parameter that every ContextParameterNode<T> returns,
            // so references in the body bind to it.
            return Expression.Lambda<Action<T>>(WrapInExceptionHandler(Body.GetExpression()), ContextParameterNode<T>.ContextParameterExpression);
        }

        /// <summary>
        /// Found by name through reflection. If the method is renamed, this field becomes null and
        /// building the catch call fails.
        /// </summary>
        private static readonly MethodInfo BuildWrappedExceptionMethod = typeof(AstRoot<T>).GetMethod("BuildWrappedException", BindingFlags.Static | BindingFlags.NonPublic);
        
        private static TryExpression WrapInExceptionHandler(Expression bodyExpression)
        {

            var caughtExceptionExpression = Expression.Parameter(typeof(Exception), "ex");

            var callExpression = Expression.Call(null, BuildWrappedExceptionMethod, caughtExceptionExpression, Expression.Constant(bodyExpression, typeof(Expression)));

            // The throw is typed as the body's type because Expression.TryCatch needs the try and
            // catch blocks to share one type.
            return Expression.TryCatch(
                bodyExpression,
                Expression.Catch(caughtExceptionExpression, Expression.Throw(callExpression, bodyExpression.Type))
            );
        }

        private static Exception BuildWrappedException(Exception runtimeException, Expression expression)
        {
			// The body expression is embedded as a constant, so its text is produced only when a
			// failure happens.
			return new ParserException("An error occurred while executing a user-defined expression. See exception data for more details.", runtimeException)
			{
				Data = {["Expression"] = expression.ToString()}
			};
        }

        public string ToText()
        {
            var sb = new StringBuilder();
            Body.ToText(sb);
            return sb.ToString();
        }

        public AstRoot<T> Clone()
        {
            return new AstRoot<T>(Body.Clone());
        }

        public virtual IEnumerable<Node> EnumerateTree()
        {
            yield return Body;

            // Yields Body first, then every descendant found by walking Children depth first.
            foreach (var child in Body.Children.DepthFirst(n => n.Children))
            {
                yield return child;
            }
        }

        public override string ToString()
        {
            return Body.ToString();
        }
    }
}
