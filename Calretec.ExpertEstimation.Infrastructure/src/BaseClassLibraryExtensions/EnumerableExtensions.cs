using System;
using Calretec.ExpertEstimation.Infrastructure.Exceptions;

namespace Calretec.ExpertEstimation.Infrastructure.BaseClassLibraryExtensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Throws a not found exception if the specified ID is not found.
        /// </summary>
        public static void ThrowNotFoundIfNull<T>(this T item, Guid id)
        {
            // For value types T the item is never null, so this never throws.
            if (item == null)
                throw new NotFoundException(typeof(T), id);
        }
    }
}
