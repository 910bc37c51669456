using System;
using System.Linq;
using System.Linq.Expressions;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Orders a list by the property name supplied.
        /// This is a replacement for OrderBy(p=>p.Property) when a string has been passed in for the property name.
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="source">The list to sort</param>
        /// <param name="property">The Property name to sort the list by</param>
        /// <returns></returns>
        public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string property)
        {
            return ApplyOrder(source, property, "OrderBy");
        }

        public static IOrderedQueryable<T> OrderByDescending<T>(this IQueryable<T> source, string property)
        {
            return ApplyOrder(source, property, "OrderByDescending");
        }

        public static IOrderedQueryable<T> ThenBy<T>(this IOrderedQueryable<T> source, string property)
        {
            return ApplyOrder(source, property, "ThenBy");
        }

        public static IOrderedQueryable<T> ThenByDescending<T>(this IOrderedQueryable<T> source, string property)
        {
            return ApplyOrder(source, property, "ThenByDescending");
        }

        /// <summary>
        /// Builds x =&gt; x.A.B for a dotted path and invokes the matching two-argument Queryable
        /// method through reflection, so query providers see an ordinary ordering expression.
        /// </summary>
        private static IOrderedQueryable<T> ApplyOrder<T>(IQueryable<T> source, string property, string methodName)
        {
            // "Customer.Name" becomes a property chain; each segment is resolved on the type
            // returned by the previous one.
            var props = property.Split('.');
            var type = typeof (T);
            var arg = Expression.Parameter(type, "x");
            Expression expr = arg;
            foreach (var t in props)
            {
                // use reflection (not ComponentModel) to mirror LINQ
                var pi = type.GetProperty(t);
                expr = Expression.Property(expr, pi);
                type = pi.PropertyType;
            }
            // The key type is the type of the last property, so value-type keys are not boxed.
            var delegateType = typeof (Func<,>).MakeGenericType(typeof (T), type);
            var lambda = Expression.Lambda(delegateType, expr, arg);

            // Single picks the overload without an IComparer; the comparer overloads take three
            // parameters.
            var result = typeof (Queryable).GetMethods().Single(
                method => method.Name == methodName
                          && method.IsGenericMethodDefinition
                          && method.GetGenericArguments().Length == 2
                          && method.GetParameters().Length == 2)
                .MakeGenericMethod(typeof (T), type)
                .Invoke(null, new object[] {source, lambda});
            return (IOrderedQueryable<T>) result;
        }
    }
}
