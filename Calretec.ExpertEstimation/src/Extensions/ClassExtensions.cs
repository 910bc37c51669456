using System;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ClassExtensions
    {
        /// <summary>
        /// Returns ifNull (default: the default of TResult) for a null target without calling the delegate.
        /// </summary>
        public static TResult Coalesce<T, TResult>(this T target, Func<T, TResult> ifNotNull, TResult ifNull = default) where T : class
        {
            return target != null ? ifNotNull(target) : ifNull;
        }

        /// <summary>
        /// No constraint on TSource, so a default value type is not null and the selector still
        /// runs for it.
        /// </summary>
        public static TResult MapOrNull<TSource, TResult>(this TSource source, Func<TSource, TResult> selector) where TResult : class
        {
            return source == null ? null : selector(source);
        }
    }
}
